/*
 * Sends ad requests to the Nend manager when SceneManager reports a Japanese language, and
 * otherwise to AdMob interstitials plus a Melletia banner and self-drawn icon ads. Awake keeps one
 * persistent instance. Start always creates the AdMob prefab, then creates either the Nend prefab
 * or the Melletia banner and icon prefabs. Because of that, m_Nend is set only in the Japanese
 * branch, and every Nend call below depends on the language answer staying the same. The end of an
 * AdMob interstitial is tracked with two flags, which are set by callbacks and by resuming the
 * app. Icons are drawn in OnGUI and hit-tested in Update using the count and size that OnGUI last
 * computed.
 */
using UnityEngine;

/************/
/** メイン **/
/************/
public class GalviroAdManager : MonoBehaviour {

	// Ad
	public GameObject m_Ad;
	/// <summary>
	/// Created from m_Ad in Start for non-Japanese languages and parented under the manager, so it
	/// persists across scenes with it.
	/// </summary>
	private GameObject m_MelletiaBannerView;
	public GameObject m_IconAd;
	private GameObject m_MelletiaIconAd;
	public GameObject m_NAd;
	/// <summary>
	/// Set only when Start takes the Japanese branch; it stays null otherwise.
	/// </summary>
	private NendManager m_Nend;
	public GameObject m_AndroidAdMob;

	// 管理用
	public static GalviroAdManager instance = null;
		
	// AdMob Interstitial 広告から戻るとき用
	private bool m_AdMobInterShow = false;
	/// <summary>
	/// IsInterstitialClosed reports this flag. It becomes true on dismissal, on load failure, or on
	/// resuming after a show, and InterstirialLoad and InterstitialShow clear it.
	/// </summary>
	private bool m_AdMobInterEnd  = false;

	string admobid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	string interstitial_id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	/*************/
	/** Publicf **/
	/*************/

