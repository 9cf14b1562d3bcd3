// Stand-in for namespaces the game's files import and never call into: TouchScript and its
// Gestures, Layers, Hit and Pointers, mupa, StringCode, DVN.MOFTJ, the .NET Framework's
// System.Runtime.Remoting.Messaging, and Unity's UnityEngine.SceneManagement and
// UnityEngine.Rendering. A namespace exists for a using directive only once a type is in it, so
// each holds one empty marker.
namespace TouchScript { internal static class Imported { } }
namespace TouchScript.Gestures { internal static class Imported { } }
namespace TouchScript.Layers { internal static class Imported { } }
namespace TouchScript.Hit { internal static class Imported { } }
namespace TouchScript.Pointers { internal static class Imported { } }
namespace mupa { internal static class Imported { } }
namespace StringCode { internal static class Imported { } }
namespace DVN.MOFTJ { internal static class Imported { } }
namespace System.Runtime.Remoting.Messaging { internal static class Imported { } }
namespace UnityEngine.SceneManagement { internal static class Imported { } }
namespace UnityEngine.Rendering { internal static class Imported { } }
