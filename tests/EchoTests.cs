using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The Book (Echo scene): the list of the book, the shown Galviro's panel, talking to it, picking another.</summary>
public class EchoTests
{
	const string c_Info = "UI06LY0003_ZUKANINFO(Clone)/info";
	const string c_Description = "text \"M011_00\"";

	/// <summary>From the title of a save past the tutorial, through the bonsai screen, into the Book.</summary>
	static Play OpenBook(string saveDir, string mic = null)
	{
		Play play = Tutorial.OnTheBonsai(saveDir, mic: mic);
		play.Tap("UI01LY0002_BTNBOOK(Clone)/btn");
		play.WaitFor(c_Description);
		return play;
	}

	/// <summary>Everything the screen showed and played while the game ran on for the given seconds.</summary>
	static string Over(Play play, float seconds)
	{
		StringBuilder all = new StringBuilder();
		for (float t = 0f; t < seconds; t += 0.5f) all.Append(play.Do("wait 0.5"));
		return all.ToString();
	}

	/// <summary>A microphone's recording: a second of a 1 kHz tone (as loud as a voice), then a second of silence.</summary>
	static string ToneWav()
	{
		const int rate = 16000;
		byte[] data = new byte[rate * 2 * 2];
		for (int i = 0; i < rate; i++) BitConverter.GetBytes((short)(16000 * Math.Sin(2 * Math.PI * 1000 * i / rate))).CopyTo(data, i * 2);
		string path = Path.Combine(Path.GetTempPath(), "galviro-voice-" + Guid.NewGuid().ToString("N") + ".wav");
		using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
			w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data.Length); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
			w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data.Length); w.Write(data);
		}
		return path;
	}

	/// <summary>
	/// On the bonsai screen, catches a Galviro other than the tutorial's np01 and returns its name:
	/// the first twinkle on the empty tree (2 s after the last, by the wall clock) is caught, its
	/// card and notes put away, until it is not np01.
	/// </summary>
	static string CatchAnotherGalviro(Play play)
	{
		for (int round = 0; round < 8; round++) {
			play.Host.RealTime = true;
			try {
				for (float t = 0f; play.Collider("ColliTwincle") == null; t += 0.25f) {
					Assert.True(t < 4f, "no twinkle:\n" + play.Screen);
					play.Do("wait 0.25");
				}
			} finally {
				play.Host.RealTime = false;
			}
			string who = Regex.Match(play.Screen, "^collider ColliTwincle (np\\d\\d_[a-z0-9]+) at \\(-?\\d+,-?\\d+\\)$", RegexOptions.Multiline).Groups[1].Value;
			play.TapCollider("ColliTwincle");
			for (int i = 0; i < 12 && !play.Shows("UI00LY0006_BLACK"); i++) play.TapCollider("ColliGalviro");
			Assert.Contains("sound: KO_GALVIRO_GET", play.Screen);
			if (play.Shows("UI11LY0000_")) {
				play.Do("wait 1");
				play.Do("tap 320 300");
			}
			play.WaitFor("collider ColliNote");
			for (int i = 0; i < 10 && play.Collider("ColliNote") != null; i++) play.TapCollider("ColliNote");
			play.Do("wait 1");
			if (who != "np01_galviro") return who;
		}
		Assert.Fail("only np01 came:\n" + play.Screen);
		return null;
	}

	/// <summary>The Galviro standing in the middle of the room.</summary>
	static string[] InTheMiddle(Play play)
	{
		return Regex.Matches(play.Screen, "^collider ColliGalviro \\S+/(np\\d\\d_[a-z0-9]+)_body at \\(320,418\\)", RegexOptions.Multiline)
			.Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>Taps a Galviro's entry in the list and waits out the old one's escape.</summary>
	static void Pick(Play play, string who)
	{
		Match entry = Regex.Match(play.Screen, "^collider ColliGalviro \\S+/" + who + "_body at \\((\\d+),240\\)$", RegexOptions.Multiline);
		Assert.True(entry.Success, who + " is not in the list:\n" + play.Screen);
		play.Do("tap " + entry.Groups[1].Value + " 240");
		Assert.Contains("sound: KO_GALVIRO_SELECT", play.Screen);
		play.Do("wait 2");
	}

	[Fact]
	public void APickedGalviroTakesTheShownOnesPlaceAndPickingBackAndForthPilesNoneUp()
	{
		Play play = Tutorial.OnTheBonsai();
		string other = CatchAnotherGalviro(play);
		int book = int.Parse(other.Substring(2, 2));
		play.Tap("UI01LY0002_BTNBOOK(Clone)/btn");
		play.WaitFor(c_Description);
		Assert.Equal(new[] { "np01_galviro" }, InTheMiddle(play));

		// The one picked stands alone in the middle, its book number and description in the panel.
		Pick(play, other);
		Assert.Equal(new[] { other }, InTheMiddle(play));
		Assert.Contains("ZUKANINFO(Clone)/num2 (x:93, y:1024, w:18, h:30) tex=ui07tx0003_zukanNum" + book + " ", play.Screen);
		Assert.Contains("text \"M011_00+" + (book - 1) * 2 + "\"", play.Screen);

		// Back and forth: always the one picked, never two.
		for (int i = 0; i < 2; i++) {
			Pick(play, "np01_galviro");
			Assert.Equal(new[] { "np01_galviro" }, InTheMiddle(play));
			Assert.Contains(c_Description, play.Screen);
			Pick(play, other);
			Assert.Equal(new[] { other }, InTheMiddle(play));
		}
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void TheBookShowsItsGalviroScrollsAndOpensAndClosesTheDescription()
	{
		Play first = new Play();
		Tutorial.PlayThrough(first);
		Play play = OpenBook(first.SaveDir);

		// The Galviro caught in the tutorial: book number 001, one caught, the book 3 % complete.
		Assert.Contains("ZUKANINFO(Clone)/num2 (x:93, y:1024, w:18, h:30) tex=ui07tx0003_zukanNum1 ", play.Screen);
		Assert.Contains("ZUKANINFO(Clone)/num12 (x:381, y:985, w:18, h:30) tex=ui07tx0003_zukanNum1 ", play.Screen);
		Assert.Contains("UI06LY0001_PER(Clone)/num2 (x:160, y:167, w:26, h:40) tex=galviro_num3 ", play.Screen);
		Assert.Contains("np01_galviro_body at (320,418)", play.Screen);

		// The list, in book order, turns a page at a time with a quick swipe in its band.
		Assert.Contains("np01_galviro_body at (107,240)", play.Screen);
		play.Do("swipe 600 240 40 240 0.15");
		play.Do("wait 2");
		Assert.Contains("np04_kodamanju_body at (107,240)", play.Screen);
		Assert.Contains("np09_huransu_body at (640,240)", play.Screen);
		play.Do("swipe 40 240 600 240 0.15");
		play.Do("wait 2");
		Assert.Contains("np01_galviro_body at (107,240)", play.Screen);

		// The panel's description: a tap on the panel closes it, a flick down opens it again.
		play.Tap(c_Info);
		Assert.Contains("sound: KO_CHARACTER_INTRODUCTION_CLOSE", play.Screen);
		Assert.DoesNotContain(c_Description, play.Screen);
		play.Do("swipe 320 300 320 200 0.25");
		play.WaitFor(c_Description);
		Assert.DoesNotContain("error:", play.Screen);

		play.Do("back");
		play.WaitFor(Tutorial.c_Bonsai);
		Assert.DoesNotContain("UI06LY0003_ZUKANINFO", play.Screen);
	}

	[Fact]
	public void TheListHoldsTheWholeBookButOnlyACaughtGalviroOtherThanTheShownOneCanBePicked()
	{
		// The tutorial ends in the Book with one Galviro caught and shown.
		Play play = new Play();
		Tutorial.PlayThrough(play);
		foreach (string entry in new[] { "np02_kodamayoru_body at (213,240)", "np03_yamikodama_body at (320,240)", "np06_kodaman100_body at (640,240)" }) {
			Assert.Contains(entry, play.Screen);
		}

		// One not caught yet: a refusal, and the shown Galviro and its description stay.
		play.Do("tap 213 240");
		Assert.Contains("sound: KO_SYSTEM_NG", play.Screen);
		Assert.DoesNotContain("KO_GALVIRO_SELECT", play.Screen);
		play.Do("wait 2");
		Assert.Contains("np01_galviro_body at (320,418)", play.Screen);
		Assert.DoesNotContain("np02_kodamayoru_body at (320,418)", play.Screen);
		Assert.Contains(c_Description, play.Screen);

		// The one already shown: a refusal too.
		play.Do("tap 107 240");
		Assert.Contains("sound: KO_SYSTEM_NG", play.Screen);
		Assert.DoesNotContain("KO_GALVIRO_SELECT", play.Screen);
	}

	[Fact]
	public void WithoutAMicrophoneTheMarqueeSaysSoAndTheGalviroDoesNotListen()
	{
		Play play = new Play();
		Tutorial.PlayThrough(play);
		Assert.Contains("text \"M009_01\"", play.Screen);
		Assert.Contains("UI06LY0006_MIC(Clone)/x ", play.Screen);
		string seen = Over(play, 8f);
		Assert.DoesNotContain("UI06LY0006_MIC(Clone)/eye", seen);
		Assert.DoesNotContain("sound: WaveClip", seen);
		Assert.DoesNotContain("KO_SYSTEM_MONEY", seen);
	}

	[Fact]
	public void TheGalviroEchoesTheVoiceAndPaysItsLevelsPointsOnce()
	{
		Play first = new Play();
		Tutorial.PlayThrough(first);
		Play play = OpenBook(first.SaveDir, ToneWav());
		Assert.DoesNotContain("M009_01", play.Screen);
		Assert.Contains("UI03LY0000_KPPLATE(Clone)/num5 (x:507, y:167, w:26, h:40) tex=galviro_num7 ", play.Screen);
		Assert.DoesNotContain("UI03LY0000_KPPLATE(Clone)/num4", play.Screen);

		// It listens, plays the voice back, and pays level 0's 10 points: 7 + 10.
		play.WaitFor("UI06LY0006_MIC(Clone)/eye");
		play.WaitFor("sound: WaveClip");
		Assert.Contains("UI06LY0006_MIC(Clone)/play ", play.Screen);
		play.WaitFor("sound: KO_SYSTEM_MONEY");
		Assert.Contains("UI12LY0002_GETONPU(Clone)/num5 (x:359, y:109, w:24, h:36) tex=galviro_num1 ", play.Screen);
		Assert.Contains("UI12LY0002_GETONPU(Clone)/num6 (x:385, y:109, w:24, h:36) tex=galviro_num0 ", play.Screen);
		Assert.Contains("UI03LY0000_KPPLATE(Clone)/num4 (x:478, y:167, w:26, h:40) tex=galviro_num1 ", play.Screen);

		// It listens again and plays the next voice back, but pays nothing twice.
		play.WaitFor("UI06LY0006_MIC(Clone)/eye");
		string seen = Over(play, 8f);
		Assert.Contains("sound: WaveClip", seen);
		Assert.DoesNotContain("KO_SYSTEM_MONEY", seen);
		Assert.DoesNotContain("UI12LY0002_GETONPU", seen);
		Assert.Contains("UI03LY0000_KPPLATE(Clone)/num4 (x:478, y:167, w:26, h:40) tex=galviro_num1 ", play.Screen);

		// Leaving stops the microphone and goes back to the bonsai screen.
		play.Do("back");
		play.WaitFor(Tutorial.c_Bonsai);
		Assert.DoesNotContain("error:", play.Screen);
	}
}
