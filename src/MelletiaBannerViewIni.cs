/// <summary>
/// 広告の設定(アプリごとの値)。MelletiaBannerView と MelletiaIcon が起動時に読む。
/// The ids are the same blanks GalviroAdManager carries; a release build fills in its own.
/// </summary>
public static class MelletiaBannerViewIni {
	public static string m_IniAdMobPublisherID_ANDROID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";	// AdMobのパブリッシャーID
	public static MelletiaBannerView.eSizeType m_IniSizeType_AdMob = MelletiaBannerView.eSizeType.AdMob_320x50;	// AdMobのサイズ
	public static MelletiaBannerView.ePosType m_IniPosType = MelletiaBannerView.ePosType.BottomCenter;	// 表示位置
	public static int m_IniBannerHeightSize = 50;	// バナーの高さ
	public static int m_IniMelletiaAppliID = 0;	// MelletiaのアプリID
	public static bool m_IniMelletiaAdParentGate = false;	// ペアレンタルゲート
}
