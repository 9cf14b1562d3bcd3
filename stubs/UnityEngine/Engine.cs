// Stand-in for the Unity player's own loop (not a Unity API): the scene's objects, the frame
// loop (Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame Destroy), the messages Unity
// sends, the settings a host gives the player, and what the game asked the engine to show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The host's settings: screen, folders, language and the microphone's WAV file.</summary>
		public static int ScreenWidth = 640;
		public static int ScreenHeight = 1136;
		public static float ScreenDpi = 326f;
		public static string StreamingAssetsPath = "StreamingAssets";
		public static string PersistentDataPath = "persistent";
		public static string TemporaryCachePath = "persistent/cache";
		public static string ResourcesPath = "Resources";
		public static SystemLanguage Language = SystemLanguage.Japanese;
		public static string MicrophoneFile;

		/// <summary>While true, new objects are assets (prefabs the game copies), not in the scene.</summary>
		public static bool MakingAssets;

		/// <summary>True once Application.Quit was called.</summary>
		public static bool HasQuit { get; internal set; }

		static List<GameObject> s_Scene = new List<GameObject>();
		static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<KeyValuePair<string, string>> s_Reports = new List<KeyValuePair<string, string>>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>Empties the scene and starts the clocks and the reports again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Scene.ToArray()) if (!go.m_Destroyed && (object)go.transform.m_Parent == null) DestroyNow(go);
			s_Scene.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_Reports.Clear();
			Time.Reset();
			Input.EndFrame();
			HasQuit = false;
			Microphone.Reset();
			global::NendAdInterstitial.Reset();
			global::MelletiaAd.Reset();
			global::AndroidAdMob.Reset();
			global::GoogleIAB.Reset();
			global::NativePlugin.Reset();
			global::MesWindow.Reset();
		}

		/// <summary>Puts an object made as an asset into the scene, as a scene's object wakes on load.</summary>
		public static void AddToScene(GameObject go) { go.Activate(); }

		/// <summary>The objects in the scene, in the order they were made.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Scene) if (!go.m_Destroyed) list.Add(go);
			return list;
		}

		/// <summary>What the game asked the engine for since the last call: (kind, text) pairs.</summary>
		public static List<KeyValuePair<string, string>> TakeReports()
		{
			List<KeyValuePair<string, string>> r = new List<KeyValuePair<string, string>>(s_Reports);
			s_Reports.Clear();
			return r;
		}
		internal static void Report(string kind, string text) { s_Reports.Add(new KeyValuePair<string, string>(kind, text)); }

		/// <summary>Sends a message (OnApplicationPause, OnApplicationFocus …) to every behaviour.</summary>
		internal static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Awake) SendMessage(mb, message, args);
		}

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, OnGUI, then the frame's destroys.</summary>
		public static void Frame()
		{
			if (HasQuit) return;
			Time.Advance();
			// Behaviours made by a Start are started too before the frame's Updates, as Unity does.
			for (bool started = true; started; ) {
				started = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_Started && Runs(mb)) { mb.m_Started = true; started = true; SendMessage(mb, "Start"); }
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) SendMessage(mb, "Update");
			foreach (Coroutine co in s_Coroutines.ToArray()) {
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || co.m_Owner.gameObject.m_Destroyed) { co.m_Done = true; continue; }
				if (co.m_Frame != Time.frameCount && Ready(co.m_Waiting)) Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) SendMessage(mb, "LateUpdate");
			Event.current = new Event { type = EventType.Repaint };
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) SendMessage(mb, "OnGUI");
			foreach (KeyValuePair<Object, float> d in s_DestroyQueue.ToArray())
				if (d.Value <= Time.time) { s_DestroyQueue.Remove(d); if (!d.Key.m_Destroyed) DestroyNow(d.Key); }
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Awake && mb.enabled && !mb.gameObject.m_Destroyed; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Scene.ToArray())
				foreach (Component c in go.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed) list.Add(mb);
				}
			return list;
		}

		internal static void Register(GameObject go) { if (!s_Scene.Contains(go)) s_Scene.Add(go); }

		internal static void QueueDestroy(Object obj, float at) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go == null) {
				Component c = obj as Component;
				// An asset (an AudioClip, a texture) belongs to no object: it is only gone.
				if ((object)c == null) { obj.m_Destroyed = true; return; }
				if (c is Transform) return;
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awake) SendMessage(mb, "OnDestroy");
				return;
			}
			List<GameObject> all = new List<GameObject>();
			go.Collect(all);
			foreach (GameObject g in all) {
				foreach (Component c in g.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awake && !mb.m_Destroyed) SendMessage(mb, "OnDestroy");
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
				s_Scene.Remove(g);
			}
			if ((object)go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (found == null || m.GetParameters().Length < found.GetParameters().Length)) found = m;
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls the behaviour's method of that name if it has one; an exception is logged, as Unity does.</summary>
		internal static void SendMessage(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			try {
				IEnumerator routine = m.Invoke(mb, pass) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			} catch (TargetInvocationException e) {
				ReportError(e.InnerException);
			}
		}

		static void ReportError(Exception e) { Report("error", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Owner = owner, m_Frame = Time.frameCount };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(object waiting)
		{
			if (waiting is float) return Time.time >= (float)waiting;
			WWW www = waiting as WWW;
			if (www != null) return www.isDone;
			Coroutine co = waiting as Coroutine;
			if (co != null) return co.m_Done;
			return true;
		}

		static void Step(Coroutine co)
		{
			co.m_Frame = Time.frameCount;
			while (true) {
				IEnumerator e = co.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception ex) { ReportError(ex); co.m_Done = true; return; }
				if (!more) {
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
					continue;
				}
				object y = e.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_Stack.Push(nested); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				co.m_Waiting = w != null ? (object)(Time.time + w.m_Seconds) : y;
				return;
			}
		}

		/// <summary>
		/// The app sent to the background (paused) or brought back: what Unity sends, in its order,
		/// to handlers with and without the bool.
		/// </summary>
		public static void Pause(bool paused)
		{
			if (paused) Broadcast("OnApplicationFocus", false);
			Broadcast("OnApplicationPause", paused);
			if (!paused) Broadcast("OnApplicationFocus", true);
		}

		/// <summary>Application.Quit: OnApplicationQuit to every behaviour, then the loop stops.</summary>
		internal static void Quit()
		{
			if (HasQuit) return;
			Broadcast("OnApplicationQuit");
			HasQuit = true;
		}
	}
}
