/*
 * Rotates one persistent banner slot among iAd, AdMob and Melletia ads using a schedule held by
 * the MelletiaAd component on the same object. NextAd asks that component for the first or next ad
 * type, sets m_State and a countdown from time_sec, and Disp switches AdMob and Melletia
 * visibility to match. Start copies settings from MelletiaBannerViewIni, creates the AdMob view
 * once, and creates the Melletia banner. Update then polls the active network, counts the timer
 * down (pausing while the banner is clicked), and advances when the timer runs out or Exec returns
 * false. The static IsBannerClick and BannerJump forward to the registered instance.
 */
using UnityEngine;

/* 広告の表示タイプ */

public class MelletiaBannerView : MonoBehaviour {
	/// <summary>
	/// Only the four AdMob values map to a size code in Start_AdMob; any other value leaves code 0.
	/// </summary>
	public enum eSizeType {
		iAd_Portrait,	// 320 x  50
		iAd_Landscape,	// 480 x  32
		AdMob_320x50,   // 320 x  50
		AdMob_300x250,	// 300 x 250
		AdMob_468x60,	// 468 x  60
		AdMob_728x90,	// 728 x  90
		MelletiaAd_320x50,	// 320 x  50
		MelletiaAd_728x90,	// 728 x  90
	};
	
	/* 広告の表示場所 */
	public enum ePosType {
		/// <summary>
		/// Start_MelletiaAd passes these values as integers, so reordering them changes the
		/// Melletia placement.
		/// </summary>
		TopLeft = 0,	// 左上
		TopCenter,		// 上中央
		TopRight,		// 右上
		BottomLeft,		// 左下
		BottomCenter,	// 下中央
		BottomRight,	// 右下
	};
	
	/* 広告の状態 */
	private enum eState {
		iAd = 0,
		AdMob,
		Melletia,
		/// <summary>
		/// None is the starting state, and Update calls NextAd every frame until a type is chosen.
		/// </summary>
		None,
	};
	
	/* 管理用インスタンス */
	private static MelletiaBannerView s_Instance = null;
	
	/* 広告の状態遷移を設定 */
	private eState m_State = eState.None;
			   /// <summary>
			   /// These settings are filled in Start from MelletiaBannerViewIni, so that class must
			   /// be set up before the first frame.
			   /// </summary>
			   string  m_AdMobPublisherID;
			   /// <summary>
			   /// Guards Start_AdMob so that AndroidAdMob.Create runs only once.
			   /// </summary>
			   bool    m_admob_create = false;
			 ePosType  m_PosType = ePosType.BottomCenter;
			eSizeType  m_SizeType_AdMob = eSizeType.AdMob_320x50;
			      int  m_BannerHeightSize;
			     /// <summary>
			     /// The polling result of Update_AdMob: loaded, failed, or still loading.
			     /// </summary>
			     enum  eAdmobIosState{Failed,Success,Load};
	// 画面の向き判定用
	private DeviceOrientation m_MelletiaDeviceOrientation;
	
	/* オリジナルバナー */
	private MelletiaAd m_MelletiaAd;
	void Awake () {
		// 存在しなければ、インスタンスを登録する
		if (null == s_Instance) {
			s_Instance = this;
			
			// シーン間でオブジェクトを維持するための処理を追加
			DontDestroyOnLoad(gameObject);
		}
		// 既にインスタンスが登録されているので、自身を破棄(１シーンに複数作りも自身を破棄)
		else if (this != s_Instance) {
			Destroy(gameObject);
		}
		
		// Found by type name. Update, OnGUI and OnDestroy use it without a null check, while the
		// static methods do check.
		m_MelletiaAd = gameObject.GetComponent("MelletiaAd") as MelletiaAd;
	}
	
	/// <summary>
	/// A cursor passed by ref to GetAdTypeNext, which moves it through the schedule.
	/// </summary>
	private int m_ad_idx = 0;
	/// <summary>
	/// Seconds left for the current ad; NextAd loads it from time_sec.
	/// </summary>
	private float m_ad_timer = 0.0f;
	
	/* 開始処理 */
	void Start () {
		m_AdMobPublisherID = MelletiaBannerViewIni.m_IniAdMobPublisherID_ANDROID;
		m_SizeType_AdMob = MelletiaBannerViewIni.m_IniSizeType_AdMob;
		m_PosType = MelletiaBannerViewIni.m_IniPosType;
		m_BannerHeightSize = MelletiaBannerViewIni.m_IniBannerHeightSize;
		MelletiaAd.SetMelletiaUID(MelletiaBannerViewIni.m_IniMelletiaAppliID);
		
		/* iAd */
		Start_iAd();
		/* AdMob */
		Start_AdMob();
		/* MelletiaAd */
		Start_MelletiaAd();
		
		/* 広告の初回表示処理 */
		Disp(m_State);
	}
    
