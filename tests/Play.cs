using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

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
}
