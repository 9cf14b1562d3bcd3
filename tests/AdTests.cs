using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Xunit;

/// <summary>The ads (nend in Japanese, AdMob and Melletia otherwise) and the title's More button.</summary>
public class AdTests
{
	const string c_Help = "\"M002_00\"";

	/// <summary>Runs a command, then waits until the screen shows the text; returns all it printed meanwhile.</summary>
	static string Seen(Play play, string command, string until)
	{
		StringBuilder seen = new StringBuilder(play.Do(command));
		for (int i = 0; i < 20 && !play.Shows(until); i++) seen.Append(play.Do("wait 0.5"));
		Assert.True(play.Shows(until), "never showed " + until + ":\n" + play.Screen);
		return seen.ToString();
	}

	/// <summary>The tap on the help button of the bonsai screen.</summary>
	static string TapHelp(Play play)
	{
		float[] r = play.Rect("UI01LY0003_BTNTUTORIAL(Clone)/btn");
		return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2);
	}

	/// <summary>A start past the tutorial, in the language, left on the title.</summary>
	static Play PastTheTutorial(string lang)
	{
		Play play = new Play(lang: lang);
		Tutorial.PlayThrough(play);
		return new Play(play.SaveDir, lang);
	}

	/// <summary>
	/// From the title, the scene entries a player makes going to the bonsai screen and then to
	/// help and back, count in all: what each entry printed (entry 0 is the first bonsai screen).
	/// </summary>
	static List<string> Entries(Play play, int count)
	{
		List<string> entries = new List<string> { Seen(play, "tap 320 600", Tutorial.c_Bonsai) };
		while (entries.Count < count) {
			entries.Add(Seen(play, TapHelp(play), c_Help));
			entries.Add(Seen(play, "back", Tutorial.c_Bonsai));
		}
		return entries;
	}

	[Fact]
	public void MoreOpensThePromotionPageAndThePlayerStaysOnTheTitle()
	{
		Play play = new Play();
		play.Tap("UI00LY0001_BTNMORE(Clone)/btn");
		Assert.Contains("url: http://ads.example/more/?appliid=0", play.Screen);
		play.Do("wait 1");
		Assert.NotNull(play.Rect("UI00LY0000_TITLE(Clone)/tree"));
		Assert.NotNull(play.Rect("UI00LY0001_BTNMORE(Clone)/btn"));
		Assert.DoesNotContain("collider ColliBonsai", play.Screen);
		// The reloaded title starts the game as before.
		Seen(play, "tap 320 600", "collider ColliBonsai");
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void JapaneseShowsTheNendBannerOnTheBonsaiScreenAndItsIconOutsideTheTutorial()
	{
		Play play = new Play();
		Assert.DoesNotContain("ad:", play.Screen);
		string tutorial = Seen(play, "tap 320 600", "\"M021_00\"");
		Assert.Contains("ad: nend interstitial loaded", tutorial);
		Assert.Contains("ad: nend banner shown", tutorial);
		Assert.DoesNotContain("nend icon", tutorial);

		Play again = PastTheTutorial("ja");
		string bonsai = Seen(again, "tap 320 600", Tutorial.c_Bonsai);
		Assert.Contains("ad: nend banner shown", bonsai);
		Assert.Contains("ad: nend icon shown", bonsai);
		string help = Seen(again, TapHelp(again), c_Help);
		Assert.Contains("ad: nend icon hidden", help);
		Assert.DoesNotContain("nend banner hidden", help);
		Assert.Contains("ad: nend icon shown", Seen(again, "back", Tutorial.c_Bonsai));
	}

	[Fact]
	public void OtherLanguagesTurnBetweenTheAdMobAndMelletiaBannersEveryThirtySeconds()
	{
		Play play = new Play(lang: "en");
		Assert.Contains("ad: admob banner created", play.Screen);
		Assert.Contains("ad: melletia banner created", play.Screen);
		Assert.Contains("ad: admob banner hidden\nad: admob banner shown", play.Screen);
		Assert.DoesNotContain("ad: melletia banner shown", play.Screen);
		play.Do("wait 30");
		Assert.Contains("ad: admob banner hidden\nad: melletia banner shown", play.Screen);
		play.Do("wait 30");
		Assert.Contains("ad: admob banner shown\nad: melletia banner hidden", play.Screen);
		Assert.DoesNotContain("nend", play.Screen);
	}

	/// <summary>
	/// AdMob's interstitial is loaded on each bonsai screen entry and is ready at once, so it shows on
	/// the entry that brings the count to 0, the first time within 3 to 9 entries and then again
	/// after 3 to 9. The Melletia icon, whose download fails here, shows nothing and breaks nothing.
	/// </summary>
	[Fact]
	public void TheInterstitialComesEveryThreeToNineSceneEntries()
	{
		List<string> entries = Entries(PastTheTutorial("en"), 40);
		int last = -1, shows = 0;
		for (int i = 0; i < entries.Count; i++) {
			Assert.DoesNotContain("error:", entries[i]);
			Assert.DoesNotContain("draw:", entries[i]);
			if (!entries[i].Contains("ad: admob interstitial shown")) continue;
			Assert.InRange(i - last, 3, 9);
			last = i;
			shows++;
		}
		Assert.InRange(entries.Count - 1 - last, 0, 8);
		Assert.True(shows >= 4);
	}

	/// <summary>
	/// nend's interstitial, loaded anew on each bonsai screen entry, is ready only from the next
	/// frame: when the count runs out there, it stays at 0 and the ad shows on the next entry.
	/// So it never shows on the bonsai screen, and still comes within 10 entries.
	/// </summary>
	[Fact]
	public void AnInterstitialNotYetLoadedWaitsForTheNextEntry()
	{
		List<string> entries = Entries(PastTheTutorial("ja"), 40);
		int last = -1, shows = 0;
		for (int i = 0; i < entries.Count; i++) {
			if (!entries[i].Contains("ad: nend interstitial shown")) continue;
			Assert.True(i % 2 == 1, "shown on the bonsai screen, entry " + i);
			Assert.InRange(i - last, 3, 10);
			last = i;
			shows++;
		}
		Assert.InRange(entries.Count - 1 - last, 0, 9);
		Assert.True(shows >= 4);
	}
}
