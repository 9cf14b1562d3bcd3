using System.IO;
using Xunit;

/// <summary>The start: the title, the bonsai screen, the save, the quit dialog and the home button.</summary>
public class StartTests
{
	[Fact]
	public void FirstStartGoesFromTheTitleToTheBonsaiScreen()
	{
		Play play = new Play();
		Assert.NotNull(play.Rect("UI00LY0000_TITLE(Clone)/tree"));
		Assert.NotNull(play.Rect("UI00LY0001_BTNMORE(Clone)/btn"));
		play.WaitFor("UI00LY0000_TITLE(Clone)/start");
		play.Do("tap 320 600");
		play.Do("wait 1");
		Assert.Contains("collider ColliBonsai", play.Screen);
		foreach (string button in new[] { "UI01LY0000_BTNSHOP", "UI01LY0001_BTNFARM", "UI01LY0002_BTNBOOK", "UI01LY0003_BTNTUTORIAL" }) {
			Assert.NotNull(play.Rect(button + "(Clone)/btn"));
		}
		Assert.NotNull(play.Rect("UI10LY0000_WINDOW(Clone)/btn_ok"));
		Assert.Contains("text \"M021_00\"", play.Screen);
		Assert.DoesNotContain("error:", play.Screen);
	}

	[Fact]
	public void TheSaveIsLoadedBackOnTheNextStart()
	{
		Play play = new Play();
		play.Do("tap 320 600");
		play.WaitFor("\"M021_00\"");
		play.Tap(Tutorial.c_Ok);
		play.WaitFor("collider ColliTwincle");
		Assert.Contains("written: Save/save.bin", play.Screen);
		play.Do("quit");

		// The tutorial goes on from the step saved, not from its start.
		Play again = new Play(play.SaveDir);
		again.Do("tap 320 600");
		again.WaitFor("collider ColliTwincle");
		Assert.DoesNotContain("\"M021_00\"", again.Screen);
	}

	[Fact]
	public void BackOpensTheQuitDialogWhichGoesOnOrQuits()
	{
		Play play = new Play();
		Tutorial.PlayThrough(play);
		play.Do("back");
		Assert.DoesNotContain("dialog", play.Screen);

		Play again = Tutorial.OnTheBonsai(play.SaveDir);
		// The points the tutorial earned are kept.
		Assert.Matches("KPPLATE\\(Clone\\)/num\\d .* tex=galviro_num[1-9]", again.Screen);
		again.Do("back");
		Assert.Contains("buttons 2", again.Screen);
		again.Do("dialog 1");
		Assert.False(again.Host.HasQuit);
		Assert.DoesNotContain("buttons 2", again.Screen);
		again.Do("back");
		again.Do("dialog 2");
		Assert.True(again.Host.HasQuit);
		Assert.Contains("written: Save/save.bin", again.Screen);
	}

	[Fact]
	public void PauseSavesAndTheNextStartFindsThePointsAndTheTreeAsTheyWere()
	{
		// Buying the next tree writes no save of its own.
		Play play = ShopTests.InShop();
		ShopTests.CloseAnnouncements(play);
		ShopTests.GrowTree(play);
		Assert.DoesNotContain("written: Save/save.bin", play.Screen);
		int points = ShopTests.Points(play);
		Assert.Equal(2, ShopTests.Level(play));
		play.Do("pause");
		Assert.Contains("log: pause", play.Screen);
		Assert.Contains("written: Save/save.bin", play.Screen);

		// The app ended in the background, never quit: the next start finds what pause saved.
		Play again = Tutorial.OnTheBonsai(play.SaveDir);
		Assert.Equal(2, ShopTests.Level(again));
		Assert.Equal(points, ShopTests.Points(again));
	}
}
