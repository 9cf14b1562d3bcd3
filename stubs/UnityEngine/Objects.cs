// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour and coroutines. Objects live in the scene that Engine
// (Engine.cs) runs frame by frame; Instantiate deep-copies a hierarchy and its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextID = 1;
		internal int m_InstanceID = s_NextID++;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public int GetInstanceID() { return m_InstanceID; }
		public override string ToString() { return name; }

		static bool IsAlive(Object o) { return (object)o != null && !o.m_Destroyed; }
		public static implicit operator bool(Object o) { return IsAlive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return !IsAlive(a) && !IsAlive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_InstanceID; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsAlive(obj)) Engine.QueueDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsAlive(obj)) Engine.DestroyNow(obj);
		}
		/// <summary>
		/// The body is empty, so nothing is marked to survive a scene change. Unity keeps such an
		/// object when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects()) {
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone(src);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Activate();
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}
		/// <summary>Copies a hierarchy: every object and component, with references inside it remapped.</summary>
		static GameObject Clone(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c == null) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Only fields typed as a single Object are remapped, so lists and arrays
						// of objects in the copy still point at the originals. Unity also remaps
						// those when they are serialized fields.
						if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						Object v = f.GetValue(c) as Object;
						Object mapped;
						if ((object)v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					}
				}
			}
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name + (parent == null ? "(Clone)" : ""), false);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform t = go.transform;
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src.transform] = t;
			foreach (Component c in src.m_Components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every instance field, including private and unserialized
				// ones. Unity copies only serialized fields and leaves the others as a new
				// instance has them.
				Component cc = (Component)c.MemberwiseClone();
				cc.m_InstanceID = s_NextID++;
				cc.m_GameObject = go;
				cc.CopyFrom(c);
				go.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, t, map);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_InScene;
		string m_Tag = "Untagged";
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, !Engine.MakingAssets) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene) { m_InScene = true; Engine.Register(this); }
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }

		/// <summary>Puts a copied hierarchy into the scene: Awake and OnEnable of its behaviours.</summary>
		internal void Activate()
		{
			List<GameObject> all = new List<GameObject>();
			Collect(all);
			foreach (GameObject go in all) { go.m_InScene = true; Engine.Register(go); }
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) mb.Awaken(); else c.OnSceneEnter();
				}
		}
		internal void Collect(List<GameObject> all)
		{
			all.Add(this);
			foreach (Transform t in transform.m_Children) t.gameObject.Collect(all);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (m_InScene) { if (mb != null) mb.Awaken(); else c.OnSceneEnter(); }
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		/// <summary>
		/// includeInactive is ignored. Every component that is not destroyed is returned, starting
		/// with this object's own and then going depth first through its children.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<GameObject> all = new List<GameObject>();
			Collect(all);
			List<T> found = new List<T>();
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c is T) found.Add((T)c);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		/// <summary>A component goes by its object's name.</summary>
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		/// <summary>After a MemberwiseClone by Instantiate: give the copy its own mutable state.</summary>
		internal virtual void CopyFrom(Component original) { }
		/// <summary>The component's object entered the scene (an engine component starts its work).</summary>
		internal virtual void OnSceneEnter() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		internal Vector3 lossyScale { get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : m_Parent.rotation.inverse * value; }
		}
		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = rotation.inverse * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0f ? l.x / s.x : 0f, s.y != 0f ? l.y / s.y : 0f, s.z != 0f ? l.z / s.z : 0f);
		}

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		internal int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		/// <summary>A child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.m_Children) if (!c.m_Destroyed && c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_Awake) Engine.SendMessage(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awake;
		internal bool m_Started;

		internal void Awaken()
		{
			if (m_Awake) return;
			m_Awake = true;
			Engine.SendMessage(this, "Awake");
			if (enabled) Engine.SendMessage(this, "OnEnable");
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Waiting;
		internal bool m_Done;
		internal int m_Frame;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Engine.Report("log", message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The body is empty, so nothing is drawn or reported. Unity draws the ray as a line in the
		/// Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
