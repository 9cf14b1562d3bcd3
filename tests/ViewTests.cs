using System;
using Xunit;

/// <summary>The bonsai screen's view: turned, tilted and zoomed, kept in the save; the time of day it shows.</summary>
public class ViewTests
{
	const string c_Zoom = "UI02LY0002_BTNZOOM(Clone)/";

	/// <summary>A new player past the tutorial, on the bonsai screen; the screens on the way are kept in seen.</summary>
	static Play BonsaiScreen(out string seen, string saveDir = null)
	{
		if (saveDir == null) {
			Play first = new Play();
			Tutorial.PlayThrough(first);
			saveDir = first.SaveDir;
		}
		Play play = new Play(saveDir);
		seen = play.Do("tap 320 600");
		while (!play.Shows(c_Zoom)) {
			Assert.True(seen.Length < 100000, "no bonsai screen:\n" + play.Screen);
			seen += play.Do("wait 0.5");
		}
		return play;
	}

	static Play BonsaiScreen() { string seen; return BonsaiScreen(out seen); }

	/// <summary>The height of the zoom bar: 0 zoomed in to the level's ZoomIn, 340 out to its ZoomOut.</summary>
	static float Bar(Play play) { return play.Rect(c_Zoom + "bar")[3]; }

	static float[] Bonsai(Play play) { return play.Collider("ColliBonsai"); }

	[Fact]
	public void SwipesPinchesAndTheZoomButtonsMoveTheViewWhichIsKeptAfterARestart()
	{
		Play play = BonsaiScreen();
		float[] start = Bonsai(play);
		Assert.Equal(340f, Bar(play));

		// A quick sideways drag turns the camera round the bonsai, and the leaves swing.
		play.Do("swipe 150 500 650 500");
		Assert.Contains("sound: KO_LEAF_LV_2_5", play.Screen);
		play.Do("swipe 150 500 650 500");
		play.Do("wait 1");
		float[] turned = Bonsai(play);
		Assert.NotEqual(start[0], turned[0]);
		Assert.InRange(turned[1], start[1] - 3, start[1] + 3);

		// Up and down tilt it: the bonsai goes the finger's way.
		play.Do("swipe 320 500 320 650");
		play.Do("wait 1");
		float[] tilted = Bonsai(play);
		Assert.True(tilted[1] > turned[1] + 50, "tilted to " + tilted[1]);

		// The buttons zoom all the way in and out; fingers drawn apart zoom in part way.
		play.Tap(c_Zoom + "btn0");
		Assert.Equal(0f, Bar(play));
		Assert.Contains("sound: KO_GLASS_ON", play.Screen);
		play.Tap(c_Zoom + "btn1");
		Assert.Equal(340f, Bar(play));
		Assert.Equal(tilted, Bonsai(play));
		play.Do("pinch 320 500 100 500");
		float pinched = Bar(play);
		Assert.InRange(pinched, 1f, 339f);
		// Held on the bar, a finger drags it: down zooms in.
		float[] bar = play.Rect(c_Zoom + "bar");
		float x = bar[0] + bar[2] / 2;
		play.Do(FormattableString.Invariant($"swipe {x} 500 {x} 400 0.5"));
		Assert.InRange(Bar(play), 1f, pinched - 30f);
		float[] view = Bonsai(play);
		float zoom = Bar(play);
		play.Do("quit");

		Play again = BonsaiScreen(out _, play.SaveDir);
		Assert.Equal(view, Bonsai(again));
		Assert.Equal(zoom, Bar(again));
	}

	[Fact]
	public void TheBonsaiScreenShowsTheTimeOfDayOfTheClock()
	{
		string seen;
		Play play = BonsaiScreen(out seen);
		int hour = DateTime.Now.Hour;
		string zone = hour >= 7 && hour < 16 ? "daytime" : hour >= 16 && hour < 19 ? "evening" : "night";
		string bgm = zone == "daytime" ? "KO_BGM_01" : zone == "evening" ? "KO_BGM_02" : "KO_BGM_03";
		Assert.Contains("collider ColliBonsai SceneManager/BackGroundManager/bonsai_01_" + zone + "(Clone)/", play.Screen);
		Assert.Contains("sound: " + bgm + " ", seen);
	}

	[Fact]
	public void TheLookAtStopsAtTheLevelsBounds()
	{
		Play play = BonsaiScreen();
		float[] start = Bonsai(play);

		// The first drag up reaches LookAtYMin; a second moves nothing.
		play.Do("swipe 320 300 320 800");
		play.Do("wait 1");
		float[] top = Bonsai(play);
		Assert.True(top[1] > start[1] + 100, "up to " + top[1]);
		play.Do("swipe 320 300 320 800");
		play.Do("wait 1");
		Assert.Equal(top, Bonsai(play));

		// Down: LookAtYMax stops it below where it started.
		play.Do("swipe 320 800 320 300");
		play.Do("wait 1");
		float[] bottom = Bonsai(play);
		Assert.True(bottom[1] < start[1] - 100, "down to " + bottom[1]);
		play.Do("swipe 320 800 320 300");
		play.Do("wait 1");
		Assert.Equal(bottom, Bonsai(play));
	}

	[Fact]
	public void TheZoomStopsAtTheLevelsLimits()
	{
		Play play = BonsaiScreen();
		float[] bar = play.Rect(c_Zoom + "bar");
		float x = bar[0] + bar[2] / 2;

		// Zoomed all the way in, neither fingers drawn apart nor the bar dragged down go further.
		play.Tap(c_Zoom + "btn0");
		float[] near = Bonsai(play);
		play.Do("pinch 320 500 100 600");
		play.Do(FormattableString.Invariant($"swipe {x} 550 {x} 260 0.5"));
		Assert.Equal(0f, Bar(play));
		Assert.Equal(near, Bonsai(play));

		// All the way out, the same the other way.
		play.Tap(c_Zoom + "btn1");
		float[] far = Bonsai(play);
		Assert.NotEqual(near, far);
		play.Do("pinch 320 500 600 100");
		play.Do(FormattableString.Invariant($"swipe {x} 260 {x} 580 0.5"));
		Assert.Equal(340f, Bar(play));
		Assert.Equal(far, Bonsai(play));
	}
}