	void OnDestroy() {
		AndroidAdMob.InVisible();
		m_MelletiaAd.Hide();
	}
	
	/* 広告の状態遷移管理 */
	void Update () {
		/* 広告の状態遷移チェック(次の広告へ) */
		if(m_State == eState.None) {
			NextAd();
		}
		
		switch(m_State) {
		case eState.iAd:	/* iAdが有効時の処理 */
			if(Update_iAd() == false) {
				// The timer becomes 0, the decrement below makes it negative, and NextAd runs in
				// the same frame unless the banner is clicked.
				m_ad_timer = 0.0f;		// 次の広告へ
			}
			break;
		case eState.AdMob:	/* AdMobが有効時の処理 */
			eAdmobIosState state = Update_AdMob();
			// Update_AdMob has already hidden the AdMob view on failure.
			if(state == eAdmobIosState.Failed) {
				m_ad_timer = 0.0f;		// 次の広告へ
			}
			else if(state == eAdmobIosState.Success) {
				// The Melletia banner is hidden once AdMob has an ad and is shown while AdMob is
				// still loading.
				m_MelletiaAd.Hide();
			}
			else if(state == eAdmobIosState.Load) {
				m_MelletiaAd.Show();
			}
			break;
		case eState.Melletia:	/* MelletiaAdが有効時の処理 */
			/* MelletiaAd はＤＯＭを利用しているので、表示中・非表示中の処理にしか使わない */
			break;
		}
		/* 指定した時間内にバナーがクリックされたら時間延長 */
		if(IsBannerClick() == false) {
			// Skipping the decrement while the banner is clicked holds the current ad on screen
			// longer.
			m_ad_timer -= Time.deltaTime;		// 次の広告へ	クリック時は時間延長
		}
		// 画面の向きが変わったとき
		if(m_MelletiaDeviceOrientation != Input.deviceOrientation) {
			/* 再計算 */
			m_MelletiaDeviceOrientation = Input.deviceOrientation;
			bool bIphone5 = false;
			if(bIphone5 == false) {
				// Runs on the first frame whose orientation differs from the field's default, and
				// after every later change.
				m_MelletiaAd.CalcRect(-1);
			}
		}

		/* MelletiaAd の処理 */
		if(m_MelletiaAd.Exec() == false) {
			// A false return from Exec advances to the next ad whatever time is left.
			NextAd();
		}
		else if(m_ad_timer < 0.0f) {
			NextAd();
		}
	}

	/* 描画処理 */
	void OnGUI() {
		// Lower GUI.depth draws on top of OnGUI content with a higher depth.
		GUI.depth = -1000;	// 一番最前面
		
		/* Melletia の描画処理 */
		m_MelletiaAd.Draw();
	}
	
	/* iAd */
	private void Start_iAd() {
	}
	private bool Update_iAd() {
		bool bIsLoaded = false;
		bIsLoaded = false;
		// Returning false makes Update treat iAd as unavailable and move on.
		return bIsLoaded;
	}

	/* AdMob */
	private void Start_AdMob() {
		if(m_admob_create == false) {
			int iOrient = 0;
			switch(m_SizeType_AdMob) {
			case eSizeType.AdMob_320x50:
				iOrient = 0;
				break;
			case eSizeType.AdMob_300x250:
				iOrient = 1;
				break;
			case eSizeType.AdMob_468x60:
				iOrient = 2;
				break;
			case eSizeType.AdMob_728x90:
				iOrient = 3;
				break;
			}

			int iPos = 0;
			// Each position combines one vertical and one horizontal flag from AndroidAdMob with a
			// bitwise OR.
			switch(m_PosType) {
			case ePosType.TopLeft:
				iPos = (AndroidAdMob.TOP | AndroidAdMob.LEFT);
				break;
			case ePosType.TopCenter:
				iPos = (AndroidAdMob.TOP | AndroidAdMob.CENTER);
				break;
			case ePosType.TopRight:
				iPos = (AndroidAdMob.TOP | AndroidAdMob.RIGHT);
				break;
			case ePosType.BottomLeft:
				iPos = (AndroidAdMob.BOTTOM | AndroidAdMob.LEFT);
				break;
			case ePosType.BottomCenter:
				iPos = (AndroidAdMob.BOTTOM | AndroidAdMob.CENTER);
				break;
			case ePosType.BottomRight:
				iPos = (AndroidAdMob.BOTTOM | AndroidAdMob.RIGHT);
				break;
			}
			AndroidAdMob.Create(iPos, iOrient, m_AdMobPublisherID);
			AndroidAdMob.Visible();
			m_admob_create = true;		// 作成済みフラグ
		}
	}
	private eAdmobIosState Update_AdMob() {
		// 取得済みの場合
		if(AndroidAdMob.Recieve() == 1) {
			return eAdmobIosState.Success;
		}
		// 失敗している場合
		else if(AndroidAdMob.Failed() != 0) {
			AndroidAdMob.InVisible();
			return eAdmobIosState.Failed;
		}
		// 読み込み中の場合
		else {
			return eAdmobIosState.Load;
		}
	}

