// Stand-in for the Unity engine's platform layer (UnityEngine): Time, Input and touches, Screen,
// Application, SystemInfo, Handheld, the legacy GUI event, Resources and WWW. The values come from
// the host through Engine's settings and its Input calls; files are this machine's.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal const float c_FrameSeconds = 1f / 60f;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>Unscaled seconds since the start: the frames run at 60 a second.</summary>
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount;
		internal static void Reset() { timeScale = 1f; deltaTime = 0f; time = 0f; realtimeSinceStartup = 0f; frameCount = 0; }
		internal static void Advance()
		{
			frameCount++;
			deltaTime = c_FrameSeconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += c_FrameSeconds;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Touches and keys hold for the one frame the host sets them for.</summary>
	public static class Input
	{
		static Touch[] s_Touches = new Touch[0];
		static List<KeyCode> s_KeysUp = new List<KeyCode>();

		/// <summary>The host's touches for the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { s_Touches = touches; }
		/// <summary>The host's key released in the next frame.</summary>
		public static void SetKeyUp(KeyCode key) { s_KeysUp.Add(key); }
		internal static void EndFrame() { s_Touches = new Touch[0]; s_KeysUp.Clear(); }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
		/// <summary>The first finger stands for the mouse, as on a phone.</summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Began; }
		public static Vector3 mousePosition { get { return s_Touches.Length > 0 ? (Vector3)s_Touches[0].position : Vector3.zero; } }
		public static DeviceOrientation deviceOrientation { get { return Engine.ScreenWidth > Engine.ScreenHeight ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static float dpi { get { return Engine.ScreenDpi; } }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		public static int targetFrameRate = 60;
		public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		public static string temporaryCachePath { get { return Engine.TemporaryCachePath; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		/// <summary>The stand-in plays a phone: an iPhone, as SystemInfo.operatingSystem says.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		public static void OpenURL(string url) { Engine.Report("url", url); }
		public static void Quit() { Engine.Quit(); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "iPhone OS 9.3"; } }
		public static string deviceUniqueIdentifier { get { return "host-device"; } }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	/// <summary>The busy indicator: its state is what the player sees.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { Engine.Report("indicator", "on"); }
		public static void StopActivityIndicator() { Engine.Report("indicator", "off"); }
	}

	public enum EventType { Repaint = 7 }
	public class Event
	{
		public static Event current;
		public EventType type;
	}

	public static class GUI
	{
		public static int depth;
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Engine.Report("draw", (texture != null ? texture.name : "null") + " " + screenRect);
		}
	}

	/// <summary>Reads Resources/&lt;path&gt;.png as a texture; anything else is not there.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(Engine.ResourcesPath, path + ".png");
			if (!File.Exists(file)) return null;
			Texture2D tex = Texture2D.FromPng(File.ReadAllBytes(file));
			tex.name = Path.GetFileName(path);
			return tex;
		}
	}

	/// <summary>Reads a file: URL or a plain path; this machine has no network, so other addresses fail.</summary>
	public class WWW : IDisposable
	{
		byte[] m_Bytes;
		string m_Error;
		string m_Url;

		public WWW(string url)
		{
			m_Url = url;
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (url.Contains("://") && !url.StartsWith("file://")) {
				m_Error = "Could not resolve host: no network";
				return;
			}
			try { m_Bytes = File.ReadAllBytes(path); } catch (Exception e) { m_Error = e.Message; }
		}

		public bool isDone { get { return true; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
		public string text { get { return m_Bytes == null ? "" : System.Text.Encoding.UTF8.GetString(m_Bytes); } }
		public Texture2D texture
		{
			get {
				Texture2D tex = m_Bytes != null ? Texture2D.FromPng(m_Bytes) : null;
				if (tex == null) tex = new Texture2D(8, 8);
				tex.name = Path.GetFileNameWithoutExtension(m_Url);
				return tex;
			}
		}
		public void Dispose() { }
	}
}
