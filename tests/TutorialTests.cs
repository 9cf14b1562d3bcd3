using Xunit;

/// <summary>The tutorial, from the first start to its end.</summary>
public class TutorialTests
{
	[Fact]
	public void TutorialRunsToItsEndAndIsNotShownAgain()
	{
		Play play = new Play();
		Tutorial.PlayThrough(play);
		Assert.DoesNotContain(Tutorial.c_Ok, play.Screen);

		// The saved step is the end: the next start shows no tutorial, and the buttons work.
		Play again = new Play(play.SaveDir);
		again.Do("tap 320 600");
		again.WaitFor("UI02LY0002_BTNZOOM");
		Assert.DoesNotContain(Tutorial.c_Ok, again.Screen);
		Assert.Contains("UI01LY0000_BTNSHOP(Clone)/btn (x:334, y:17, w:125, h:80) tex=btn color=(0.5,0.5,0.5,0.5)", again.Screen);
		again.Tap("UI01LY0000_BTNSHOP(Clone)/btn");
		again.WaitFor("UI04LY0002_SHOPBG");
	}
}
