using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The help pages behind the Tutorial button: the six pages, the sound levels, the wallpapers.</summary>
public class DescriptionTests
{
	const string c_Large = "UI00LY0003_BTNLARGE(Clone)/btn";
	const string c_PageOk = "UI00LY0004_WINDOW(Clone)/btn_ok";
	const string c_CompOk = "UI06LY0010_COMPWIN(Clone)/btn_ok";
	/// <summary>The six buttons from the top: Book, Cultivate, Shop, Sound, AboutMic, Enjoyment.</summary>
	const int c_Book = 0, c_Cultivate = 1, c_Shop = 2, c_Sound = 3, c_AboutMic = 4, c_Enjoyment = 5;
	/// <summary>The width of a full SOUNDVOL bar (UIManager.c_SoundGaugeMax).</summary>
	const float c_FullBar = 295f;

	/// <summary>Plays the tutorial (its catch opens wallpaper 1), starts again and taps the Tutorial button.</summary>
	static Play OpenDescription()
	{
		Play play = Tutorial.OnTheBonsai();
		play.Tap("UI01LY0003_BTNTUTORIAL(Clone)/btn");
		play.WaitFor(c_Large);
		return play;
	}

	/// <summary>Taps the n-th of the six large buttons, counted from the top of the screen.</summary>
	static string TapLarge(Play play, int n)
	{
		List<float[]> rects = new List<float[]>();
		foreach (Match m in Regex.Matches(play.Screen, "^gui \\S*" + Regex.Escape(c_Large) + " \\(x:(\\S+), y:(\\S+), w:(\\S+), h:(\\S+)\\)", RegexOptions.Multiline)) {
			rects.Add(Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray());
		}
		Assert.Equal(6, rects.Count);
		float[] r = rects.OrderByDescending(a => a[1]).ElementAt(n);
		return play.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
	}

	/// <summary>The shown width of a SOUNDVOL bar: 295 times its level.</summary>
	static float Bar(Play play, string group)
	{
		float[] r = play.Rect("UI06LY0007_SOUNDVOL(Clone)/" + group + "/bar");
		Assert.True(r != null, group + " has no bar:\n" + play.Screen);
		return r[2];
	}

