using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The Galviro on the bonsai: the wait and its ad skip, the twinkles, the catch and its notes,
/// pests, and the tree as saved. Spawns follow the wall clock (bonsai level 1: a Galviro 2 s after
/// the last, the n-th after n times that, at most three; a pest 2 s after the tree is full; level
/// 4: 40 s).
/// </summary>
public class GalviroTests
{
	const string c_Plate = "UI09LY0000_KODAMANUM(Clone)/";
	const string c_Points = "UI03LY0000_KPPLATE(Clone)/num";
	const string c_Black = "UI00LY0006_BLACK";
	/// <summary>What the notes of a level-0 Galviro pay (notes 2 x 1 + 1 x 2 + 1 x 3); a big one pays five times.</summary>
	const int c_NotePoints = 7;

	/// <summary>A fresh save through the tutorial, then a new start: the bonsai screen at level 1.</summary>
	static Play OnTheBonsai()
	{
		Play play = new Play();
		Tutorial.PlayThrough(play);
		play.Do("quit");
		return Restart(play);
	}

	static Play Restart(Play play) { return Tutorial.OnTheBonsai(play.SaveDir); }

	/// <summary>Waits, paced to the wall clock, until the condition holds.</summary>
	static void WaitInRealTime(Play play, Func<bool> done, float seconds, string what)
	{
		play.Host.RealTime = true;
		try {
			for (float t = 0f; !done(); t += 0.25f) {
				Assert.True(t < seconds, "never " + what + ":\n" + play.Screen);
				play.Do("wait 0.25");
			}
		} finally {
			play.Host.RealTime = false;
		}
	}

	static void WaitForTwinkle(Play play, float seconds = 4f)
	{
		WaitInRealTime(play, () => play.Shows("collider ColliTwincle"), seconds, "a twinkle");
	}

	/// <summary>The number shown by the digit textures of the children prefix + N; child last holds the ones.</summary>
	static int Number(Play play, string prefix, int last)
	{
		int n = 0;
		foreach (Match m in Regex.Matches(play.Screen, "^gui \\S*" + Regex.Escape(prefix) + "(\\d) .* tex=(?:galviro_num|ui07tx0003_zukanNum)(\\d) ", RegexOptions.Multiline)) {
			n += int.Parse(m.Groups[2].Value) * (int)Math.Pow(10, last - int.Parse(m.Groups[1].Value));
		}
		return n;
	}

	static int Points(Play play) { return Number(play, c_Points, 5); }

	static int Count(Play play, string line) { return Regex.Matches(play.Screen, "^" + Regex.Escape(line), RegexOptions.Multiline).Count; }

	/// <summary>The line of the first Galviro's collider: its object path and screen point.</summary>
	static string GalviroLine(Play play)
	{
		return Regex.Match(play.Screen, "^collider ColliGalviro \\S+ at \\(-?\\d+,-?\\d+\\)$", RegexOptions.Multiline).Value;
	}

	/// <summary>Taps the twinkle and then the Galviro until the catch screen darkens; returns who it was.</summary>
	static string Catch(Play play)
	{
		WaitForTwinkle(play);
		play.TapCollider("ColliTwincle");
		Assert.Contains("sound: KO_GALVIRO_TOUCH_LIGHT", play.Screen);
		string who = Regex.Match(GalviroLine(play), "/(np\\d\\d_[a-z0-9]+)_body ").Groups[1].Value;
		for (int i = 0; i < 12 && !play.Shows(c_Black); i++) play.TapCollider("ColliGalviro");
		Assert.Contains("sound: KO_GALVIRO_GET", play.Screen);
		return who;
	}

