// Stand-in for the Melletia ad package (MelletiaAd, MelletiaAdConf with AdType and eAdType) and
// its AdMob bridge for Android (AndroidAdMob). Nothing is fetched (this machine has no network):
// the banners show and hide as asked and say so (Engine.Report "ad"); an AdMob interstitial loads
// at once, and showing it shows it and then dismisses it, so the game goes on. The app's own ad
// settings, MelletiaBannerViewIni, are typed by the game's MelletiaBannerView enums and so are not
// here: they are the app's file.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The ad rotation: which network's banner shows, for how long, in turn.</summary>
public class MelletiaAdConf
{
	public enum eAdType { TYPE_IAD, TYPE_ADMOB, TYPE_MELLETIA }

	public class AdType
	{
		public eAdType ad_type;
		public float time_sec;
		public AdType(eAdType type, float seconds) { ad_type = type; time_sec = seconds; }
	}

	/// <summary>The package's rotation when no server sends one: AdMob, then Melletia's own banner, 30 s each.</summary>
	internal static AdType[] Rotation()
	{
		return new AdType[] { new AdType(eAdType.TYPE_ADMOB, 30f), new AdType(eAdType.TYPE_MELLETIA, 30f) };
	}

	/// <summary>Where the "more games" page of the app's Melletia id lives.</summary>
	internal const string c_MoreURL = "http://ads.example/more/";
}

/// <summary>Melletia's own banner (a component on the app's banner object), hidden until Show.</summary>
public class MelletiaAd : MonoBehaviour
{
	static int s_UID;
	MelletiaAdConf.AdType[] m_Rotation;
	bool m_Created, m_Shown;

	/// <summary>Whether the banner is on screen (for the host).</summary>
	public bool IsShown { get { return m_Shown; } }

	/// <summary>The app's Melletia id, which the "more games" page is asked for.</summary>
	public static void SetMelletiaUID(int uid) { s_UID = uid; }

	/// <summary>Opens the "more games" page of the app's Melletia id and returns its address.</summary>
	public static string MoreClickURL()
	{
		string url = MelletiaAdConf.c_MoreURL + "?appliid=" + s_UID;
		Application.OpenURL(url);
		return url;
	}

	/// <summary>Makes the banner: the publisher id, position (MelletiaBannerView.ePosType), height and parental gate.</summary>
	public void Create(string publisherId, int posType, int height, bool parentGate)
	{
		m_Created = true;
		m_Rotation = MelletiaAdConf.Rotation();
		Engine.Report("ad", "melletia banner created");
	}

	public void Show() { Set(true); }
	public void Hide() { Set(false); }
	void Set(bool shown)
	{
		if (m_Shown == shown) return;
		m_Shown = shown;
		Engine.Report("ad", "melletia banner " + (shown ? "shown" : "hidden"));
	}

	/// <summary>True while the banner works: once it is created.</summary>
	public bool Exec() { return m_Created; }
	/// <summary>The banner has no image here: nothing to place or draw beyond its shown state.</summary>
	public void CalcRect(int size) { }
	public void Draw() { }
	/// <summary>Nothing can tap the banner here, so it is never clicked.</summary>
	public bool IsBannerClick() { return false; }
	/// <summary>Whether a click on the banner leaves for its page; nothing clicks it here.</summary>
	public void BannerJump(bool jump) { }

	public MelletiaAdConf.AdType GetAdTypeFirst() { return m_Rotation != null && m_Rotation.Length > 0 ? m_Rotation[0] : null; }
	/// <summary>The next entry of the rotation after index, which moves on (and wraps).</summary>
	public MelletiaAdConf.AdType GetAdTypeNext(ref int index)
	{
		if (m_Rotation == null || m_Rotation.Length == 0) return null;
		index = (index + 1) % m_Rotation.Length;
		return m_Rotation[index];
	}

	/// <summary>Forgets the app's id (Engine.Reset's call).</summary>
	internal static void Reset() { s_UID = 0; }
}

/// <summary>
/// The AdMob bridge: one banner (Create, Visible, InVisible) that has its ad once made, and an
/// interstitial that loads at once and is used up by one show.
/// </summary>
public static class AndroidAdMob
{
	public delegate void cbVoid();
	/// <summary>Called when a shown interstitial is closed, and when one fails to load.</summary>
	public static cbVoid mInterstitialDismissScreen;
	public static cbVoid mInterstitialFailedToReceiveAd;

	/// <summary>Banner positions (Android Gravity bits), combined as TOP | CENTER …</summary>
	public const int TOP = 0x30, BOTTOM = 0x50, LEFT = 0x03, RIGHT = 0x05, CENTER = 0x01;

	static bool s_Created, s_Visible, s_InterstitialReady;

	/// <summary>Whether the banner is on screen (for the host).</summary>
	public static bool IsShown { get { return s_Created && s_Visible; } }

	/// <summary>Makes the banner at a position, in a size (0: 320x50, 1: 300x250, 2: 468x60, 3: 728x90); hidden until Visible.</summary>
	public static void Create(int position, int size, string publisherId)
	{
		s_Created = true;
		Engine.Report("ad", "admob banner created");
		if (s_Visible) Engine.Report("ad", "admob banner shown");
	}
	public static void Visible() { Set(true); }
	public static void InVisible() { Set(false); }
	static void Set(bool visible)
	{
		if (s_Visible == visible) return;
		s_Visible = visible;
		if (s_Created) Engine.Report("ad", "admob banner " + (visible ? "shown" : "hidden"));
	}
	/// <summary>1 once the banner has its ad (when made), else 0.</summary>
	public static int Recieve() { return s_Created ? 1 : 0; }
	/// <summary>Nonzero when the banner failed to get an ad: it does not fail.</summary>
	public static int Failed() { return 0; }

	/// <summary>Loads an interstitial: it is ready at once.</summary>
	public static void InterstitialAd(string unitId)
	{
		s_InterstitialReady = true;
		Engine.Report("ad", "admob interstitial loaded");
	}
	public static bool IsInterstitialReady() { return s_InterstitialReady; }
	/// <summary>Shows the ready interstitial, which the player then closes (mInterstitialDismissScreen).</summary>
	public static void InterstitialShow()
	{
		if (!s_InterstitialReady) { Engine.Report("ad", "admob interstitial not ready"); return; }
		s_InterstitialReady = false;
		Engine.Report("ad", "admob interstitial shown");
		Engine.Report("ad", "admob interstitial closed");
		if (mInterstitialDismissScreen != null) mInterstitialDismissScreen();
	}

	/// <summary>Forgets the banner, the interstitial and the listeners (Engine.Reset's call).</summary>
	internal static void Reset()
	{
		s_Created = s_Visible = s_InterstitialReady = false;
		mInterstitialDismissScreen = null;
		mInterstitialFailedToReceiveAd = null;
	}
}