	/// <summary>Puts a finger on the bar's touch area, near one end, and draws it far the other way.</summary>
	static void Drag(Play play, string group, bool right)
	{
		float[] r = play.Rect("UI06LY0007_SOUNDVOL(Clone)/" + group + "/coli");
		float y = r[1] + r[3] / 2;
		float from = right ? r[0] + 10 : r[0] + r[2] - 10;
		float to = right ? 630 : 10;
		play.Do(string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {1} 0.5", from, y, to));
	}

	/// <summary>The volume a started sound was reported with.</summary>
	static float Volume(Play play, string clip)
	{
		Match m = Regex.Match(play.Screen, "^sound: " + clip + " volume (\\S+)", RegexOptions.Multiline);
		Assert.True(m.Success, clip + " did not start:\n" + play.Screen);
		return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	/// <summary>From the menu to the Enjoyment page's thumbnails, past the notice of the new wallpaper.</summary>
	static void OpenWallpapers(Play play)
	{
		TapLarge(play, c_Enjoyment);
		if (play.Shows(c_CompOk)) play.Tap(c_CompOk);
		play.WaitFor("UI06LY0008_DL(Clone)/01/btn");
	}

	[Fact]
	public void EachOfTheSixPagesOpensWithItsTextsAndCloses()
	{
		Play play = OpenDescription();
		var pages = new[] {
			new { Button = c_Book, Texts = "M002_04 M002_05" },
			new { Button = c_Cultivate, Texts = "M002_02 M002_03" },
			new { Button = c_Shop, Texts = "M002_00 M002_01" },
			new { Button = c_Sound, Texts = "M002_06 M002_07" },
			new { Button = c_AboutMic, Texts = "M002_08 M002_09" },
			new { Button = c_Enjoyment, Texts = "M002_10 M002_11" },
		};
		foreach (var page in pages) {
			TapLarge(play, page.Button);
			if (play.Shows(c_CompOk)) play.Tap(c_CompOk);
			Assert.DoesNotContain(c_Large, play.Screen);
			Assert.NotNull(play.Rect("UI08LY0000_MIDASHI(Clone)/midashi"));
			foreach (string text in page.Texts.Split(' ')) Assert.Contains("text \"" + text + "\"", play.Screen);
			play.Tap(c_PageOk);
			Assert.Contains("sound: KO_SYSTEM_NO", play.Screen);
			Assert.DoesNotContain(c_PageOk, play.Screen);
			Assert.Equal(6, Regex.Matches(play.Screen, Regex.Escape(c_Large)).Count);
		}
		play.Do("back");
		play.WaitFor(Tutorial.c_Bonsai);
		Assert.DoesNotContain(c_Large, play.Screen);
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void SoundLevelsAreSetByButtonsAndDragAndKeptAfterARestart()
	{
		Play play = OpenDescription();
		TapLarge(play, c_Sound);
		Assert.Equal(c_FullBar, Bar(play, "vol_SE"));
		Assert.Equal(148f, Bar(play, "vol_BGM"));
		play.Tap("vol_SE/btnL");
		Assert.Equal(0f, Bar(play, "vol_SE"));
		play.Tap("vol_Master/btnR");
		Assert.Equal(c_FullBar, Bar(play, "vol_Master"));
		float[] coli = play.Rect("vol_BGM/coli");
		play.Do(string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {1} 0.5", coli[0] + 40, coli[1] + coli[3] / 2, coli[0] + 240));
		float bgm = Bar(play, "vol_BGM");
		Assert.InRange(bgm, 160f, 280f);
		play.Tap(c_PageOk);
		play.Do("back");
		play.Do("quit");
		Assert.Contains("written: Save/save.bin", play.Screen);

		// The title's music starts at the saved BGM level (the master is now 1); SE stays silent.
		Play again = new Play(play.SaveDir);
		Assert.InRange(Volume(again, "KO_TITLE"), bgm / c_FullBar - 0.01f, bgm / c_FullBar + 0.01f);
		again.Do("tap 320 600");
		Assert.Equal(0f, Volume(again, "KO_SE_START"));
		again.WaitFor(Tutorial.c_Bonsai);
		again.Tap("UI01LY0003_BTNTUTORIAL(Clone)/btn");
		again.WaitFor(c_Large);
		TapLarge(again, c_Sound);
		Assert.Equal(0f, Bar(again, "vol_SE"));
		Assert.Equal(bgm, Bar(again, "vol_BGM"));
		Assert.Equal(c_FullBar, Bar(again, "vol_Master"));
	}

	[Fact]
	public void LevelsStayBetweenZeroAndOne()
	{
		Play play = OpenDescription();
		TapLarge(play, c_Sound);
		play.Tap("vol_SE/btnR");
		Drag(play, "vol_SE", true);
		Assert.Equal(c_FullBar, Bar(play, "vol_SE"));
		play.Tap("vol_BGM/btnL");
		Drag(play, "vol_BGM", false);
		Assert.Equal(0f, Bar(play, "vol_BGM"));
		// A drag that goes only part way moves the level between the ends.
		Drag(play, "vol_Master", false);
		Assert.InRange(Bar(play, "vol_Master"), 1f, 147f);
	}

	[Fact]
	public void TheMasterLevelMultipliesTheOthers()
	{
		Play play = OpenDescription();
		// The defaults: SE 1, BGM 0.5, master 0.5; a sound effect's source and its shot both carry SE x master.
		Assert.Equal(0.25f, Volume(play, "KO_TITLE"));
		Assert.Equal(0.25f, Volume(play, "KO_MENU_SELECT"));
		foreach (string master in new[] { "btnL", "btnR" }) {
			TapLarge(play, c_Sound);
			play.Tap("vol_Master/" + master);
			play.Tap(c_PageOk);
			play.Do("back");
			play.WaitFor(Tutorial.c_Bonsai);
			play.Tap("UI01LY0003_BTNTUTORIAL(Clone)/btn");
			play.WaitFor(c_Large);
			float expected = master == "btnL" ? 0f : 1f;
			Assert.Equal(0.5f * expected, Volume(play, "KO_TITLE"));
			Assert.Equal(expected, Volume(play, "KO_MENU_SELECT"));
		}
	}

	[Fact]
	public void AWallpaperOpenedByACatchIsSavedIntoTheAlbum()
	{
		Play play = OpenDescription();
		// The tutorial's catch opened wallpaper 1: the page tells it once, then shows it unlocked.
		TapLarge(play, c_Enjoyment);
		Assert.Contains("text \"M014_00\"", play.Screen);
		play.Tap(c_CompOk);
		play.WaitFor("UI06LY0008_DL(Clone)/01/btn");
		Assert.DoesNotContain("/01/lock", play.Screen);
		Assert.Contains("/02/lock", play.Screen);

		play.Tap("UI06LY0008_DL(Clone)/01/btn");
		Assert.Contains("tex=galviroWP01", play.Screen);
		Assert.Contains("text \"M015_00\"", play.Screen);
		play.Tap("UI00LY0004_WINDOW(Clone)/btn_yes");
		Assert.Contains("text \"M060_00\"", play.Screen);
		play.WaitFor("\"M060_01\"");
		string album = Path.Combine(play.SaveDir, "Album", "Galviro_wallpaper01.png");
		byte[] png = File.ReadAllBytes(album);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
		Assert.False(File.Exists(Path.Combine(play.SaveDir, "Save", "Galviro_wallpaper01.png")));

		play.Tap(c_PageOk);
		play.WaitFor("UI06LY0008_DL(Clone)/01/btn");
		play.Tap(c_PageOk);
		TapLarge(play, c_Enjoyment);
		Assert.DoesNotContain(c_CompOk, play.Screen);
		Assert.Contains("UI06LY0008_DL(Clone)/01/btn", play.Screen);
	}

	[Fact]
	public void ALockedThumbnailOpensNothing()
	{
		Play play = OpenDescription();
		OpenWallpapers(play);
		play.Tap("UI06LY0008_DL(Clone)/02/btn");
		play.Do("wait 1");
		Assert.DoesNotContain("UI06LY0009_DLWP", play.Screen);
		Assert.DoesNotContain("btn_yes", play.Screen);
		Assert.Contains("/02/lock", play.Screen);
		Assert.DoesNotContain(".png", play.Screen);
	}

	[Fact]
	public void AFailedAlbumSaveSaysSo()
	{
		Play play = OpenDescription();
		OpenWallpapers(play);
		// The album can be reached, but the picture's place in it is taken by a folder.
		string album = Path.Combine(play.SaveDir, "Album");
		Directory.CreateDirectory(Path.Combine(album, "Galviro_wallpaper01.png"));
		play.Tap("UI06LY0008_DL(Clone)/01/btn");
		play.Tap("UI00LY0004_WINDOW(Clone)/btn_yes");
		play.WaitFor("\"M060_02\"");
		Assert.DoesNotContain("\"M060_01\"", play.Screen);
		play.Tap(c_PageOk);
		play.WaitFor("UI06LY0008_DL(Clone)/01/btn");

		// Without the album, the save fails at once, and the page opened again shows no thumbnails.
		Directory.Delete(album, true);
		File.WriteAllText(album, "");
		play.Tap("UI06LY0008_DL(Clone)/01/btn");
		play.Tap("UI00LY0004_WINDOW(Clone)/btn_yes");
		Assert.Contains("text \"M060_02\"", play.Screen);
		play.Tap(c_PageOk);
		play.Tap(c_PageOk);
		TapLarge(play, c_Enjoyment);
		Assert.Contains("text \"M015_02\"", play.Screen);
		Assert.DoesNotContain("UI06LY0008_DL", play.Screen);
	}
}
