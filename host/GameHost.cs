using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: sets the player's folders and screen, builds the scene, runs
/// the frames, turns typed commands into touches, keys and dialog answers, and prints what the
/// player can see and hear. Tests drive the game through this same class.
/// </summary>
public class GameHost
{
	/// <summary>Frames run after a command so that its effect shows (a third of a second).</summary>
	public const int c_SettleFrames = 20;

	/// <summary>When true, frames keep the wall clock's pace (60 a second), as on a phone.</summary>
	public bool RealTime;

	readonly string m_SaveDir;
	/// <summary>Each file of the save folder as last seen (its time and content), to tell what was written.</summary>
	readonly Dictionary<string, string> m_Files = new Dictionary<string, string>();
	long m_NextFrameTicks;
	/// <summary>While the app is in the background (after pause, until resume), no frame runs.</summary>
	bool m_Paused;

	/// <param name="data">the folder holding Bin/file.pkd; Resources/ is its sibling</param>
	/// <param name="save">the game's persistentDataPath</param>
	public GameHost(string data, string save, int width = SceneBuilder.c_FixWidth, int height = SceneBuilder.c_FixHeight, string lang = "ja", string mic = null)
	{
		data = Path.GetFullPath(data);
		m_SaveDir = Path.GetFullPath(save);
		Directory.CreateDirectory(m_SaveDir);
		FilesWritten(null);
		Engine.Reset();
		Engine.StreamingAssetsPath = data;
		Engine.ResourcesPath = Path.Combine(Path.GetDirectoryName(data.TrimEnd('/')), "Resources");
		Engine.PersistentDataPath = m_SaveDir;
		Engine.TemporaryCachePath = Path.Combine(m_SaveDir, "cache");
		Engine.ScreenWidth = width;
		Engine.ScreenHeight = height;
		Engine.Language = lang == "en" ? SystemLanguage.English : SystemLanguage.Japanese;
		Engine.MicrophoneFile = mic == null ? null : Path.GetFullPath(mic);
		SceneBuilder.Build();
	}

	public bool HasQuit { get { return Engine.HasQuit; } }

	/// <summary>Runs n frames, each with the touches given for it (none after the first).</summary>
	public void Frames(int n, params Touch[] touches)
	{
		for (int i = 0; i < n && !Engine.HasQuit && !m_Paused; i++) {
			if (i == 0 && touches.Length > 0) Input.SetTouches(touches);
			if (RealTime) Pace();
			Engine.Frame();
		}
	}

	void Pace()
	{
		long now = DateTime.UtcNow.Ticks;
		if (m_NextFrameTicks > now) Thread.Sleep(TimeSpan.FromTicks(m_NextFrameTicks - now));
		m_NextFrameTicks = Math.Max(now, m_NextFrameTicks) + TimeSpan.TicksPerSecond / 60;
	}