	/* MelletiaAd */
	private void Start_MelletiaAd() {
		m_MelletiaAd.Create(m_AdMobPublisherID, (int)m_PosType, m_BannerHeightSize, MelletiaBannerViewIni.m_IniMelletiaAdParentGate);
	}

	/* 広告の状態遷移設定(次の広告へ) */
	private void NextAd()
	{
		MelletiaAdConf.AdType ad_type = null;
		if (m_State == eState.None) {
			ad_type = m_MelletiaAd.GetAdTypeFirst();
		}
		else {
			ad_type = m_MelletiaAd.GetAdTypeNext(ref m_ad_idx);
		}
		// A null type leaves the state and timer unchanged. In None this means a retry next frame;
		// otherwise the timer stays negative and NextAd is called again every frame.
		if (ad_type != null) {
			if (ad_type.ad_type == MelletiaAdConf.eAdType.TYPE_IAD) {
				m_State = eState.iAd;
			}
			else if (ad_type.ad_type == MelletiaAdConf.eAdType.TYPE_ADMOB) {
				m_State = eState.AdMob;
			}
			else if (ad_type.ad_type == MelletiaAdConf.eAdType.TYPE_MELLETIA) {
				m_State = eState.Melletia;
			}
			/* 広告の状態遷移表示 */
			Disp(m_State);
			// A time_sec of 30 gives about 30 seconds of unclicked Update decrements before the
			// next switch.
			m_ad_timer = ad_type.time_sec;
		}
	}

	/* 広告の表示制御 */
	private  void Disp(eState a_state) {
		// The iAd state matches no branch, so neither view's visibility changes.
		if(a_state == eState.None) {
			AndroidAdMob.InVisible();
			m_MelletiaAd.Hide();
		}
		if(a_state == eState.AdMob) {
			AndroidAdMob.Visible();
			m_MelletiaAd.Hide();
		}
		if(a_state == eState.Melletia) {
			AndroidAdMob.InVisible();
			m_MelletiaAd.Show();
		}
	}
	
	private void DeleteAdMob_IOS() {
		if(m_admob_create == true) {
			// Clearing the flag would let a later Start_AdMob create the view again.
			m_admob_create = false;
		}
	}

	/* スケールチェック */
	float GetRetinaScale() {
		float fRetina = 2.0f;
		int ix = Screen.width;
		int iy = Screen.height;
		// The swap makes ix the shorter side, so 960x640 in landscape matches the 640x960 case and
		// yields 2.0; resolutions not listed also yield 2.0.
		if(ix > iy) {
			int swap = ix;
			ix = iy;
			iy = swap;
		}
		if(ix ==  320 && iy ==  480) {	// non-Retina iPhone
			fRetina = 1.0f;
		}
		else if(ix ==  640 && iy ==  960) {	// Retina iPhone 4 or iPhone 4S
			fRetina = 2.0f;
		}
		else if(ix ==  640 && iy == 1136) {	// Retina iPhone 5 or iPhone5S
			fRetina = 2.0f;
		}
		else if(ix ==  768 && iy == 1024) {	// non-Retina iPad
			fRetina = 1.0f;
		}
		return fRetina;
	}

	/* バナーがクリックされたかチェック(アニメ遅延用) */
	public static bool IsBannerClick() {
		// Static so other code can query it without a reference; it returns false when there is no
		// instance or no MelletiaAd.
		if (s_Instance == null) {
			return false;
		}
		if(s_Instance.m_MelletiaAd != null) {
			return s_Instance.m_MelletiaAd.IsBannerClick();
		}
		return false;
	}

	/* バナー遷移処理 */
	public static void BannerJump(bool a_jump) {
		// Does nothing when no instance is registered or its MelletiaAd is missing.
		if (s_Instance == null) {
			return;
		}
		if(s_Instance.m_MelletiaAd != null) {
			s_Instance.m_MelletiaAd.BannerJump(a_jump);
		}
	}
	void iAdVisible (bool a_sw) {
		a_sw = a_sw;
	}
}
