using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// The Shop, with the points the tutorial's catch leaves: buying, hints and unlocks, the growth
/// agent, and the in-app purchases on the billing stand-in.
/// </summary>
public class ShopTests
{
	const string c_Window = "UI00LY0004_WINDOW(Clone)/";
	// The lists' tiles are 140 px wide, every 160 px from x 90: the tree list's at y 725, the
	// goods list's at y 384, each with its price just under it.
	const int c_TreeRow = 725, c_GoodsRow = 384;

	/// <summary>The tutorial played, a new start on its save, and the Shop opened.</summary>
	internal static Play InShop()
	{
		Play play = Tutorial.OnTheBonsai();
		OpenShop(play);
		return play;
	}

	static void OpenShop(Play play)
	{
		play.Tap("UI01LY0000_BTNSHOP(Clone)/btn");
		play.WaitFor("UI04LY0002_SHOPBG");
		play.Do("wait 0.5");
	}

	/// <summary>Answers the announcements of newly unlocked items, one after another; returns their texts.</summary>
	internal static List<string> CloseAnnouncements(Play play)
	{
		List<string> said = new List<string>();
		while (play.Rect(c_Window + "btn_ok") != null) {
			said.Add(Regex.Match(play.Screen, "^text \"(M016_01[^\"]*)\"", RegexOptions.Multiline).Groups[1].Value);
			play.Tap(c_Window + "btn_ok");
		}
		return said;
	}

	static string TapTile(Play play, int row, int slot)
	{
		return play.Do(string.Format("tap {0} {1}", 160 + 160 * slot, row + 70));
	}

	/// <summary>The shop's notice or confirmation text.</summary>
	static string Notice(Play play)
	{
		return Regex.Match(play.Screen, "^text \"(M0(?:04|05|40|50)[^\"]*)\"", RegexOptions.Multiline).Groups[1].Value;
	}

	/// <summary>A number drawn as digit textures under a GUI object, read left to right; -1 if none.</summary>
	static int Number(Play play, string gui, string digit, int xMin = int.MinValue, int xMax = int.MaxValue, int yMin = int.MinValue, int yMax = int.MaxValue)
	{
		StringBuilder sb = new StringBuilder();
		foreach (Match m in Regex.Matches(play.Screen, "^gui \\S*" + Regex.Escape(gui) + "/num\\w+ \\(x:(-?\\d+), y:(-?\\d+),[^\\n]* tex=" + digit + "(\\d) ", RegexOptions.Multiline)
			.Cast<Match>().OrderBy(m => int.Parse(m.Groups[1].Value))) {
			int x = int.Parse(m.Groups[1].Value), y = int.Parse(m.Groups[2].Value);
			if (x >= xMin && x < xMax && y >= yMin && y < yMax) sb.Append(m.Groups[3].Value);
		}
		return sb.Length > 0 ? int.Parse(sb.ToString()) : -1;
	}

	internal static int Points(Play play) { return Number(play, "UI03LY0000_KPPLATE(Clone)", "galviro_num"); }
	internal static int Level(Play play) { return Number(play, "UI04LY0000_LVPLATE(Clone)", "galviro_num"); }

	/// <summary>The price shown under a tile.</summary>
	static int Price(Play play, int row, int slot)
	{
		int x = 90 + 160 * slot;
		return Number(play, "UI05LY0002_PRICE(Clone)", "ui07tx0003_zukanNum", x, x + 140, row - 40, row);
	}

	static bool Locked(Play play, int row, int slot)
	{
		return Regex.IsMatch(play.Screen, string.Format("^gui \\S*UI05LY0000_LOCK\\(Clone\\)/lock \\(x:{0}, y:{1},", 123 + 160 * slot, row + 33), RegexOptions.Multiline);
	}

	/// <summary>Buys the next tree (the tree list's second tile) and waits out the level-up show.</summary>
	internal static void GrowTree(Play play)
	{
		TapTile(play, c_TreeRow, 1);
		play.Tap(c_Window + "btn_yes");
		for (int i = 0; i < 20 && play.Shows("UI12LY0000_BONLVUP"); i++) play.Do("wait 0.5");
	}