	/// <summary>Runs one typed command and returns the screen after it.</summary>
	public string Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return Screen();
		try {
			switch (a[0]) {
			case "tap": Hold(F(a[1]), F(a[2]), 3f / 60f); break;
			case "hold": Hold(F(a[1]), F(a[2]), F(a[3])); break;
			case "swipe": Swipe(F(a[1]), F(a[2]), F(a[3]), F(a[4]), a.Length > 5 ? F(a[5]) : 0.2f); break;
			case "pinch": Pinch(F(a[1]), F(a[2]), F(a[3]), F(a[4])); break;
			case "back": Input.SetKeyUp(KeyCode.Escape); Frames(1); break;
			case "pause": Engine.Pause(true); m_Paused = true; return Screen();
			case "resume": m_Paused = false; Engine.Pause(false); break;
			case "dialog":
				if (!MesWindow.Press(int.Parse(a[1]))) return "no dialog button " + a[1] + "\n" + Screen();
				break;
			case "wait": Frames((int)(F(a[1]) * 60f)); return Screen();
			case "screen": return Screen();
			case "quit": Application.Quit(); return Screen();
			default: return "unknown command: " + a[0] + "\n";
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			return "bad command: " + line + "\n";
		}
		Frames(c_SettleFrames);
		return Screen();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Touch Finger(int id, float x, float y, TouchPhase phase, Vector2 delta)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase, deltaPosition = delta };
	}

	/// <summary>A finger put down at (x, y), held there for the given seconds, and lifted.</summary>
	void Hold(float x, float y, float seconds)
	{
		Frames(1, Finger(0, x, y, TouchPhase.Began, new Vector2()));
		int n = Math.Max(1, (int)(seconds * 60f));
		for (int i = 0; i < n; i++) Frames(1, Finger(0, x, y, TouchPhase.Stationary, new Vector2()));
		Frames(1, Finger(0, x, y, TouchPhase.Ended, new Vector2()));
	}

	/// <summary>A finger drawn from one point to another over the given seconds.</summary>
	void Swipe(float x1, float y1, float x2, float y2, float seconds)
	{
		Frames(1, Finger(0, x1, y1, TouchPhase.Began, new Vector2()));
		int n = Math.Max(1, (int)(seconds * 60f));
		Vector2 step = new Vector2((x2 - x1) / n, (y2 - y1) / n);
		for (int i = 1; i <= n; i++) Frames(1, Finger(0, x1 + step.x * i, y1 + step.y * i, TouchPhase.Moved, step));
		Frames(1, Finger(0, x2, y2, TouchPhase.Ended, new Vector2()));
	}

	/// <summary>Two fingers about (x, y), side by side, moved from one distance apart to another over half a second.</summary>
	void Pinch(float x, float y, float from, float to)
	{
		Frames(1, Finger(0, x - from / 2f, y, TouchPhase.Began, new Vector2()), Finger(1, x + from / 2f, y, TouchPhase.Began, new Vector2()));
		int n = 30;
		float step = (to - from) / n;
		for (int i = 1; i <= n; i++) {
			float d = from + step * i;
			Frames(1, Finger(0, x - d / 2f, y, TouchPhase.Moved, new Vector2(-step / 2f, 0f)), Finger(1, x + d / 2f, y, TouchPhase.Moved, new Vector2(step / 2f, 0f)));
		}
		Frames(1, Finger(0, x - to / 2f, y, TouchPhase.Ended, new Vector2()), Finger(1, x + to / 2f, y, TouchPhase.Ended, new Vector2()));
	}

	/// <summary>
	/// What the player sees and hears: shown GUI textures, texts and colliders with their screen
	/// places, the system dialog, then what was played, logged, opened and written since last time.
	/// </summary>
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		List<Camera> cameras = new List<Camera>();
		foreach (GameObject go in Engine.SceneObjects()) {
			Camera cam = go.GetComponent<Camera>();
			if (cam != null && cam.enabled) cameras.Add(cam);
		}
		foreach (GameObject go in Engine.SceneObjects()) {
			Camera cam = Seeing(cameras, go.layer);
			if (cam == null) continue;
			GUITexture gui = go.GetComponent<GUITexture>();
			if (gui != null && gui.enabled && cam.GetComponent<GUILayer>() != null) {
				Color c = gui.color;
				Rect r = gui.GetScreenRect();
				sb.AppendFormat(CultureInfo.InvariantCulture, "gui {0} (x:{1:0}, y:{2:0}, w:{3:0}, h:{4:0}) tex={5} color=({6:0.##},{7:0.##},{8:0.##},{9:0.##})\n",
					PathOf(go), r.x, r.y, r.width, r.height, gui.texture != null ? gui.texture.name : "-", c.r, c.g, c.b, c.a);
			}
			TextMesh text = go.GetComponent<TextMesh>();
			Renderer rend = go.GetComponent<Renderer>();
			if (text != null && rend != null && rend.enabled && text.text.Length > 0) {
				sb.AppendFormat("text \"{0}\" at {1}\n", text.text.Replace("\n", "\\n"), Point(cam.WorldToScreenPoint(go.transform.position)));
			}
			foreach (Component c in go.GetComponentsInChildren<Collider>()) {
				if (c.gameObject != go) continue;
				Vector3 p = cam.WorldToScreenPoint(Center((Collider)c));
				bool on = p.z > 0 && p.x >= 0 && p.x <= Engine.ScreenWidth && p.y >= 0 && p.y <= Engine.ScreenHeight;
				Ray ray = cam.ScreenPointToRay(p);
				RaycastHit hit;
				string hidden = on && Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, cam.cullingMask) && hit.collider != c ? " (behind " + hit.collider.tag + ")" : "";
				sb.AppendFormat("collider {0} {1} at {2}{3}{4}\n", go.tag, PathOf(go), Point(p), on ? "" : " (off screen)", hidden);
			}
		}
		MesWindow.Dialog dialog = MesWindow.Current;
		if (dialog != null) sb.AppendFormat("dialog \"{0}\" \"{1}\" buttons {2}\n", dialog.Title, dialog.Message, dialog.Buttons);
		foreach (KeyValuePair<string, string> report in Engine.TakeReports()) sb.AppendFormat("{0}: {1}\n", report.Key, report.Value);
		FilesWritten(sb);
		return sb.ToString();
	}

	/// <summary>Tells (when sb is given) each file of the save folder made or changed since the last look.</summary>
	void FilesWritten(StringBuilder sb)
	{
		foreach (string f in Directory.GetFiles(m_SaveDir, "*", SearchOption.AllDirectories)) {
			string seen = File.GetLastWriteTimeUtc(f).Ticks + ":" + Convert.ToBase64String(System.Security.Cryptography.SHA1.HashData(File.ReadAllBytes(f)));
			string before;
			if (sb != null && (!m_Files.TryGetValue(f, out before) || before != seen)) sb.AppendFormat("written: {0}\n", Path.GetRelativePath(m_SaveDir, f));
			m_Files[f] = seen;
		}
	}

	/// <summary>The camera that draws a layer: the deepest one whose culling mask holds it.</summary>
	static Camera Seeing(List<Camera> cameras, int layer)
	{
		Camera best = null;
		foreach (Camera cam in cameras) {
			if ((cam.cullingMask & (1 << layer)) != 0 && (best == null || cam.depth > best.depth)) best = cam;
		}
		return best;
	}

	static Vector3 Center(Collider c)
	{
		BoxCollider box = c as BoxCollider;
		if (box != null) return c.transform.position + c.transform.rotation * box.center;
		SphereCollider sphere = c as SphereCollider;
		if (sphere != null) return c.transform.position + c.transform.rotation * sphere.center;
		MeshCollider mesh = c as MeshCollider;
		if (mesh != null && mesh.mesh != null) return c.transform.position + c.transform.rotation * mesh.mesh.bounds.center;
		return c.transform.position;
	}

	static string Point(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0})", p.x, p.y); }

	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}
}