	// Interstitial 広告のロード要求
	public void InterstirialLoad() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.InterstirialLoad();
		}
		else {
			m_AdMobInterEnd = false;
			AndroidAdMob.InterstitialAd( instance.interstitial_id );
		}
	}
	
	public bool IsInterstitialLoaded() {
		if(SceneManager.IsLanguageJapan() == true) {
			return m_Nend.IsInterstitialLoaded();
		}
		else {
			return AndroidAdMob.IsInterstitialReady();
		}
	}

	public bool IsInterstitialClosed() {
		if(SceneManager.IsLanguageJapan() == true) {
			return m_Nend.IsInterstitialClosed();
		}
		// For non-Japanese languages, "closed" means adDismiss, adFailedReceive or
		// OnApplicationPause has raised the end flag since the last load or show.
		return m_AdMobInterEnd;
	}

	// Interstitioal 広告を表示する
	public void InterstitialShow() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.InterstitialShow();
		}
		else {
			// Marks a show as under way so that OnApplicationPause can treat the return to the app
			// as the end of the interstitial.
			m_AdMobInterShow = true;
			m_AdMobInterEnd = false;
			AndroidAdMob.InterstitialShow();
		}
	}

	// Banner広告の表示
	public void BannerShow() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.BannerShow();
		}
		else {
			// 何もしない
		}
	}

	// Banner広告の非表示
	public void BannerHide() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.BannerHide();
		}
		else {
			// 何もしない
		}
	}
	
	// Ad Icon Show
	public void IconShow() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.IconShow();
		}
		else {
			// Both OnGUI drawing and InputAdIcon hit-testing check this flag.
			m_AdIconDraw = true;
		}
	}
	
	// Ad Icon Hide
	public void IconHide() {
		if(SceneManager.IsLanguageJapan() == true) {
			m_Nend.IconHide();
		}
		else {
			m_AdIconDraw = false;
		}
	}

	/**************/
	/** Function **/
	/**************/

	// 最初に呼ばれるはず
	// 何かと使うからシングルトンにする
	void Awake() {

		// マネージャをstaticで参照出来るようにしておく
		if( instance == null ) {
			// Later copies that reach Awake destroy their whole game object, so only this first
			// one survives scene loads.
			instance = this.gameObject.GetComponent<GalviroAdManager>();
			// シーンを変えても通る
			DontDestroyOnLoad( this.gameObject );
		} else {
			// 自身を破棄して終了
			Destroy( this.gameObject );
		}
	}
	
	float m_AdIconDefSize = 96.0f;			// アイコンのデフォルトサイズ(px) サイズは96x96
	/// <summary>
	/// Scaled by the screen height rate and recomputed by OnGUI on every repaint.
	/// </summary>
	float m_AdIconSize = 96.0f;				// アイコンのサイズ(px) サイズは96x96
	/// <summary>
	/// GUI-space positions, one per icon slot. The table is built only in the non-Japanese Start
	/// with one entry, so at most one icon is drawn and clickable.
	/// </summary>
	Vector2[] AdIconPosTbl = null;

	// Start is called just before any of the Update methods is called the first time.
	void Start () {
		
		// Admob
		GameObject new_admob = (GameObject)Instantiate( m_AndroidAdMob, Vector3.zero,Quaternion.identity );
		// Parenting under the persistent manager carries the AdMob object across scene loads.
		new_admob.transform.parent = instance.transform;

		// 広告を評価する
		if(SceneManager.IsLanguageJapan() == true) {
			/* 日本語 */
			// Nend
			GameObject new_nend = (GameObject)Instantiate( m_NAd, Vector3.zero,Quaternion.identity );
			new_nend.transform.parent = instance.transform;
			m_Nend = new_nend.GetComponent<NendManager>();
			m_Nend.BannerEnable(true);
			m_Nend.IconEnable(true);
		}
		else {
			/* 日本語以外 */
			// Melletia
			// Ad
			m_MelletiaBannerView = (GameObject)Instantiate( m_Ad, Vector3.zero,Quaternion.identity );
			m_MelletiaBannerView.transform.parent = instance.transform;
			// AdIcon
			m_MelletiaIconAd = (GameObject)Instantiate( m_IconAd, Vector3.zero,Quaternion.identity );
			m_MelletiaIconAd.transform.parent = instance.transform;
			AdIconPosTbl = new Vector2[1];
			// 左下
			AdIconPosTbl[0] = new Vector2( 25.0f , 20.0f);
			// アイコンの大きさはレチナから調整する
			float org_h = m_AdIconDefSize;
			// With a rate of 0.5 the size is 48; with 2.0 it is 192 and is capped back to 96.
			m_AdIconSize *= SceneManager.GetScreenRealRateHeight();
			if(m_AdIconSize > org_h) {
				m_AdIconSize = org_h;
			}
			m_AdIconDraw = false;
		}
	}
	
	/// <summary>
	/// OnGUI sets this to the icon list length during a repaint, and InputAdIcon loops over it, so
	/// no click is tested before the first repaint.
	/// </summary>
	private int  m_AdIconNum= 0;			// Adアイコンの個数
	private bool m_AdIconDraw = false;		// Adアイコンの描画フラグ

	// Update is called once per frame
	void Update () {
		
		// アイコン広告
		InputAdIcon();

	}

	// OnEnabled is called once per Instance
	void OnEnable() {
		// Adds the handlers to the static AdMob callbacks; OnDisable removes them, so handlers do
		// not pile up across enable cycles.
		AndroidAdMob.mInterstitialFailedToReceiveAd
			= (AndroidAdMob.cbVoid)System.Delegate.Combine(AndroidAdMob.mInterstitialFailedToReceiveAd
															  , (AndroidAdMob.cbVoid)adFailedReceive);
		AndroidAdMob.mInterstitialDismissScreen
			= (AndroidAdMob.cbVoid)System.Delegate.Combine(AndroidAdMob.mInterstitialDismissScreen
															  , (AndroidAdMob.cbVoid)adDismiss);
	}

	// OnDisable is called once per Instance
	void OnDisable() {
		AndroidAdMob.mInterstitialFailedToReceiveAd
			= (AndroidAdMob.cbVoid)System.Delegate.Remove(AndroidAdMob.mInterstitialFailedToReceiveAd
															 , (AndroidAdMob.cbVoid)adFailedReceive);
		AndroidAdMob.mInterstitialDismissScreen
			= (AndroidAdMob.cbVoid)System.Delegate.Remove(AndroidAdMob.mInterstitialDismissScreen
															 , (AndroidAdMob.cbVoid)adDismiss);
	}

	void OnApplicationPause (bool pause) {
		if (pause) {
			// サスペンドされたときの処理

		} else {
			// サスペンドから復帰
			if(m_AdMobInterShow == true) {
				// Resuming after a show ends the interstitial the same way adDismiss does.
				m_AdMobInterShow = false;
				m_AdMobInterEnd = true;
			}
		}
	}
	
	void OnGUI() {
		if(SceneManager.IsLanguageJapan() == true) {
			return;
		}

		if(m_AdIconDraw == false) {
			return;		// 非表示中
		}
		// OnGUI runs for several event types per frame; drawing only on Repaint draws each icon
		// once per frame.
		if (Event.current.type != EventType.Repaint) {
			return;		// 実行フラグが立っていない
		}
		if(m_MelletiaIconAd == null) {
			return;
		}
		// アイコン開始
		Texture2D[] list = MelletiaIcon.GetIconList();
		// アイコンのサイズを変更する
		m_AdIconSize = m_AdIconDefSize;
		m_AdIconSize *= SceneManager.GetScreenRealRateHeight();
		// Stays 0 when the list or the table is null, so InputAdIcon tests nothing.
		m_AdIconNum = 0;
		if(list != null) {
			if(AdIconPosTbl != null) {
				// Counts every icon, including those past the table; both loops skip indexes that
				// have no position.
				m_AdIconNum = list.Length;
				for(int ii = 0; ii < list.Length; ii++) {
					if(ii >= AdIconPosTbl.Length) {
						// 位置を設定していない場合は、描画しない
						continue;
					}
					Rect rect = new Rect(AdIconPosTbl[ii].x , AdIconPosTbl[ii].y , m_AdIconSize , m_AdIconSize);
					Graphics.DrawTexture(rect,list[ii]);
				}
			}
		}
		// アイコン終了
	}

	// 広告から戻るとき用
	void adDismiss() {
		m_AdMobInterShow = false;
		m_AdMobInterEnd  = true;
	}
	
	void adFailedReceive() {
		m_AdMobInterShow = false;
		// A failed load is treated like a dismissal, so code waiting on IsInterstitialClosed can
		// continue.
		m_AdMobInterEnd  = true;
	}
	
	// アイコン広告の入力処理
	private void InputAdIcon() {
		if(SceneManager.IsLanguageJapan() == true) {
			return;
		}
		if(m_AdIconDraw == false) {
			return;		// 非表示中
		}
		if(AdIconPosTbl == null) {
			return;
		}
		bool click = false;
		// For example, with 3 icons and a one-entry table, only index 0 is tested.
		for(int ii = 0; ii < m_AdIconNum; ii++) {
			if(ii >= AdIconPosTbl.Length) {
				// 位置を設定していない場合は、描画しない
				continue;
			}
			Rect rect = new Rect(AdIconPosTbl[ii].x , AdIconPosTbl[ii].y , m_AdIconSize , m_AdIconSize);
			if (Input.GetMouseButtonDown(0)){
				Vector3 touchPos = Input.mousePosition;
				// Input.mousePosition has a bottom-left origin. Flipping y matches the top-left
				// GUI rect: on an 800-pixel-high screen, mouse y 770 becomes 30, which lies inside
				// a rect starting at y 20.
				touchPos.y = Screen.height - touchPos.y;
				if (rect.Contains(touchPos)){
					// Reports only the first hit per frame.
					if(click == false) {
						MelletiaIcon.ClickIcon(ii);
						click = true;
					}
				}
			}
		}
	}
}
