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
		Play again = Tutorial.OnTheBonsai(play.SaveDir);
		Assert.DoesNotContain(Tutorial.c_Ok, again.Screen);
		Assert.Contains("UI01LY0000_BTNSHOP(Clone)/btn (x:334, y:17, w:125, h:80) tex=btn color=(0.5,0.5,0.5,0.5)", again.Screen);
		again.Tap("UI01LY0000_BTNSHOP(Clone)/btn");
		again.WaitFor("UI04LY0002_SHOPBG");
	}

	[Fact]
	public void OkMovesOnlyToTheStepTheWindowPrepared()
	{
		Play play = new Play();
		play.Do("tap 320 600");
		play.WaitFor("\"M021_00\"");
		play.Tap(Tutorial.c_Ok);
		play.Do("wait 1");
		// Step 3: the twinkle to tap, no further window and no Galviro yet.
		Assert.Contains("collider ColliTwincle", play.Screen);
		Assert.DoesNotContain(Tutorial.c_Ok, play.Screen);
		Assert.DoesNotContain("collider ColliGalviro", play.Screen);
		// With no window open, a tap where OK was moves nothing on.
		play.Do("tap 320 653");
		play.Do("wait 1");
		Assert.Contains("collider ColliTwincle", play.Screen);
		Assert.DoesNotContain("collider ColliGalviro", play.Screen);
		// Step 4's window leads to catching the Galviro, not past it to the turn of step 5.
		play.TapCollider("ColliTwincle");
		play.WaitFor("\"M021_02\"");
		play.Tap(Tutorial.c_Ok);
		play.Do("wait 1");
		Assert.Contains("collider ColliGalviro", play.Screen);
		Assert.DoesNotContain("UI10LY0001_HANDROLL", play.Screen);
	}

	[Fact]
	public void TheMainButtonsAreDimmedAndOffDuringTheTutorial()
	{
		Play play = new Play();
		play.Do("tap 320 600");
		play.WaitFor("\"M021_00\"");
		play.Tap(Tutorial.c_Ok);
		play.WaitFor("collider ColliTwincle");
		foreach (string button in new[] { "UI01LY0000_BTNSHOP", "UI01LY0003_BTNTUTORIAL" }) {
			Assert.Matches(button + "\\(Clone\\)/btn .* color=\\(0.25,0.25,0.25,0.5\\)", play.Screen);
			play.Tap(button + "(Clone)/btn");
			play.Do("wait 1");
			Assert.Contains("collider ColliTwincle", play.Screen);
			Assert.DoesNotContain("UI04LY0002_SHOPBG", play.Screen);
			Assert.DoesNotContain("UI00LY0003_BTNLARGE", play.Screen);
		}
	}
}