	[Fact]
	public void TheWaitCountsDownToATwinkle()
	{
		Play play = OnTheBonsai();
		// No Galviro yet: the plate tells the seconds left of the 2 s since the tutorial (tens hidden).
		Assert.NotNull(play.Rect(c_Plate + "last"));
		Assert.Null(play.Rect(c_Plate + "pop"));
		Assert.Null(play.Rect(c_Plate + "num3"));
		Assert.InRange(Number(play, c_Plate + "num", 4), 1, 2);
		WaitInRealTime(play, () => Number(play, c_Plate + "num", 4) == 1, 2f, "one second left");
		Assert.Equal(0, Count(play, "collider ColliTwincle"));

		// Then a twinkle on the tree, with its chime; the plate counts the Galviro: 1 of 3.
		WaitForTwinkle(play, 2f);
		Assert.Contains("sound: KO_TIME_0S", play.Screen);
		Assert.Null(play.Rect(c_Plate + "last"));
		Assert.NotNull(play.Rect(c_Plate + "pop"));
		Assert.Equal(103, Number(play, c_Plate + "num", 2));   // num0 1, num1 the slash, num2 3
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void ATappedGalviroIsCaughtAndItsNotesPay()
	{
		Play play = OnTheBonsai();
		int before = Points(play);
		Assert.Equal(c_NotePoints, before);
		string who = Catch(play);
		Assert.NotEqual("", who);
		// A first catch shows its card: the points its notes will pay, its book number, caught once.
		// (The tutorial caught np01_galviro: a second catch has no card.)
		if (who != "np01_galviro") {
			Assert.Contains("UI11LY0000_CATCH", play.Screen);
			Assert.Contains("text \"M100_00 " + c_NotePoints + "\"", play.Screen);
			Assert.Contains("sound: KO_JINGLE_BOOK_REGIST", play.Screen);
			Assert.Equal(1, Number(play, "UI11LY0000_CATCH(Clone)/num1", 2));
			Assert.Equal(c_NotePoints, Number(play, "UI11LY0000_CATCH(Clone)/num2", 5));
			Assert.Equal(int.Parse(who.Substring(2, 2)), Number(play, "UI11LY0000_CATCH(Clone)/num", 2));
			play.Do("wait 1");
			play.Do("tap 320 300");
			Assert.DoesNotContain("UI11LY0000_CATCH", play.Screen);
		}

		// The notes: each touch pays its points and plays the next step of the scale.
		play.WaitFor("collider ColliNote");
		int touched = 0;
		for (; touched < 10 && play.Collider("ColliNote") != null; touched++) {
			play.TapCollider("ColliNote");
			Assert.Contains("sound: KO_TOUCH_0" + (touched + 1), play.Screen);
		}
		Assert.Equal(4, touched);
		play.Do("wait 1");
		Assert.DoesNotContain(c_Black, play.Screen);
		int paid = Number(play, "UI12LY0002_GETONPU(Clone)/num", 6);
		Assert.True(paid == c_NotePoints || paid == 5 * c_NotePoints, "paid " + paid);
		Assert.Equal(before + paid, Points(play));
		// The tree is empty again: the wait starts over.
		Assert.NotNull(play.Rect(c_Plate + "last"));
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void PestsComeOnceTheTreeIsFullAndATapRemovesThem()
	{
		Play play = OnTheBonsai();
		// Three Galviro fill a level-1 tree (after 2, 4 and 6 s), and no fourth comes.
		WaitInRealTime(play, () => play.Rect(c_Plate + "pop") != null && Number(play, c_Plate + "num", 0) == 3, 14f, "a full tree");
		Assert.DoesNotContain("np03_gaichu", play.Screen);
		WaitInRealTime(play, () => play.Shows("np03_gaichu"), 4f, "a pest");
		Assert.Equal(3, Count(play, "collider ColliTwincle"));
		Assert.Equal(3, Number(play, c_Plate + "num", 0));
		Assert.Equal(1, Count(play, "collider ColliGalviro"));

		// While it is there, the alert sounds every 30 s.
		play.Do("wait 31");
		Assert.Contains("sound: KO_ALERT_01", play.Screen);
		play.TapCollider("ColliGalviro");
		Assert.Contains("sound: KO_AMI_SWING_SMALL", play.Screen);
		Assert.Equal(0, Count(play, "collider ColliGalviro"));
		play.Do("wait 31");
		Assert.DoesNotContain("KO_ALERT_01", play.Screen);
		Assert.Equal(3, Count(play, "collider ColliTwincle"));
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void GalviroOnTheTreeComeBackAfterARestart()
	{
		Play play = OnTheBonsai();
		WaitForTwinkle(play);
		play.TapCollider("ColliTwincle");
		play.Do("wait 1");
		string galviro = GalviroLine(play);
		Assert.NotEqual("", galviro);
		play.Do("quit");
		Assert.Contains("written: Save/save.bin", play.Screen);

		// Back where it was, still a Galviro with its hp saved, np01 too: a tap hurts it, no catch.
		Play again = Restart(play);
		Assert.Contains(galviro, again.Screen);
		Assert.NotNull(again.Rect(c_Plate + "pop"));
		Assert.InRange(Number(again, c_Plate + "num", 0), 1, 3);
		Match at = Regex.Match(galviro, "at \\((-?\\d+),(-?\\d+)\\)$");
		again.Do("tap " + at.Groups[1].Value + " " + at.Groups[2].Value);
		Assert.Contains("sound: KO_TOUCH_MAIN", again.Screen);
		Assert.DoesNotContain(c_Black, again.Screen);
	}

	[Fact]
	public void DamageStopsAtZeroAndTheNextTapCatches()
	{
		Play play = OnTheBonsai();
		WaitForTwinkle(play);
		play.TapCollider("ColliTwincle");
		play.Do("wait 1");
		// A tap while it has hp left: a heart and its voice, no catch.
		play.TapCollider("ColliGalviro");
		Assert.Contains("sound: KO_TOUCH_MAIN", play.Screen);
		Assert.DoesNotContain(c_Black, play.Screen);

		string path = Regex.Match(GalviroLine(play), "^collider ColliGalviro (\\S+) at").Groups[1].Value;
		GameObject body = Engine.SceneObjects().Find(go => PathOf(go) == path);
		int collider = body.GetComponent<BoxCollider>().GetInstanceID();
		Assert.Equal(0f, CharacterManager.DamageCharacter(collider, 1000f));
		Assert.Equal(0f, CharacterManager.DamageCharacter(collider, 10f));
		play.TapCollider("ColliGalviro");
		Assert.Contains(c_Black, play.Screen);
		Assert.Contains("sound: KO_GALVIRO_GET", play.Screen);
	}

	[Fact]
	public void NotesLeftUntouchedArePaidOnTheNextStart()
	{
		Play play = OnTheBonsai();
		int before = Points(play);
		if (Catch(play) != "np01_galviro") {
			play.Do("wait 1");
			play.Do("tap 320 300");
		}
		play.WaitFor("collider ColliNote");
		play.TapCollider("ColliNote");
		play.Do("wait 0.5");
		int got = Points(play) - before;
		Assert.InRange(got, 1, 15);
		// Quit with notes left: what they would have paid is paid on the next start, and only once.
		play.Do("quit");
		int all = got >= 5 ? 5 * c_NotePoints : c_NotePoints;
		Play again = Restart(play);
		again.Do("wait 1");
		Assert.Equal(before + all, Points(again));
		again.Do("quit");
		Play third = Restart(again);
		third.Do("wait 1");
		Assert.Equal(before + all, Points(third));
	}

	/// <summary>Buys the next tree in the Shop three times (a point each after the first): bonsai level 4.</summary>
	static void GrowToLevelFour(Play play)
	{
		for (int n = 0; n < 3; n++) {
			play.Tap("UI01LY0000_BTNSHOP(Clone)/btn");
			play.WaitFor("UI04LY0002_SHOPBG");
			play.Do("wait 0.5");
			while (play.Rect("UI00LY0004_WINDOW(Clone)/btn_ok") != null) play.Tap("UI00LY0004_WINDOW(Clone)/btn_ok");
			play.Do("tap 320 795");
			play.Tap("UI00LY0004_WINDOW(Clone)/btn_yes");
			for (int i = 0; i < 20 && play.Shows("UI12LY0000_BONLVUP"); i++) play.Do("wait 0.5");
		}
		Assert.Contains("UI04LY0000_LVPLATE(Clone)/num1 (x:227, y:167, w:26, h:40) tex=galviro_num4 ", play.Screen);
	}

	[Fact]
	public void FromLevelFourTheSkipButtonTakesTenSecondsOffTheWaitOnceAndShowsTheInterstitial()
	{
		Play play = OnTheBonsai();
		GrowToLevelFour(play);
		// An empty level-4 tree waits 40 s; with nend's interstitial loaded, the plate offers the skip.
		play.WaitFor(c_Plate + "btn");
		Assert.Null(play.Rect(c_Plate + "last"));
		int left = Number(play, c_Plate + "num", 4);
		Assert.InRange(left, 35, 40);

		string seen = play.Tap(c_Plate + "btn");
		Assert.Contains("sound: KO_GOODS_ON", seen);
		Assert.Contains("ad: nend interstitial shown", seen);
		Assert.InRange(Number(play, c_Plate + "num", 4), left - 11, left - 10);
		Assert.Null(play.Rect(c_Plate + "btn"));
		Assert.NotNull(play.Rect(c_Plate + "last"));

		// Once only: a tap where it was does nothing, and it stays away on the next entry to the
		// screen, though the interstitial is loaded again.
		left = Number(play, c_Plate + "num", 4);
		seen = play.Do("tap 525 829");
		Assert.DoesNotContain("KO_GOODS_ON", seen);
		Assert.DoesNotContain("interstitial shown", seen);
		Assert.InRange(Number(play, c_Plate + "num", 4), left - 1, left);
		play.Tap("UI01LY0003_BTNTUTORIAL(Clone)/btn");
		play.WaitFor("\"M002_00\"");
		Assert.Contains("ad: nend interstitial loaded", play.Do("back"));
		play.WaitFor(Tutorial.c_Bonsai);
		play.Do("wait 0.5");
		Assert.Null(play.Rect(c_Plate + "btn"));
		Assert.NotNull(play.Rect(c_Plate + "last"));
		Assert.DoesNotContain("error:", play.Screen);
	}

	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}
}
