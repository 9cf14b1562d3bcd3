using Xunit;

/// <summary>Plays the tutorial as a new player does, from the title to its end in the Book.</summary>
public static class Tutorial
{
	public const string c_Ok = "UI10LY0000_WINDOW(Clone)/btn_ok";
	public const string c_Bonsai = "UI02LY0002_BTNZOOM";

	/// <summary>
	/// A start on the save of a played tutorial (a new player's, when saveDir is null), taken from
	/// the title to the bonsai screen.
	/// </summary>
	public static Play OnTheBonsai(string saveDir = null, string lang = "ja", string mic = null)
	{
		if (saveDir == null) {
			Play first = new Play(lang: lang);
			PlayThrough(first);
			saveDir = first.SaveDir;
		}
		Play play = new Play(saveDir, lang, mic);
		play.Do("tap 320 600");
		play.WaitFor(c_Bonsai);
		return play;
	}

	/// <summary>From the title: the intro, the twinkle, the first Galviro, the turn, the notes, the Book.</summary>
	public static void PlayThrough(Play play)
	{
		play.Do("tap 320 600");
		play.WaitFor("\"M021_00\"");
		play.Tap(c_Ok);
		// The twinkle turns into the Galviro, whose taps make it warp away.
		play.WaitFor("collider ColliTwincle");
		play.TapCollider("ColliTwincle");
		play.WaitFor("\"M021_02\"");
		play.Tap(c_Ok);
		for (int i = 0; i < 10 && !play.Shows("UI10LY0001_HANDROLL"); i++) play.TapCollider("ColliGalviro");
		// Turn the view and catch it.
		play.Do("swipe 100 300 600 300");
		play.Do("wait 1");
		for (int i = 0; i < 10 && !play.Shows("UI00LY0006_BLACK"); i++) play.TapCollider("ColliGalviro");
		// The catch card: a tap puts it away.
		play.WaitFor("UI11LY0000_CATCH");
		for (int i = 0; i < 10 && play.Shows("UI11LY0000_CATCH"); i++) play.Do("tap 320 300");
		play.WaitFor("\"M021_04\"");
		play.Tap(c_Ok);
		// Touch the notes, then let go.
		play.WaitFor("collider ColliNote");
		for (int i = 0; i < 30 && play.Collider("ColliNote") != null; i++) play.TapCollider("ColliNote");
		play.Do("tap 320 300");
		// An arrow points at the Book button, the one button that works now.
		play.Do("wait 1");
		play.Tap("UI01LY0002_BTNBOOK(Clone)/btn");
		// In the Book: two windows (without a microphone, no talk practice), then the end.
		play.WaitFor(c_Ok);
		play.Tap(c_Ok);
		play.WaitFor(c_Ok);
		play.Tap(c_Ok);
		play.Do("wait 1");
	}
}
