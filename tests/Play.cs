using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The engine stand-in is one scene per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh save folder, and reads its screen as the player
/// reads it: the texts, and the places of the named buttons to tap.
/// </summary>
public class Play
{
	public readonly GameHost Host;
	public readonly string SaveDir;
	public string Screen;

	public Play(string saveDir = null, string lang = "ja", string mic = null)
	{
		SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "galviro-test-" + Guid.NewGuid().ToString("N"));
		Host = new GameHost(Path.Combine(Root, "StreamingAssets"), SaveDir, lang: lang, mic: mic);
		Host.Frames(120);
		Screen = Host.Screen();
	}

	/// <summary>The repository's root: the folder above this test's build holding StreamingAssets.</summary>
	public static string Root
	{
		get {
			string dir = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	/// <summary>Runs a command and keeps the screen it leaves.</summary>
	public string Do(string command)
	{
		Screen = Host.Run(command);
		return Screen;
	}

	/// <summary>Taps the middle of the shown GUI texture whose path ends with the given name.</summary>
	public string Tap(string gui)
	{
		float[] r = Rect(gui);
		Assert.True(r != null, gui + " is not on the screen:\n" + Screen);
		return Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
	}

	/// <summary>The screen rect (x, y, w, h) of a shown GUI texture, or null.</summary>
	public float[] Rect(string gui)
	{
		Match m = Regex.Match(Screen, "^gui \\S*" + Regex.Escape(gui) + " \\(x:(\\S+), y:(\\S+), w:(\\S+), h:(\\S+)\\)", RegexOptions.Multiline);
		if (!m.Success) return null;
		float[] r = new float[4];
		for (int i = 0; i < 4; i++) r[i] = float.Parse(m.Groups[i + 1].Value, CultureInfo.InvariantCulture);
		return r;
	}

	public bool Shows(string text) { return Screen.Contains(text); }

	/// <summary>
	/// The screen point of the first collider with the tag that is on screen and not hidden by
	/// another tag's (one of its own tag in front, as overlapping notes are, is tapped all the same), or null.
	/// </summary>
	public float[] Collider(string tag)
	{
		foreach (Match m in Regex.Matches(Screen, "^collider " + tag + " \\S+ at \\((-?\\d+),(-?\\d+)\\)( \\(behind " + tag + "\\))?$", RegexOptions.Multiline)) {
			float[] p = { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
			return p;
		}
		return null;
	}

	/// <summary>Taps the first shown collider with the tag.</summary>
	public string TapCollider(string tag)
	{
		float[] p = Collider(tag);
		Assert.True(p != null, "no " + tag + " to tap:\n" + Screen);
		return Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p[0], p[1]));
	}

	/// <summary>Waits, half a second at a time, until the screen shows the text.</summary>
	public void WaitFor(string text, float seconds = 10f)
	{
		for (float t = 0f; !Screen.Contains(text); t += 0.5f) {
			Assert.True(t < seconds, "never showed " + text + ":\n" + Screen);
			Do("wait 0.5");
		}
	}
}