	/// <summary>Two swipes bring the goods list's last tiles in: bird-lime in slot 1, the growth agent in slot 2.</summary>
	static void ScrollGoodsToTheEnd(Play play)
	{
		for (int i = 0; i < 2; i++) {
			play.Do("swipe 600 454 100 454");
			play.Do("wait 1");
		}
	}

	[Fact]
	public void BuyingTheNextTreeTakesItsPriceAndGrowsTheBonsai()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		int points = Points(play);
		Assert.Equal(1, Level(play));

		// The goods list scrolls by a swipe; the tree list starts with the bonsai and the next tree.
		play.Do("swipe 600 454 100 454");
		play.Do("wait 1");
		Assert.Equal(300, Price(play, c_GoodsRow, 0));
		play.Do("swipe 100 454 600 454");
		play.Do("wait 1");
		Assert.Equal(20, Price(play, c_GoodsRow, 0));

		// No leaves the points as they were.
		TapTile(play, c_TreeRow, 1);
		Assert.EndsWith("M040_00+3M005_054", Notice(play));
		play.Tap(c_Window + "btn_no");
		Assert.Null(play.Rect(c_Window + "page"));
		Assert.Equal(points, Points(play));

		// Yes takes the price and plays the level-up on the bonsai screen.
		TapTile(play, c_TreeRow, 1);
		play.Tap(c_Window + "btn_yes");
		Assert.Equal(points - 4, Points(play));
		Assert.Contains("UI12LY0000_BONLVUP(Clone)/lvup", play.Screen);
		Assert.Contains("sound: KO_JINGLE_TREE_LEVELUP", play.Screen);
		play.Do("wait 6");
		Assert.DoesNotContain("UI12LY0000_BONLVUP", play.Screen);
		Assert.Equal(2, Level(play));
		Assert.Contains("collider ColliBonsai", play.Screen);

		// The repellent level 2 opened costs more than is left: the notice says so, with OK only,
		// and takes nothing.
		OpenShop(play);
		CloseAnnouncements(play);
		TapTile(play, c_GoodsRow, 0);
		Assert.EndsWith("M040_00+21M005_0930", Notice(play));
		Assert.Null(play.Rect(c_Window + "btn_yes"));
		play.Tap(c_Window + "btn_ok");
		Assert.Equal(points - 4, Points(play));
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void GoodsCostTheirPriceTimesTheBonsaiLevelPlusOne()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		// Level 1: repellents (10, 20) twice over; trees, the point pack and the growth agent as listed.
		Assert.Equal(new[] { 20, 40, 100 }, new[] { Price(play, c_GoodsRow, 0), Price(play, c_GoodsRow, 1), Price(play, c_GoodsRow, 2) });
		Assert.Equal(new[] { 4, 40 }, new[] { Price(play, c_TreeRow, 1), Price(play, c_TreeRow, 2) });

