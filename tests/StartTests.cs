using System.IO;
using Xunit;

/// <summary>The start: the title, the bonsai screen, the save and the quit dialog.</summary>
public class StartTests
{
	[Fact]
	public void FirstStartGoesFromTheTitleToTheBonsaiScreen()
	{
		Play play = new Play();
		Assert.NotNull(play.Rect("UI00LY0000_TITLE(Clone)/tree"));
		Assert.NotNull(play.Rect("UI00LY0001_BTNMORE(Clone)/btn"));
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
}
