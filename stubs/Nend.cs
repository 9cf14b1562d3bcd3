// Stand-in for the nend ad SDK's Unity plugin (nend: NendAdBanner, NendAdIcon, NendAdInterstitial
// and its callback interface and enums). Nothing is fetched: a banner or icon shows and hides as
// asked and says so (Engine.Report "ad"); an interstitial loads at once, and showing it shows it
// and closes it, so the game goes on.
using UnityEngine;

public enum NendAdInterstitialStatusCode { SUCCESS = 0 }
/// <summary>As the SDK numbers them: DOWNLOAD is 0, so a callback's unset click type reads as DOWNLOAD.</summary>
public enum NendAdInterstitialClickType { DOWNLOAD = 0, CLOSE = 1 }
public enum NendAdInterstitialShowResult { AD_SHOW_SUCCESS = 0, AD_LOAD_INCOMPLETE = 1 }

/// <summary>What the app hands the interstitial to hear of its load, show and click.</summary>
public interface NendAdInterstitialCallback
{
	void OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode statusCode);
	void OnClickInterstitialAd(NendAdInterstitialClickType clickType);
	void OnShowInterstitialAd(NendAdInterstitialShowResult showResult);
}

/// <summary>A banner ad view (a component on the app's banner prefab): hidden until Show.</summary>
public class NendAdBanner : MonoBehaviour
{
	bool m_Shown, m_Paused;
	/// <summary>Whether the banner is on screen (for the host).</summary>
	public bool IsShown { get { return m_Shown; } }
	public void Show() { Set(ref m_Shown, true, "shown"); }
	public void Hide() { Set(ref m_Shown, false, "hidden"); }
	/// <summary>Pause and Resume stop and restart the banner's ad rotation; it stays shown or hidden.</summary>
	public void Pause() { Set(ref m_Paused, true, "paused"); }
	public void Resume() { Set(ref m_Paused, false, "resumed"); }
	void Set(ref bool flag, bool value, string what)
	{
		if (flag == value) return;
		flag = value;
		Engine.Report("ad", "nend banner " + what);
	}
}

/// <summary>An icon ad view (a component on the app's icon prefab): hidden until Show.</summary>
public class NendAdIcon : MonoBehaviour
{
	bool m_Shown, m_Paused;
	/// <summary>Whether the icons are on screen (for the host).</summary>
	public bool IsShown { get { return m_Shown; } }
	public void Show() { Set(ref m_Shown, true, "shown"); }
	public void Hide() { Set(ref m_Shown, false, "hidden"); }
	public void Pause() { Set(ref m_Paused, true, "paused"); }
	public void Resume() { Set(ref m_Paused, false, "resumed"); }
	void Set(ref bool flag, bool value, string what)
	{
		if (flag == value) return;
		flag = value;
		Engine.Report("ad", "nend icon " + what);
	}
}

/// <summary>
/// The interstitial. The SDK's Instance needs its object in the scene; this one is always there.
/// Once loaded it stays loaded (the SDK loads the next ad itself after a show).
/// </summary>
public class NendAdInterstitial
{
	static NendAdInterstitial s_Instance;
	NendAdInterstitialCallback m_Callback;
	bool m_Loaded;

	NendAdInterstitial() { }
	public static NendAdInterstitial Instance { get { return s_Instance ?? (s_Instance = new NendAdInterstitial()); } }
	/// <summary>Forgets the loaded ad and the callback (Engine.Reset's call).</summary>
	internal static void Reset() { s_Instance = null; }

	public NendAdInterstitialCallback Callback { set { m_Callback = value; } }

	/// <summary>Loads an ad: it is ready at once and the callback hears SUCCESS.</summary>
	public void Load(string apiKey, string spotId)
	{
		m_Loaded = true;
		Engine.Report("ad", "nend interstitial loaded");
		if (m_Callback != null) m_Callback.OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode.SUCCESS);
	}

	/// <summary>Shows the loaded ad, which the player then closes (OnClickInterstitialAd CLOSE).</summary>
	public void Show()
	{
		if (!m_Loaded) {
			Engine.Report("ad", "nend interstitial not loaded");
			if (m_Callback != null) m_Callback.OnShowInterstitialAd(NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE);
			return;
		}
		Engine.Report("ad", "nend interstitial shown");
		if (m_Callback != null) m_Callback.OnShowInterstitialAd(NendAdInterstitialShowResult.AD_SHOW_SUCCESS);
		Engine.Report("ad", "nend interstitial closed");
		if (m_Callback != null) m_Callback.OnClickInterstitialAd(NendAdInterstitialClickType.CLOSE);
	}

	/// <summary>Takes a shown ad off the screen; the one shown here is already closed.</summary>
	public void Dismiss() { Engine.Report("ad", "nend interstitial dismissed"); }
}