		GrowTree(play);
		OpenShop(play);
		CloseAnnouncements(play);
		Assert.Equal(new[] { 30, 60, 100 }, new[] { Price(play, c_GoodsRow, 0), Price(play, c_GoodsRow, 1), Price(play, c_GoodsRow, 2) });
		Assert.Equal(40, Price(play, c_TreeRow, 2));
		ScrollGoodsToTheEnd(play);
		Assert.Equal(new[] { 3, 5 }, new[] { Price(play, c_GoodsRow, 1), Price(play, c_GoodsRow, 2) });
		TapTile(play, c_GoodsRow, 1);
		Assert.EndsWith("M040_00+28M005_053", Notice(play));
	}

	[Fact]
	public void LockedTilesGiveTheirHintAndACaughtBookNumberAnnouncesItsItems()
	{
		Play play = InShop();
		// The tutorial caught book number 1: the next tree and the growth agent open, told one after another.
		List<string> said = CloseAnnouncements(play);
		Assert.Equal(2, said.Count);
		Assert.StartsWith("M016_01M040_00+3M016_01+1", said[0]);
		Assert.StartsWith("M016_01M040_00+29M016_01+1", said[1]);
		Assert.False(Locked(play, c_TreeRow, 1));

		// Book number 2 is not caught, and the repellent wants bonsai level 2: locked, with a hint.
		Assert.True(Locked(play, c_TreeRow, 2));
		TapTile(play, c_TreeRow, 2);
		Assert.Equal("M004_00M004_01M003_00+2M004_02M004_03", Notice(play));
		Assert.Contains("sound: KO_LOCK_ON", play.Screen);
		play.Tap(c_Window + "btn_ok");
		Assert.True(Locked(play, c_GoodsRow, 0));
		TapTile(play, c_GoodsRow, 0);
		Assert.Equal("M004_00M004_01M003_00+32M004_02M004_03", Notice(play));
		play.Tap(c_Window + "btn_ok");
		Assert.Null(play.Rect(c_Window + "page"));

		// A bonsai level met opens its items the same way (and the tree bought opens the next
		// one, book 1 being caught); what was told is not told again.
		GrowTree(play);
		OpenShop(play);
		said = CloseAnnouncements(play);
		Assert.Equal(3, said.Count);
		Assert.StartsWith("M016_01M040_00+4M016_01+1", said[0]);
		Assert.StartsWith("M016_01M040_00+21M016_01+1", said[1]);
		Assert.StartsWith("M016_01M040_00+28M016_01+1", said[2]);
		Assert.False(Locked(play, c_GoodsRow, 0));
		play.Tap("UI01LY0001_BTNFARM(Clone)/btn");
		play.WaitFor(Tutorial.c_Bonsai);
		OpenShop(play);
		Assert.Empty(CloseAnnouncements(play));
	}

	[Fact]
	public void TheBirdLimeMarkStaysOnTheBonsaiScreenUntilItsTimeRunsOut()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		GrowTree(play);
		OpenShop(play);
		CloseAnnouncements(play);
		ScrollGoodsToTheEnd(play);
		int points = Points(play);
		TapTile(play, c_GoodsRow, 1);
		play.Tap(c_Window + "btn_yes");
		Assert.Equal(points - 3, Points(play));
		Assert.Null(play.Rect(c_Window + "page"));

		// Its mark shows on the bonsai screen for the 3 s it lasts, by the wall clock.
		const string c_Mark = "UI05LY0001_SHOPITEM(Clone)/btn (x:541, y:249, w:70, h:70)";
		play.Tap("UI01LY0001_BTNFARM(Clone)/btn");
		play.Do("wait 0.2");
		Assert.Contains(c_Mark, play.Screen);
		Thread.Sleep(3500);
		play.Do("wait 0.2");
		Assert.DoesNotContain(c_Mark, play.Screen);
	}

	/// <summary>Whether a tile shows its NEW badge (at its top right).</summary>
	static bool New(Play play, int row, int slot)
	{
		return play.Shows(string.Format("UI06LY0005_NEW(Clone)/new (x:{0}, y:{1},", 179 + 160 * slot, row + 105));
	}

	[Fact]
	public void AnItemsNewBadgeGoesOnceItsWindowIsAnsweredAndStaysGoneAfterARestart()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		ScrollGoodsToTheEnd(play);
		Assert.True(New(play, c_GoodsRow, 2));
		TapTile(play, c_GoodsRow, 2);
		play.Tap(c_Window + "btn_no");
		Assert.False(New(play, c_GoodsRow, 2));
		play.Do("quit");

		Play again = Tutorial.OnTheBonsai(play.SaveDir);
		OpenShop(again);
		ScrollGoodsToTheEnd(again);
		Assert.Contains("UI06LY0005_NEW", again.Screen);
		Assert.False(New(again, c_GoodsRow, 2));
	}

	[Fact]
	public void TheGrowthAgentRaisesTheCaughtGalviroALevel()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		ScrollGoodsToTheEnd(play);
		int points = Points(play);
		TapTile(play, c_GoodsRow, 2);
		Assert.EndsWith("M040_00+29M005_055", Notice(play));
		play.Tap(c_Window + "btn_yes");

		// The one Galviro caught, the tutorial's, comes up at level 2.
		Assert.Equal(points - 5, Points(play));
		Assert.Contains("UI11LY0000_KLVUP(Clone)/numLV (x:519, y:618, w:24, h:36) tex=ui07tx0003_zukanNum2", play.Screen);
		Assert.Contains("collider ColliGalviro SceneManager/CharacterManager/np01_galviro/", play.Screen);
		Assert.Contains("text \"M100_01 ", play.Screen);
		for (int i = 0; i < 20 && play.Shows("UI11LY0000_KLVUP"); i++) play.Do("wait 0.5");
		Assert.DoesNotContain("UI11LY0000_KLVUP", play.Screen);
		Assert.DoesNotContain("collider ColliGalviro", play.Screen);

		// Back in the shop; a second one costs more than is left.
		TapTile(play, c_GoodsRow, 2);
		Assert.EndsWith("M040_00+29M005_095", Notice(play));
		play.Tap(c_Window + "btn_ok");
		Assert.Equal(points - 5, Points(play));
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void AnUnpaidPurchaseEndsInTheErrorDialogAndGrantsNothing()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		int points = Points(play);

		// The small point pack: the store answers unpaid, the error is told, the shop comes back.
		TapTile(play, c_GoodsRow, 2);
		Assert.Equal("M050_10M040_00+23M050_00", Notice(play));
		play.Tap(c_Window + "btn_yes");
		Assert.Contains("billing: purchaseProduct galviro_item1: failed (unpaid)", play.Screen);
		Assert.Contains("dialog \"エラー\" \"エラー\" buttons 1", play.Screen);
		play.Do("dialog 1");
		Assert.DoesNotContain("dialog \"", play.Screen);
		Assert.Null(play.Rect(c_Window + "page"));
		Assert.Equal(points, Points(play));

		// The watering can is not owned after its unpaid purchase: it is offered again.
		play.Do("swipe 600 795 100 795");
		play.Do("wait 1");
		TapTile(play, c_TreeRow, 2);
		Assert.Equal("M005_13M040_00+12M050_00", Notice(play));
		play.Tap(c_Window + "btn_yes");
		play.Do("dialog 1");
		TapTile(play, c_TreeRow, 2);
		Assert.Equal("M005_13M040_00+12M050_00", Notice(play));
		play.Tap(c_Window + "btn_no");

		// Restore finds no purchase and ends.
		play.Tap("UI04LY0003_SHOPBONSAI(Clone)/restore");
		Assert.Contains("billing: queryInventory galviro_item1,galviro_item2,galviro_item3,galviro_mizusashi", play.Screen);
		Assert.Contains("indicator: off", play.Screen);
		Assert.Equal(points, Points(play));
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void APaidPointPackAddsItsPointsAndAPaidWateringCanStaysOwnedAfterARestart()
	{
		Play play = InShop();
		CloseAnnouncements(play);
		int points = Points(play);
		try {
			GoogleIAB.TestPurchasesSucceed = true;
			TapTile(play, c_GoodsRow, 2);
			play.Tap(c_Window + "btn_yes");
			Assert.Contains("billing: consumeProduct galviro_item1: consumed", play.Screen);
			Assert.Equal(points + 100, Points(play));

			play.Do("swipe 600 795 100 795");
			play.Do("wait 1");
			TapTile(play, c_TreeRow, 2);
			play.Tap(c_Window + "btn_yes");
			Assert.Contains("billing: purchaseProduct galviro_mizusashi: purchased (test)", play.Screen);
			TapTile(play, c_TreeRow, 2);
			Assert.Equal("M040_00+12M005_03", Notice(play));
		} finally {
			GoogleIAB.TestPurchasesSucceed = false;
		}
		play.Do("quit");

		// After a restart: the can's mark on the bonsai screen, and the shop says it is owned.
		Play again = Tutorial.OnTheBonsai(play.SaveDir);
		Assert.Contains("UI05LY0001_SHOPITEM(Clone)/btn (x:445, y:204, w:70, h:70)", again.Screen);
		Assert.Equal(points + 100, Points(again));
		OpenShop(again);
		again.Do("swipe 600 795 100 795");
		again.Do("wait 1");
		TapTile(again, c_TreeRow, 2);
		Assert.Equal("M040_00+12M005_03", Notice(again));
	}
}
