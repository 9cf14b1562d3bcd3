/*
 * A singleton MonoBehaviour keeps every on-screen panel built from a prefab as a UIObj. Each panel
 * is keyed by its entry in m_BackGroundName plus "*" and a caller-chosen index, so one layout can
 * exist several times at once. Callers create panels with MakeUI, then drive them through static
 * setters for position, scale, colour, digit and texture, and choose a per-panel behaviour with
 * SetProcessState. Each Update first runs every panel's behaviour in ExecProcessState, which reads
 * the current tap and calls into SceneManager and SoundManager. It then eases position and scale
 * toward their targets and rebuilds every texture rectangle for the current screen. Deletions are
 * only queued by DeleteUIObj and carried out at the end of Update, after the panel list has been
 * walked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Static members reach the one live component through Instance, so the manager must exist in the
/// scene before any of them is called. The lists are created in Start, so until then MakeUI returns
/// false, finders return null and counts read as zero.
/// </summary>
public class UIManager : SingletonMonoBehaviour<UIManager>
{
	//クラス名
	private const string c_ClassName = "UIManager";
	
	// カモンゲージのUIの名前
	private const string c_StartName = "start";
	
	// ボタンのUIの名前
	private const string c_ButtonName = "btn";
	private const string c_Button0Name = "btn0";
	private const string c_Button1Name = "btn1";
	
	//スポイトゲージのUIの名前
	private const string c_SpuitName = "spoit";
	private const string c_SpuitGaugeName = "gaugePlate";
	private const string c_TankGaugeName = "gaugePlate";

	// カモンゲージ
	private const string c_LeafGaugeName = "gaugePlate";
	private const string c_LeafGaugeOnName = "on";
	
	// New
	private const string c_BookNew = "new";

	// 背景画像
	private const string c_BgName = "bg";
	
	// 数字の名前
	private const string c_NumName = "num";

	// アイテムの名前
	private const string c_ItemName = "item";
	
	// 時間の名前
	private const string c_HourName = "hr";
	
	// 図鑑名前
	private const string c_BookNameName = "name";
	
	// 図鑑用紙名
	private const string c_BookPaperName = "paper";

	// 名前ボード
	private const string c_BookNamePlateName = "namePlate";

	private const string c_NoButtonName = "btn_no";
	private const string c_YesButtonName = "btn_yes";
	private const string c_OKButtonName = "btn_ok";

	private const string c_ButtonDown = "windowTX/btnDOWN";
	private const string c_ButtonUp = "windowTX/btnUP";

	/// <summary>
	///  スポイトゲージの最大値
	/// </summary>
	public const float c_SpuitGaugeMax = 324.0f;
	
	/// <summary>
	///  スロット残量ゲージの最大値
	/// </summary>
	public const float c_TankGaugeMax = 64.0f;
	
	/// <summary>
	///  葉っぱゲージののMax値
	/// </summary>
	public const float c_LeafGaugeMax = 44.0f;

	/// <summary>
	/// ズームゲージのMAX値
	/// </summary>
	public const float c_ZoomGaugeMax = 340.0f;

	/// <summary>
	/// サウンドゲージのMAX値
	/// </summary>
	public const float c_SoundGaugeMax = 295.0f;
	
	public static readonly int c_GALVIRO_ZUKAN_NEW = 1000;
	public static readonly int c_BONSAI_NEW = 1001;
	public static readonly int c_SHOP_NEW = 1002;
	public static readonly int c_OTHER_NEW = 1003;
	
	// UI背景のファイル名
	public static string[] m_BackGroundName = new string[]
	{
		"ui00ly0000_title",
		"ui01ly0000_btnShop",
		"ui01ly0001_btnFarm",
		"ui01ly0002_btnBook",
		"ui01ly0003_btnTutorial",
		"ui05ly0004_sold",
		"ui03ly0000_kpplate",
		"ui04ly0000_lvplate",
		"ui04ly0001_footer",
		"ui04ly0002_shopbg",
		"ui04ly0003_shopBonsai",
		"ui04ly0004_shopShomohin",
		"None",
		"None",
		"ui05ly0000_lock",
		"ui05ly0001_shopitem",
		"ui06ly0007_soundvol",
		"ui06ly0001_per",
		"None",
		"ui00ly0001_btnMore",
		"ui00ly0002_btnReview",
		"ui00ly0004_window",
		"ui06ly0008_dl",
		"ui00ly0003_btnLarge",
		"ui00ly0005_box",
		"ui02ly0002_btnZoom",
		"ui06ly0009_dlWP",
		"ui06ly0010_compwin",
		"ui06ly0003_zukaninfo",
		"ui06ly0004_charabg",
		"None",
		"ui08ly0000_midashi",
		"ui06ly0006_mic",
		"ui06ly0005_new",
		"ui05ly0002_price",
		"ui09ly0000_kodamanum",
		"ui00ly0006_black",
		"ui10ly0000_window",
		"ui10ly0001_HandRoll",
		"ui10ly0002_HandGet",
		"ui11ly0000_catch",
		"ui11ly0001_window",
		"ui12ly0000_bonlvup",
		"ui12ly0002_getonpu",
		"ui11ly0000_catch"
	};
	
	// オプジェクト管理リスト
	private List<UIObj> m_UIObj;
	private List<GUIObj> m_GUIObj;
	/// <summary>
	/// Pending removals as id and index pairs. DeleteUIObj adds to this list, MakeUI cancels a
	/// request for the same pair, and the end of each Update drains it, so panels are never
	/// destroyed while m_UIObj is being iterated.
	/// </summary>
	private List<DeleteUI> m_DeleteUI;

	// タッチ有効フラグ
	private bool m_TouchEnable;

	public enum eGUIID
	{
		Max,
	}

	public enum eGuiProcessState
	{
		Max
	}

	// UIの構成
	public enum eUIID
	{
		/// <summary>
		/// Each value is the position of its name in m_BackGroundName and the number handed to
		/// SceneManager.GetUIObj, so members and array entries must stay in the same order; both
		/// hold 45 entries before Max.
		/// </summary>
		UI00LY0000_TITLE = 0,
		UI01LY0000_BTNSHOP,
		UI01LY0001_BTNFARM,
		UI01LY0002_BTNBOOK,
		UI01LY0003_BTNTUTORIAL,
		UI05LY0004_SOLD,
		UI03LY0000_KPPLATE,
		UI04LY0000_LVPLATE,
		UI04LY0001_FOOTER,
		UI04LY0002_SHOPBG,
		UI04LY0003_SHOPBONSAI,
		UI04LY0004_SHOPSHOMOHIN,
		UI_None1,
		UI_None2,
		UI05LY0000_LOCK,
		UI05LY0001_SHOPITEM,
		UI06LY0007_SOUNDVOL,
		UI06LY0001_PER,
		UI_None3,
		UI00LY0001_BTNMORE,
		UI00LY0002_BTNREVIEW,
		UI00LY0004_WINDOW,
		UI06LY0008_DL,
		UI00LY0003_BTNLARGE,
		UI00LY0005_BOX,
		UI02LY0002_BTNZOOM,
		UI06LY0009_DLWP,
		UI06LY0010_COMPWIN,
		UI06LY0003_ZUKANINFO,
		UI06LY0004_CHARABG,
		UI_None4,
		UI08LY0000_MIDASHI,
		UI06LY0006_MIC,
		UI06LY0005_NEW,
		UI05LY0002_PRICE,
		UI09LY0000_KODAMANUM,
		UI00LY0006_BLACK,
		UI10LY0000_WINDOW,
		UI10LY0001_HANDROLL,
		UI10LY0002_HANDGET,
		UI11LY0000_CATCH,
		UI11LY0001_WINDOW,
		UI12LY0000_BONLVUP,
		UI12LY0002_GETONPU,
		UI11LY0000_KLVUP,

		/// <summary>
		/// Max is the number of layouts; the UIObj and DeleteUI constructors treat an id at or past
		/// it as invalid, and GetUIIDMax reports it.
		/// </summary>
		Max,		// UIの最大数
	}

	// UIの状態
	public enum eProcessState
	{
		/// <summary>
		/// Non has no case in ExecProcessState, so a panel in this state is still laid out and
		/// eased but ignores taps; it is the constructor's default and what PushProcessState
		/// switches to.
		/// </summary>
		Non = 0,	// 動作しない
	    Title,		// タイトル
		ButtonShop,			// 小物ボタン
		ButtonFarm,			// 栽培ボタン
		ButtonBook,			// 図鑑ボタン
		ButtonTutorial,		// チュートリアルボタン
		KpPlate,			// カモン数
		Lvplate,			// レベル
		Per,				// 図鑑コンプリート率
		ButtonMore,			// つづけるボタン
		ButtonReview,		// レビューボタン
		DescriptionShop,	// 小物解説ボタン
		DescriptionCultivate,	// 栽培解説ボタン
		DescriptionBook,	// 図鑑解説ボタン
		DescriptionSound,	// サウンド解説ボタン
		DescriptionAboutMic,	// 声を感知解説ボタン
		DescriptionEnjoyment,	// 遊び方解説ボタン
		DescriptionBack,	// 前の画面にもどるボタン
		ShopBonsai,			// 盆栽を購入する
		ShopConsumble,		// 消耗品を購入する
		ShopNotice,			// ショップの注意描画
		ShopConfirm,		// 購入最終確認
		ShopBonsaiHint,		// 盆栽のヒントを買う
		ShopConsumbleHint,	// 消耗品のヒントを買う
		ShopRestoreItem,	// アイテムを復元する
		ChangeTimeZone,		// 時間帯確認を変更
		CameraZoomControl,	// カメラズームコントロール
		EchoBook,		// 小玉図鑑
		Review,				// 評価確認
		AppearanceInformation,	// カモン前のアドバタイジング
		SoundSetting,			// 音量設定
		Complete,	// コンプリート
		Complete2,	// コンプリート
		SelectWallPaper,	// 壁紙選ぶ
		DownloadWallPaper,	// 保存確認
		EndDownloadWallPaper,	// 保存完了
		UnlockShop,	// ショップ解放
		TutorialOK,	// チュートリアルOK
		GetOnpuNum,	// 音符獲得数

		/// <summary>
		/// SetProcessState rejects this value and anything beyond it before touching the panel.
		/// </summary>
		Max,		// 状態の最大数
	}

	/// <summary>
	/// Touch starts enabled. TouchDisable and TouchEnable flip this flag, and while it is false
	/// Update wipes the tap data at the start of every frame before any panel reads it.
	/// </summary>
	void Awake ()
	{
		// タッチを有効にしておく
		m_TouchEnable = true;
	}

	// Use this for initialization
	void Start () 
	{
		// The lists are built here rather than in Awake, so MakeUI calls made before this
		// component's Start return false and every finder returns null until then.
		m_UIObj = null;
		m_UIObj = new List<UIObj>();
		m_GUIObj = null;
		m_GUIObj = new List<GUIObj>();
		m_DeleteUI = null;
		m_DeleteUI = new List<DeleteUI>();
	}

	void LateUpdate()
	{
	}

	void FixedUpdate()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 終了していれば処理しない
		if ( SceneManager.IsEnd() == true ) 
		{
			// While SceneManager reports the end, no panel runs, nothing is eased or laid out, and
			// queued deletions wait until Update runs again.
			return;
		}

		// タッチ無効時はタップ情報を消去
		if ( m_TouchEnable == false ) 
		{
			// This happens before the behaviour loop, so every panel sees an empty tap for the
			// whole frame.
			TapManager.ClearTouch();
		}

		// 制御状態の実行
		if ( m_UIObj != null && m_UIObj.Count > 0 )
		{
			// Behaviours run before the layout pass, so a scale or position a behaviour writes
			// this frame, such as the shop pop or the note panel's rise, is picked up by the
			// easing and layout code below in the same frame.
			for ( int i = 0;i < m_UIObj.Count;i++ )
			{
				// ゲームの状態毎の処理
				ExecProcessState( m_UIObj[ i ] );
			}
		}

		// UIオブジェクトのスクリーンサイズの再設定
		if ( m_UIObj != null && m_UIObj.Count > 0 )
		{
			// Each axis of position and scale is moved toward its target by the step in
			// m_ChangePosition or m_ChangeScale. For example, SetChangeScale with scale 0.5,
			// target 1.0 and 10 frames stores a step of (0.5 − 1.0) / 10 = −0.05. Whenever
			// ConvergenceValue returns true, the panel is flagged so its transform is rewritten
			// further down.
			for ( int i = 0;i < m_UIObj.Count;i++ )
			{
				// 座標の移動
				if ( MathManager.ConvergenceValue( ref m_UIObj[ i ].m_Position.x, m_UIObj[ i ].m_TargetPosition.x, m_UIObj[ i ].m_ChangePosition.x ) == true )
				{
					// シフトしたので
					m_UIObj[ i ].m_IsRenew = true;
				}
				if ( MathManager.ConvergenceValue( ref m_UIObj[ i ].m_Position.y, m_UIObj[ i ].m_TargetPosition.y, m_UIObj[ i ].m_ChangePosition.y ) == true )
				{
					// シフトしたので
					m_UIObj[ i ].m_IsRenew = true;
				}
				// 拡大率の変更
				if ( MathManager.ConvergenceValue( ref m_UIObj[ i ].m_Scale.x, m_UIObj[ i ].m_TargetScale.x, m_UIObj[ i ].m_ChangeScale.x ) == true )
				{
					// シフトしたので
					m_UIObj[ i ].m_IsRenew = true;
				}
				if ( MathManager.ConvergenceValue( ref m_UIObj[ i ].m_Scale.y, m_UIObj[ i ].m_TargetScale.y, m_UIObj[ i ].m_ChangeScale.y ) == true )
				{
					// シフトしたので
					m_UIObj[ i ].m_IsRenew = true;
				}

				// テクスチャの描画矩形を一括変更する
				GUITexture[] tex = m_UIObj[ i ].m_Obj.GetComponentsInChildren<GUITexture>();
				// The rectangle pass runs only while the prefab has exactly as many GUITexture
				// children as were captured in the constructor, because m_TexRect and
				// m_TexPosition are indexed in GetComponentsInChildren order. The Length > 0 test
				// comes first, so a panel without textures, whose arrays are null, is skipped
				// before they are read.
				if ( tex.Length > 0 && tex.Length == m_UIObj[ i ].m_TexRect.Length )
				{
					float aX;
					float aY;
					float aWidth;
					float aHeight;
					for ( int j = 0;j < tex.Length;j++ )
					{
						// Insets are rebuilt every frame from the rectangles captured at creation,
						// not from the current inset, so repeated scaling never accumulates.
						// Stretch mode, the default, scales width by GetScreenRateWidth and height
						// by GetScreenRealRateHeight; with stretch off both axes use the 16:9
						// rates instead.
						if ( m_UIObj[ i ].m_EnableStretchTex == false )
						{
							aX = m_UIObj[ i ].m_TexRect[ j ].x * SceneManager.GetScreen16x9RateWidth() * m_UIObj[ i ].m_Scale.x;
							aY = m_UIObj[ i ].m_TexRect[ j ].y * SceneManager.GetScreen16x9RateHeight() * m_UIObj[ i ].m_Scale.y;
							aWidth = m_UIObj[ i ].m_TexRect[ j ].width * SceneManager.GetScreen16x9RateWidth() * m_UIObj[ i ].m_Scale.x;
							aHeight = m_UIObj[ i ].m_TexRect[ j ].height * SceneManager.GetScreen16x9RateHeight() * m_UIObj[ i ].m_Scale.y;
						}
						else
						{
							aX = m_UIObj[ i ].m_TexRect[ j ].x * SceneManager.GetScreenRateWidth() * m_UIObj[ i ].m_Scale.x;
							aY = m_UIObj[ i ].m_TexRect[ j ].y * SceneManager.GetScreenRealRateHeight() * m_UIObj[ i ].m_Scale.y;
							aWidth = m_UIObj[ i ].m_TexRect[ j ].width * SceneManager.GetScreenRateWidth() * m_UIObj[ i ].m_Scale.x;
							aHeight = m_UIObj[ i ].m_TexRect[ j ].height * SceneManager.GetScreenRealRateHeight() * m_UIObj[ i ].m_Scale.y;
						}
						tex[ j ].pixelInset = new Rect( aX, aY, aWidth, aHeight );
						// Child positions live in 0 to 1 viewport space and are offset about the
						// centre 0.5, so scaling grows the layout from its middle. In stretch mode
						// a child captured at x 0.7 with scale 0.5 lands at 0.5 + 0.2 × 0.5 = 0.6.
						// Without stretch the offset is also divided by the real screen rate and
						// multiplied by the 16:9 rate.
						if ( m_UIObj[ i ].m_EnableStretchTex == false )
						{
							aX = ( m_UIObj[ i ].m_TexPosition[ j ].x - 0.5f ) / SceneManager.GetScreenRealRateWidth() * m_UIObj[ i ].m_Scale.x * SceneManager.GetScreen16x9RateWidth();
							aY = ( m_UIObj[ i ].m_TexPosition[ j ].y - 0.5f ) / SceneManager.GetScreenRealRateHeight() * m_UIObj[ i ].m_Scale.y * SceneManager.GetScreen16x9RateHeight();

						}
						else
						{
							aX = ( m_UIObj[ i ].m_TexPosition[ j ].x - 0.5f ) * m_UIObj[ i ].m_Scale.x;
							aY = ( m_UIObj[ i ].m_TexPosition[ j ].y - 0.5f ) * m_UIObj[ i ].m_Scale.y;
						}
						// Each child's depth is its captured z plus the panel's m_Position.z,
						// which is how SetPositionZ layers one panel over another.
						tex[ j ].gameObject.transform.localPosition = new Vector3( 0.5f + aX, 0.5f + aY, m_UIObj[ i ].m_TexPosition[ j ].z + m_UIObj[ i ].m_Position.z );
					}
				}

				// 座標及び拡大率も考慮してリセット
				if ( m_UIObj[ i ].m_IsRenew == true )
				{
					// 座標の変更
					float aBanner = 0.0f;
					// When SceneManager reports the banner at the bottom, every panel is lifted by
					// 0.1 of the viewport height.
					if ( SceneManager.IsDownBanner() == true ) aBanner = 0.1f;
					// Without position stretch, x is divided by the screen width rate and
					// multiplied by the 16:9 rate. The parent's z stays 0 because depth was
					// already put on each child above.
					if ( m_UIObj[ i ].m_EnableStretchPos == false )
					{
						m_UIObj[ i ].m_Obj.transform.position = new Vector3( m_UIObj[ i ].m_Position.x / SceneManager.GetScreenRateWidth() * SceneManager.GetScreen16x9RateWidth(), m_UIObj[ i ].m_Position.y + aBanner, 0.0f );
					}
					else
					{
						m_UIObj[ i ].m_Obj.transform.position = new Vector3( m_UIObj[ i ].m_Position.x, m_UIObj[ i ].m_Position.y + aBanner, 0.0f );
					}
					// The transform is rewritten only when something moved or a setter asked for
					// it, and the flag is cleared once that is done.
					m_UIObj[ i ].m_IsRenew = false;
				}
			}
		}

		// Deletions run last, after every panel was processed, because behaviours such as
		// GetOnpuNum queue their own removal while the loop above is still walking m_UIObj.
		if ( m_DeleteUI != null && m_DeleteUI.Count > 0 )
		{
			// RemoveAt with i-- steps the index back so the next request slides into the same slot
			// and none is skipped; the queue is empty when the loop ends.
			for ( int i = 0;i < m_DeleteUI.Count;i++ )
			{
				// 削除UIを破棄
				DelayDeleteUIObj( m_DeleteUI[ i ].m_UIID, m_DeleteUI[ i ].m_Index );
				// 削除リクエストから取り除く
				m_DeleteUI.RemoveAt( i-- );
			}
		}
	}

	/// <summary>
	///  UIの生成。
	/// </summary>
	public static bool MakeUI( eUIID id, int index = 0, bool enable_disp = true )
	{
		// A pending deletion for the same id and index is cancelled first, so MakeUI on a panel
		// queued for removal keeps the existing one alive and returns false rather than making a
		// copy. A new panel returns true and starts in state Non at the origin with scale 1. An
		// existing panel, or a call before Start, returns false.
		if ( Instance.m_UIObj != null )
		{
			RemoveDeleteUI( id, index );
			if ( ExistUIObj( id, index ) == false )
			{
				// 該当のものが存在していなければ、作成する
				Instance.m_UIObj.Add( new UIObj( id, index, enable_disp ) );
				return true;
			}
		}
		return false;
	}

	/// <summary>
	///  UIの座標セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">X座標</param>
	/// <param name="y">Y座標</param>
	/// <param name="z">Z座標</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetPosition( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		// Only m_Position changes; m_TargetPosition and the step keep their values and are still
		// used by Update's easing on later frames.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			obj.m_Position = new Vector3( x, y, z );
			// 描画にも反映して貰えるようにする
			obj.m_IsRenew = true;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの座標のZ値セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="z">Z座標</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetPositionZ( eUIID id, float z = 0.0f, int index = 0 )
	{
		// Only z changes. It is added to every child's depth in Update, while x and y keep their
		// current values.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			obj.m_Position = new Vector3( obj.m_Position.x, obj.m_Position.y, z );
			// 描画にも反映して貰えるようにする
			obj.m_IsRenew = true;
			// OK
			return true;
		}
		return false;
	}
	
	
	
	/// <summary>
	///  UIの移動先座標セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">移動先 X座標</param>
	/// <param name="y">移動先 Y座標</param>
	/// <param name="z">移動先 Z座標</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetTargetPosition( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		// Storing the target alone starts no motion; a step is still needed, and the frame form of
		// SetChangePosition must be called after this so it measures from the new target.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			obj.m_TargetPosition = new Vector3( x, y, z );
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの座標変更値セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">変更 X座標</param>
	/// <param name="y">変更 Y座標</param>
	/// <param name="z">変更 Z座標</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetChangePosition( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		// The step is stored as given. The frame overload below shows the sign the rest of the
		// code uses: current minus target.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			obj.m_ChangePosition = new Vector3( x, y, z );
			// OK
			return true;
		}
		return false;
	}
	
	/// <summary>
	///  UIの座標変更値を移動先座標とフレーム値から自動計算。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="frame">何フレームで到達するか</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetChangePosition( eUIID id, float frame, int index = 0 )
	{
		// With frame 0 the panel snaps: position takes the target and the step becomes zero.
		// Otherwise each step is (current − target) / frame and z is zeroed. For example, x 1.0
		// moving to 0.4 over 6 frames gives 0.1 per frame. The current position is read now, so
		// SetPosition and SetTargetPosition must be called first.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			if ( frame == 0.0f )
			{
				obj.m_Position = obj.m_TargetPosition;
				obj.m_ChangePosition = Vector3.zero;
			}
			else
			{
				obj.m_ChangePosition = new Vector3( (obj.m_Position.x - obj.m_TargetPosition.x) / frame, (obj.m_Position.y - obj.m_TargetPosition.y) / frame, 0.0f );
			}
			// OK
			return true;
		}
		return false;
	}


	/// <summary>
	///  UIの拡大率セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">X拡大率</param>
	/// <param name="y">Y拡大率</param>
	/// <param name="z">Z拡大率</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetScale( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		// Only the current scale changes. It multiplies the captured rectangles and child offsets
		// in Update's layout pass, so a scale of 2 doubles both inset size and distance from the
		// centre.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 拡大率の変更
			obj.m_Scale = new Vector3( x, y, z );
			// 描画にも反映して貰えるようにする
			obj.m_IsRenew = true;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの拡大率の目標セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">X拡大率</param>
	/// <param name="y">Y拡大率</param>
	/// <param name="z">Z拡大率</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetTargetScale( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		// As with SetTargetPosition, storing the target alone starts nothing; a step from
		// SetChangeScale is needed.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 拡大率の変更
			obj.m_TargetScale = new Vector3( x, y, z );
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの拡大率の変更比率セット。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="x">X変更比率</param>
	/// <param name="y">Y変更比率</param>
	/// <param name="z">Z変更比率</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetChangeScale( eUIID id, float x, float y, float z = 0.0f, int index = 0 )
	{
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 拡大率の変更
			obj.m_ChangeScale = new Vector3( x, y, z );
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの拡大率の変更比率を目標拡大率とフレーム値から自動計算。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="frame">何フレームで到達するか</param>
	/// <param name="index">ユニークの為の添え字</param>
	public static bool SetChangeScale( eUIID id, float frame, int index = 0 )
	{
		// Same rule as the frame form of SetChangePosition: 0 frames snaps scale to the target,
		// otherwise the step is (current − target) / frame. The shop item panels set 0.5 toward
		// 1.0 over 10 frames, giving −0.05 per frame.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 座標の変更
			if ( frame == 0.0f )
			{
				obj.m_Scale = obj.m_TargetScale;
				obj.m_ChangeScale = Vector3.zero;
			}
			else
			{
				obj.m_ChangeScale = new Vector3( (obj.m_Scale.x - obj.m_TargetScale.x) / frame, (obj.m_Scale.y - obj.m_TargetScale.y) / frame, 0.0f );
			}
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの表示ディスプレイ切り替え。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	public static bool SetDisp( eUIID id, int index, string name, bool flag )
	{
		// Only the first GUITexture whose name matches is switched, even if the layout holds
		// several with that name. The result is true whenever the panel exists, whether or not a
		// child matched.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			for ( int i = 0;i < com.Length;i++ )
			{
				// 選択したい名前のものだけ、有効化/無効化を設定する
				if ( com[i].name == name )
				{
					com[ i ].enabled = flag;
					break;
				}
			}
			// 描画にも反映して貰えるようにする
			obj.m_IsRenew = true;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIのアルファ値の指定。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	public static bool SetAlpha( eUIID id, int index, string name, float a )
	{
		// Color is a struct, so it is copied, changed and written back. The panel is not flagged
		// for a transform rewrite because alpha has no effect on layout.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			for ( int i = 0;i < com.Length;i++ )
			{
				// 選択したい名前のものだけ、アルファ値を設定する
				if ( com[i].name == name )
				{
					Color col = com[ i ].color;
					col.a = a;
					com[ i ].color = col;
					break;
				}
			}
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの表示ディスプレイを取得。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	public static bool GetDisp( eUIID id, int index, string name )
	{
		// Returns the enabled flag of the first child with that name. A missing panel and a
		// missing child both read as false, the same as a hidden child.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			for ( int i = 0;i < com.Length;i++ )
			{
				// 選択したい名前のものだけ、有効化/無効化を取得する
				if ( com[i].name == name )
				{
					return com[ i ].enabled;
				}
			}
		}
		return false;
	}

	/// <summary>
	///  UIのカラー指定。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="name">データ名</param>
	public static bool SetColor( eUIID id, int index, Color color, string name = "" )
	{
		// With the default empty name every GUITexture in the panel takes the colour; with a name,
		// only the first match does.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			for ( int i = 0;i < com.Length;i++ )
			{
				// 全部の色を変える
				if ( name == string.Empty )
				{
					com[ i ].color = color;
				}
				// 選択したい名前のものだけ、色を設定する
				else if ( com[i].name == name )
				{
					com[ i ].color = color;
					break;
				}
			}
			// 描画にも反映して貰えるようにする
			obj.m_IsRenew = true;
			// OK
			return true;
		}
		return false;
	}
	
	/// <summary>
	///  UIのストレッチ描画の指定。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="name">データ名</param>
	public static bool SetStretchTex( eUIID id, int index, bool flag )
	{
		// The flag picks which screen rates Update uses for insets and child offsets; it is true
		// from the constructor on.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// ストレッチ描画の切り替え
			obj.m_EnableStretchTex = flag;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIのストレッチ描画の指定。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="name">データ名</param>
	public static bool SetStretchPos( eUIID id, int index, bool flag )
	{
		// This controls how x is mapped when the transform is rewritten. That only happens when
		// m_IsRenew is set, so the change shows after the next move or setter that flags the
		// panel.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// ストレッチ描画の切り替え
			obj.m_EnableStretchPos = flag;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIのプロセスステートを設定する
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="name">データ名</param>
	public static bool SetProcessState( eUIID id, eProcessState p_state, int index = 0 )
	{
		// 異常な値が設定されると処理しない
		if ( p_state >= eProcessState.Max )
		{
			return false;
		}

		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// プロセスステートの切り替え
			obj.m_ProcessState = p_state;
			// The new state is stored for every valid value, but only Title has setup here. It
			// primes RegBool true (visible), RegInt 30 and RegFloat 0, which ExecProcessState
			// reads as a blink every 30 / 60 = 0.5 seconds.
			switch ( p_state )
			{
			case eProcessState.Title:
				{
					// タイトルロゴ
					obj.m_RegBool = true;
					obj.m_RegInt = 30.0f;
					obj.m_RegFloat = 0.0f;
					obj.m_ProcessState = p_state;
				}
				break;
			}
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  プロセスステートを一時退避/切り替え
	/// </summary>
	/// <param name="id">プロセスステート設定ID</param>
	/// <param name="index">プロセスステート設定ユーザーID</param>
	public static bool PushProcessState( eUIID id, int index = 0 )
	{
		// Only one state is saved, so a second push before a pop saves Non and loses the earlier
		// state. PopProcessState restores from this same slot.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 今の値を保存しておく
			obj.m_BackProcessState = obj.m_ProcessState;
			// 処理を何もしないように切り替え
			obj.m_ProcessState = eProcessState.Non;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  プロセスステートを戻す
	/// </summary>
	/// <param name="id">プロセスステート設定ID</param>
	/// <param name="index">プロセスステート設定ユーザーID</param>
	public static bool PopProcessState( eUIID id, int index = 0 )
	{
		// A pop without an earlier push restores Non, the constructor's value.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 値を戻しておく
			obj.m_ProcessState = obj.m_BackProcessState;
			// OK
			return true;
		}
		return false;
	}

	/// <summary>
	///  UIの存在チェック。
	/// </summary>
	public static bool ExistUIObj( eUIID id, int index = 0 )
	{
		// Panels are matched by the key built at creation, the m_BackGroundName entry for the id
		// plus "*" plus index, for example "ui05ly0001_shopitem*3". When the list is not empty, an
		// id outside the array throws before any comparison.
		if ( Instance.m_UIObj != null && Instance.m_UIObj.Count > 0 )
		{
			for ( int i = 0;i < Instance.m_UIObj.Count;i++ )
			{
				if ( Instance.m_UIObj[ i ].m_Name == UIManager.m_BackGroundName[ (int)id ] + "*" + index )
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	///  UIの検索。
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	private static UIObj FindUIObj( eUIID id, int index )
	{
		// A linear scan that returns the first panel with the key, or null. Every public setter
		// goes through this, so a false or zero result means the panel was never made, was already
		// deleted, or Start has not run.
		if ( Instance.m_UIObj != null && Instance.m_UIObj.Count > 0 )
		{
			for ( int i = 0;i < Instance.m_UIObj.Count;i++ )
			{
				if ( Instance.m_UIObj[ i ].m_Name == UIManager.m_BackGroundName[ (int)id ] + "*" + index )
				{
					return Instance.m_UIObj[ i ];
				}
			}
		}
		return null;
	}

	/// <summary>
	///  UI破棄できる状態がある時に取り除く。
	/// </summary>
	/// <param name="id">破棄番号</param>
	/// <param name="index">UI識別番号</param>
	private static void RemoveDeleteUI( eUIID id, int index )
	{
		// Removes only the first pending request for the pair. MakeUI relies on this to cancel a
		// removal queued earlier in the same frame, before Update gets to it.
		if ( Instance.m_DeleteUI != null && Instance.m_DeleteUI.Count > 0 )
		{
			for ( int i = 0;i < Instance.m_DeleteUI.Count;i++ )
			{
				if ( Instance.m_DeleteUI[ i ].m_UIID == id && Instance.m_DeleteUI[ i ].m_Index == index )
				{
					Instance.m_DeleteUI.RemoveAt( i );
					break;
				}
			}
		}
	}

	/// <summary>
	///  UIの最大数取得
	/// </summary>
	public static int GetUIIDMax()
	{
		return (int)eUIID.Max;
	}

	/// <summary>
	///  UIの数取得
	/// </summary>
	public static int GetUINum()
	{
		// The count includes panels queued for deletion, since removal waits for the end of
		// Update.
		if ( Instance.m_UIObj == null ) return 0;
		return Instance.m_UIObj.Count;
	}

	/// <summary>
	///  UIの座標取得
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	/// <returns>座標</returns>
	public static Vector3 GetPosition( eUIID id, int index = 0 )
	{
		UIManager.UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// Returns the current eased position, not the target. Vector3.zero also stands for a
			// missing panel, so it cannot be told apart from a panel at the origin.
			return obj.m_Position;
		}
		return Vector3.zero;
	}

	/// <summary>
	///  UIの拡大率取得
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	/// <returns>拡大率</returns>
	public static Vector3 GetScale( eUIID id, int index = 0 )
	{
		// A missing panel reads as zero scale, which a real panel only has if a caller set it.
		UIManager.UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			return obj.m_Scale;
		}
		return Vector3.zero;
	}

	/// <summary>
	///  UIの削除を依頼する
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	public static void DeleteUIObj( eUIID id, int index = 0 )
	{
		// Nothing is destroyed here. A request is queued only when the panel exists, and Update
		// destroys it after all behaviours ran. Until then FindUIObj still finds it, and MakeUI
		// with the same pair cancels the request.
		if ( Instance.m_UIObj != null && Instance.m_UIObj.Count > 0 )
		{
			for ( int i = 0;i < Instance.m_UIObj.Count;i++ )
			{
				if ( Instance.m_UIObj[ i ].m_Name == UIManager.m_BackGroundName[ (int)id ] + "*" + index )
				{
					// 削除リクエストに積む
					Instance.m_DeleteUI.Add( new DeleteUI( id, index ) );
					break;
				}
			}
		}
	}
	
	/// <summary>
	///  UIの破棄
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	private static void DelayDeleteUIObj( eUIID id, int index )
	{
		// Destroys the panel's GameObject and drops its entry. A second request for the same pair
		// finds nothing and does nothing.
		if ( Instance.m_UIObj != null && Instance.m_UIObj.Count > 0 )
		{
			for ( int i = 0;i < Instance.m_UIObj.Count;i++ )
			{
				if ( Instance.m_UIObj[ i ].m_Name == UIManager.m_BackGroundName[ (int)id ] + "*" + index )
				{
					// 今のゲームオブジェクトを破棄
					Destroy( Instance.m_UIObj[ i ].m_Obj );
					Instance.m_UIObj.RemoveAt( i );
					break;
				}
			}
		}
	}

	/// <summary>
	///  UIの全削除
	/// </summary>
	public static void DeleteUIObjAll()
	{
		// This acts at once, unlike DeleteUIObj, and does not touch m_DeleteUI; requests left
		// there find nothing to remove.
		if ( Instance.m_UIObj != null && Instance.m_UIObj.Count > 0 )
		{
			// The increment "i--, i++" leaves i at 0, so each pass destroys the front panel and
			// the removal shifts the next one into place until Count reaches 0.
			for ( int i = 0;i < Instance.m_UIObj.Count;i-- , i++ )
			{
				// 今のゲームオブジェクトを破棄
				Destroy( Instance.m_UIObj[ i ].m_Obj );
				Instance.m_UIObj.RemoveAt( i );
			}
		}
	}
	
	/// <summary>
	///  タッチ判定
	/// </summary>
	public static bool HitTest( eUIID id, string name, float x, float y, int index = 0 )
	{
		// Transform.Find takes a child path by name, so nested children need their full path. The
		// child's GUITexture is asked whether the screen point falls inside it. A missing panel or
		// child gives false.
		UIObj obj = FindUIObj( id, index );
		Transform aChild = ( obj != null ) ? obj.m_Obj.transform.Find( name ) : null;
		if ( aChild != null && aChild.GetComponent<GUITexture>().HitTest( new Vector3( x, y, 0.0f ) ) == true )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	///  ポッピングアニメーション終了監視
	/// </summary>
	public static bool IsAnimEnd( eUIID id, int index )
	{
		// Reads layer 0 of the first Animator under the panel. normalizedTime counts completed
		// loops in its integer part, so the check passes once the state has run five of its
		// lengths, and the time is logged on every call after that.
		bool flag = false;
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			AnimatorStateInfo a = obj.m_Obj.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0);
			if ( a.normalizedTime >= 5.0f )
			{
				Debug.Log( a.normalizedTime );
				flag = true;
			}			
		}
		return flag;
	}
	
	/// <summary>
	///  GUIの生成。
	/// </summary>
	/// <param name="id">先頭からの番号</param>
	/// <param name="message">出力メッセージ</param>
	/// <param name="x">X座標</param>
	/// <param name="y">Y座標</param>
	/// <param name="w">幅</param>
	/// <param name="h">高さ</param>
	/// <param name="p_state">初期ステート</param>
	/// <param name="enable_disp">最初から表示するか否か</param>
	public static bool MakeGUI( eGUIID id, string message, float x, float y, float w, float h, eGuiProcessState p_state, bool enable_disp = true )
	{
		return true;
	}

	/// <summary>
	///  GUIオブジェクトの存在チェック
	/// </summary>
	public static bool ExistGUIObj( eGUIID id )
	{
		return true;
	}

	/// <summary>
	///  GUIのメッセージを設定する
	/// </summary>
	/// <param name="id">先頭からの番号</param>
	/// <param name="message">出力メッセージ</param>
	public static bool SetGUIMessage( eGUIID id, string message )
	{
		return true;
	}

	/// <summary>
	///  ステート切り替え
	/// </summary>
	/// <param name="id">先頭からの番号</param>
	public static bool SetGuiProcessState( eGUIID id, eGuiProcessState p_state )
	{
		return true;
	}

	/// <summary>
	///  GUIの破棄
	/// </summary>
	/// <param name="id">GUIID</param>
	public static void DeleteGUIObj( eGUIID id )
	{
		return;
	}

	/// <summary>
	///  全GUIの破棄
	/// </summary>
    public static void DeleteGUIObjAll()
    {
        return;
    }

    /// <summary>
	///  ゲームの状態ごとの処理
	/// </summary>
	/// <param name="obj">処理するUIObj</param>
	private static bool ExecProcessState( UIObj obj )
	{
		// Every state that reacts to taps needs exactly one touch and tests a named child's
		// GUITexture against the first touch's screen position. After acting, a handler calls
		// TapManager.ClearTouch before panels later in the list fetch the touch again, so they do
		// not act on the same tap.
		if ( obj != null )
		{
			// タップ情報の取得
			TapManager.TOUCH aTouch = TapManager.GetTouch();

			switch ( obj.m_ProcessState )
			{
			// RegFloat gathers real seconds. When it reaches RegInt / 60 (30 / 60 = 0.5 s as
			// primed by SetProcessState), the visibility flag flips and the timer restarts, so the
			// logo is shown for half a second and hidden for half a second.
			case eProcessState.Title:
				{
					// タイトルロゴの点滅
					obj.m_RegFloat += Time.deltaTime;
					if ( obj.m_RegFloat >= obj.m_RegInt / 60.0f )
					{
						// レジスタを切り替え
						if ( obj.m_RegBool == true ) 
						{
							obj.m_RegBool = false;
						}
						else
						{
							obj.m_RegBool = true;
						}
						obj.m_RegFloat = 0.0f;
					}
				}
				// The child named "start" follows the flag every frame, including frames where it
				// did not flip.
				obj.m_Obj.transform.Find( c_StartName ).GetComponent<GUITexture>().enabled = obj.m_RegBool;
				break;
			// The four menu buttons react on TouchPhase.Began, when the finger lands, while most
			// other states wait for Ended.
			case eProcessState.ButtonShop:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 小物画面
					SceneManager.NextSceneShop();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_MENU_SELECT );
				}
				break;
			case eProcessState.ButtonFarm:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 栽培画面
					SceneManager.NextSceneCultivate();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_MENU_SELECT );
				}
				break;
			case eProcessState.ButtonBook:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 小玉図鑑画面
					SceneManager.NextSceneEcho();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_MENU_SELECT );
				}
				break;
			case eProcessState.ButtonTutorial:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 遊び方画面
					SceneManager.NextSceneDescription();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_MENU_SELECT );
				}
				break;
			// The point total is split into six decimal digits for children num0 to num5. Leading
			// zeros are hidden: isZero stays false until a non-zero digit is met. num5 keeps
			// whatever enabled state it had, so a total of 0 still shows one digit. For 3040 the
			// digits are 0,0,3,0,4,0, so num0 and num1 are hidden and "3040" is drawn.
			case eProcessState.KpPlate:
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					if ( rt != null )
					{
						int[] num = new int[ 6 ];
						num[ 0 ] = SceneManager.GetGalviroPoint() / 100000;
						num[ 1 ] = ( SceneManager.GetGalviroPoint() % 100000 ) / 10000;
						num[ 2 ] = ( SceneManager.GetGalviroPoint() % 10000 ) / 1000;
						num[ 3 ] = ( SceneManager.GetGalviroPoint() % 1000 ) / 100;
						num[ 4 ] = ( SceneManager.GetGalviroPoint() % 100 ) / 10;
						num[ 5 ] = SceneManager.GetGalviroPoint() % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = false;
						for ( int i = 0;i < 6;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == c_NumName + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/galviro_num" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 5 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
				}
				break;
			// Only two digits are used. Level 7 gives 0 and 7 and hides num0; level 12 shows both.
			// num1 is never hidden here.
			case eProcessState.Lvplate:
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					if ( rt != null )
					{
						int[] num = new int[ 6 ];
						num[ 0 ] = SceneManager.GetBonsaiLevel() % 100 / 10;
						num[ 1 ] = SceneManager.GetBonsaiLevel() % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = false;
						for ( int i = 0;i < 2;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == c_NumName + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/galviro_num" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 1 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
				}
				break;
			// Three digits of the completion rate, so 100 shows all three, while 5 hides num0 and
			// num1 and shows only "5".
			case eProcessState.Per:
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					if ( rt != null )
					{
						int book_rate = SceneManager.GetBookComplateRate();
						int[] num = new int[ 6 ];
						num[ 0 ] = ( book_rate % 1000 ) / 100;
						num[ 1 ] = ( book_rate % 100 ) / 10;
						num[ 2 ] = book_rate % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = false;
						for ( int i = 0;i < 3;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == c_NumName + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/galviro_num" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 2 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
				}
				break;
			// Starts the title transition and the cross-promotion call through OpenMorePage; no
			// sound is played on this path.
			case eProcessState.ButtonMore:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// つづけるへスリップするように切り替える
					OpenMorePage();
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// Sends the player to the store review page for the current platform without asking
			// first, unlike the Review state.
			case eProcessState.ButtonReview:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// レビューへスリップするように切り替える
					OpenReviewPage();
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// The description buttons fire on Ended, each calls its own SceneManager entry and
			// plays the button-on sound.
			case eProcessState.DescriptionShop:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 小物解説へスリップするように切り替える
					SceneManager.NextDescriptionOfShop();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			case eProcessState.DescriptionCultivate:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 栽培解説へスリップするように切り替える
					SceneManager.NextDescriptionOfCultivate();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			case eProcessState.DescriptionBook:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 図鑑解説へスリップするように切り替える
					SceneManager.NextDescriptionOfBook();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			case eProcessState.DescriptionSound:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// サウンド解説へスリップするように切り替える
					SceneManager.NextDescriptionOfSound();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			case eProcessState.DescriptionAboutMic:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 声解説へスリップするように切り替える
					SceneManager.NextDescriptionOfAboutMic();
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			case eProcessState.DescriptionEnjoyment:
				// The enjoyment description also receives whether album access is available, as
				// reported by NativePlugin.
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// あそび解説へスリップするように切り替える
					SceneManager.NextDescriptionOfEnjoyment( NativePlugin.IsAlbumAccess() );
					// タップ情報の消去
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_BUTTON_ON );
				}
				break;
			// The Escape key is only checked when there is no single ended touch that frame, and
			// on that path no sound is played.
			case eProcessState.DescriptionBack:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// 前の画面に戻る
						SceneManager.BackDescription();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_NO );
					}
				}
				// バックボタンでもOK
				else if( Input.GetKeyUp( KeyCode.Escape ) == true )
				{
					// 前の画面に戻る
					SceneManager.BackDescription();
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			case eProcessState.ShopBonsai:
			{
				// During the tutorial the shop item buttons ignore taps.
				if( SceneManager.IsTutorial() == true ) break;
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 転がすエフェクトを付与
					SceneManager.RegisterItem( obj.m_Index, true, false );
					// After registering the item, the panel restarts at half size with target 1.0
					// and a step of (0.5 − 1.0) / 10 = −0.05, so Update's easing grows it back
					// over 10 frames.
					obj.m_Scale.x = 0.5f;
					obj.m_Scale.y = 0.5f;
					obj.m_TargetScale.x = 1.0f;
					obj.m_TargetScale.y = 1.0f;
					obj.m_ChangeScale.x = ( obj.m_Scale.x - obj.m_TargetScale.x ) / 10.0f;
					obj.m_ChangeScale.y = ( obj.m_Scale.y - obj.m_TargetScale.y ) / 10.0f;
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			}
			case eProcessState.ShopConsumble:
				if( SceneManager.IsTutorial() == true ) break;
				// RegisterItem receives the panel index minus 100, so a consumable panel made with
				// index 103 registers item 3.
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 転がすエフェクトを付与
					SceneManager.RegisterItem( obj.m_Index - 100, false, false );
					obj.m_Scale.x = 0.5f;
					obj.m_Scale.y = 0.5f;
					obj.m_TargetScale.x = 1.0f;
					obj.m_TargetScale.y = 1.0f;
					obj.m_ChangeScale.x = ( obj.m_Scale.x - obj.m_TargetScale.x ) / 10.0f;
					obj.m_ChangeScale.y = ( obj.m_Scale.y - obj.m_TargetScale.y ) / 10.0f;
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// Both the OK button and Escape return to the shop; only the button plays a sound.
			case eProcessState.ShopNotice:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.BackShop();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_MENU_SELECT );
					}
				}
				// バックボタンでもOK
				else if( Input.GetKeyUp( KeyCode.Escape ) == true )
				{
					// 前の画面に戻る
					SceneManager.BackShop();
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// No is tested before Yes. A tap over neither does nothing, and Escape cancels like No
			// but silently.
			case eProcessState.ShopConfirm:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// キャンセルを押すと戻る
					if ( obj.m_Obj.transform.Find( c_NoButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.BackShop();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_NO );
					}
					else
					if ( obj.m_Obj.transform.Find( c_YesButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// 購入
						SceneManager.BuyItem();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				// バックボタンでもOK
				else if( Input.GetKeyUp( KeyCode.Escape ) == true )
				{
					// 前の画面に戻る
					SceneManager.BackShop();
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// Hint buttons register with the third argument true and have no pop animation.
			case eProcessState.ShopBonsaiHint:
				if( SceneManager.IsTutorial() == true ) break;
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 盆栽のヒントを購入
					SceneManager.RegisterItem( obj.m_Index, true, true );
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			case eProcessState.ShopConsumbleHint:
				if( SceneManager.IsTutorial() == true ) break;
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 消耗品のヒントを購入
					SceneManager.RegisterItem( obj.m_Index - 100, false, true );
					// タップ情報の消去
					TapManager.ClearTouch();
				}
				break;
			// The tap test uses the child "restore" rather than "btn", and no sound is played.
			case eProcessState.ShopRestoreItem:
				if( SceneManager.IsTutorial() == true ) break;
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( "restore" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// アイテムを復元する
					// タップ情報の消去
					StoreManager.Restore();
					TapManager.ClearTouch();
				}
				break;
			// Confirms on Began, like the menu buttons, and the OK child is named directly here.
			case eProcessState.ChangeTimeZone:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began && obj.m_Obj.transform.Find( "btn_ok" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
				{
					// 決定
					// タップ情報の消去
					SceneManager.ChangeTimeZoneOK();
					TapManager.ClearTouch();
					SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
				}
				break;
			// Both zoom buttons are squashed to (0.05, 0.025) when pressed further down and eased
			// back to 0 here in steps of 0.005 and 0.0025. That takes 10 frames on each axis.
			case eProcessState.CameraZoomControl:
			{
				// 現在のPhaseが押されていない場合に値を戻すのを計算
				//											  0.0f( 初期値 )から、下記の値だけ値を減らすと戻ってくる
				Vector3 aScale = obj.m_Obj.transform.Find( c_Button0Name ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( c_Button0Name ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( c_Button1Name ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( c_Button1Name ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				// 残量ゲージを変更する
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					// The bar height is 340 × gauge / 100, so a gauge of 50 gives 170. It is
					// written into the stored rectangle, not the texture, so Update's layout pass
					// scales it to the screen. This only happens while the child count still
					// matches the stored rectangles.
					if ( rt.Length > 0 && rt.Length == obj.m_TexRect.Length )
					{
						for ( int i = 0;i < rt.Length;i++ )
						{
							if( rt[ i ].name == "bar" )
							{
								// 残量ゲージの比率から高さを算出して変更する
								obj.m_TexRect[ i ].height = c_ZoomGaugeMax * ( SceneManager.GetZoomGaugeNum() / 100.0f );
								break;
							}
						}
					}
				}
				// Outside search mode the textures are left as they are and taps on this panel are
				// ignored.
				if( SceneManager.IsGalviroSearchMode() == true )
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					// All children are switched on every frame, then "coli" is hidden again until
					// the zoom bar camera is active.
					for ( int i = 0;i < rt.Length;i++ )
					{
						// 一旦有効化しておく
						rt[ i ].enabled = true;
						// コリジョンはまだ使用できないときは無効にしておく
						if( rt[ i ].name == "coli" && SceneManager.IsOnZoomBarCamera() == false  )
						{
							rt[ i ].enabled = false;
						}
					}
					// スタートタップ
					if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began )
					{
						// Slots 0 to 2 of m_TouchTime time presses on btn0, btn1 and "coli", and
						// −1 means idle. A new touch resets all three and clears both zoom camera
						// flags, then arms at most one slot: the first of the three the touch
						// lands on.
						obj.m_TouchTime[ 0 ] = -1.0f;
						obj.m_TouchTime[ 1 ] = -1.0f;
						obj.m_TouchTime[ 2 ] = -1.0f;
						// 動作と競合しないように切り替えておく
						SceneManager.OffZoomCamera();
						SceneManager.OffZoomBarCamera();
						if ( obj.m_Obj.transform.Find( c_Button0Name ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// ズーム操作中にする
							SceneManager.OnZoomCamera();
							// ズーム時間をセットする
							obj.m_TouchTime[ 0 ] = 0.0f;
						}
						else if ( obj.m_Obj.transform.Find( c_Button1Name ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// ズーム操作中にする
							SceneManager.OnZoomCamera();
							// ズーム時間をセットする
							obj.m_TouchTime[ 1 ] = 0.0f;
						}
						else if ( obj.m_Obj.transform.Find( "coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// ズーム操作中にする
							SceneManager.OnZoomCamera();
							// ズーム時間をセットする
							obj.m_TouchTime[ 2 ] = 0.0f;
						}
					}
					// タップ実行時のみ判定を行っている
					if ( aTouch.num == 1 )
					{
						// Only the first armed slot is served. It adds Time.deltaTime while the
						// finger stays over its child and fires once at 0.05 s, about three frames
						// at 60 fps, then returns to −1. Sliding off disarms it without firing, so
						// one press gives at most one zoom step.
						if( obj.m_TouchTime[ 0 ] >= 0.0f )
						{
							if ( obj.m_Obj.transform.Find( c_Button0Name ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
							{
								// 0.05秒に達してない場合はタッチを続ける限りズーム操作を行う
								if ( obj.m_TouchTime[ 0 ] >= 0.05f )
								{
									// カモン画面の拡大フラグをセットする
									SceneManager.ZoomInCamera();
									// ボタンの色のアニメーションデータをセットする
									obj.m_Obj.transform.Find( c_Button0Name ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
									SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
									// 1タップ分終了
									obj.m_TouchTime[ 0 ] = -1.0f;
								}
								else
								{
									// ズーム時間を増やす
									obj.m_TouchTime[ 0 ] += Time.deltaTime;
								}
							}
							else
							{
								// オンタッチが無効になったら、
								obj.m_TouchTime[ 0 ] = -1.0f;
							}
						}
						else if( obj.m_TouchTime[ 1 ] >= 0.0f )
						{
							if ( obj.m_Obj.transform.Find( c_Button1Name ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
							{
								// 0.05秒に達してない場合はタッチを続ける限りズーム操作を行う
								if ( obj.m_TouchTime[ 1 ] >= 0.05f )
								{
									// カモン画面の縮小フラグをセットする
									SceneManager.ZoomOutCamera();
									// ボタンの色のアニメーションデータをセットする
									obj.m_Obj.transform.Find( c_Button1Name ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
									SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
									// 1タップ分終了
									obj.m_TouchTime[ 1 ] = -1.0f;
								}
								else
								{
									// ズーム時間を増やす
									obj.m_TouchTime[ 1 ] += Time.deltaTime;
								}
							}
							else
							{
								// オンタッチが無効になったら、
								obj.m_TouchTime[ 1 ] = -1.0f;
							}
						}
						else if( obj.m_TouchTime[ 2 ] >= 0.0f )
						{
							if ( obj.m_Obj.transform.Find( "coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
							{
								// 0.05秒に達してない場合はタッチを続ける限りズーム操作を行う
								if ( obj.m_TouchTime[ 2 ] >= 0.05f )
								{
									// ズームバーの操作フラグをセットする
									SceneManager.OnZoomBarCamera();
									// 1タップ分終了
									obj.m_TouchTime[ 2 ] = -1.0f;
								}
								else
								{
									// ズーム時間を増やす
									obj.m_TouchTime[ 2 ] += Time.deltaTime;
								}
							}
							else
							{
								// オンタッチが無効になったら、
								obj.m_TouchTime[ 2 ] = -1.0f;
							}
						}
					}
				}
				break;
			}
			// Three digit groups use the zukanNum textures: the book number on num0 to num2, the
			// galviro count on num10 to num12 (names "num1" + i), and the basic point total on
			// num20 to num25. The plus sign and num30 to num35 are then hidden every frame.
			case eProcessState.EchoBook:
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					int tmp = 0;
					if ( rt != null )
					{
						int[] num = new int[ 6 ];
						tmp = SceneManager.GetBookNumber();
						num[0] = tmp % 1000 / 100;
						num[1] = tmp % 100 / 10;
						num[2] = tmp % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = true;
						for ( int i = 0;i < 3;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == c_NumName + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 2 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
					tmp = SceneManager.GetGalviroNum();
					if ( rt != null )
					{
						int[] num = new int[ 6 ];
						num[0] = tmp % 1000 / 100;
						num[1] = tmp % 100 / 10;
						num[2] = tmp % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = false;
						for ( int i = 0;i < 3;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == "num1" + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 2 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
					if ( SceneManager.ExistGetGalviro() == true )
					{
						tmp = SceneManager.GetBasicGalviroPoint();
					}
					else
					{
						tmp = 0;
					}
					if ( rt != null )
					{
						int[] num = new int[ 6 ];
						// The six "num2x" digits read GetBasicGalviroPoint directly, so the value
						// stored in tmp above does not affect them.
						num[ 0 ] = SceneManager.GetBasicGalviroPoint() / 100000;
						num[ 1 ] = ( SceneManager.GetBasicGalviroPoint() % 100000 ) / 10000;
						num[ 2 ] = ( SceneManager.GetBasicGalviroPoint() % 10000 ) / 1000;
						num[ 3 ] = ( SceneManager.GetBasicGalviroPoint() % 1000 ) / 100;
						num[ 4 ] = ( SceneManager.GetBasicGalviroPoint() % 100 ) / 10;
						num[ 5 ] = SceneManager.GetBasicGalviroPoint() % 10;
						bool isZero = true;
						if ( num[ 0 ] == 0 ) isZero = false;
						for ( int i = 0;i < 6;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == "num2" + i )
								{
									rt[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
									// 全体をくるむ時1桁目は無視（初期値は0だから）
									if( i < 5 )
									{
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
						}
					}
					// 全部消しておく
					for ( int i = 0;i < 6;i++ )
					{
						for ( int j = 0;j < rt.Length;j++ )
						{
							if ( rt[ j ].name == "plus" )
							{
								rt[ j ].enabled = false;
							}
							else if ( rt[ j ].name == "num3" + i )
							{
								rt[ j ].enabled = false;
							}
						}
					}
					// The book can only be toggled once a galviro has been obtained and
					// SceneManager allows it. A single ended tap on "info", "windowSideNull/bg" or
					// "windowTX/windowBtm" toggles it. The open flag in SceneManager decides the
					// direction, and the first Animation component plays the matching clip unless
					// it is already playing.
					if ( SceneManager.ExistGetGalviro() == true && SceneManager.EnableEchoBook() == true )
					{
						// 図鑑InformationPlateをめくる
						if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
						{
							if ( obj.m_Obj.transform.Find( "info" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true
							||   obj.m_Obj.transform.Find( "windowSideNull/bg" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true 
							||   obj.m_Obj.transform.Find( "windowTX/windowBtm" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
							{
								if ( SceneManager.IsOpenEchoBook() == false )
								{
									// カバーを開く
									Animation[] aAnim = obj.m_Obj.GetComponentsInChildren<Animation>();
									if ( aAnim != null )
									{
										if ( aAnim[ 0 ] != null && aAnim[ 0 ].IsPlaying( "zukanInfo_open" ) == false )
										{
											aAnim[ 0 ].Play( "zukanInfo_open");
										}
									}
									SceneManager.SetOpenEchoBook( true );
									SoundManager.PlaySE( SoundManager.eSE.KO_KINFO_ON );
								}
								else
								{
									// カバーを閉じる
									Animation[] aAnim = obj.m_Obj.GetComponentsInChildren<Animation>();
									if ( aAnim != null )
									{
										if ( aAnim[ 0 ] != null && aAnim[ 0 ].IsPlaying( "zukanInfo_close" ) == false )
										{
											aAnim[ 0 ].Play( "zukanInfo_close");
										}
									}
									SceneManager.SetOpenEchoBook( false );
									SoundManager.PlaySE( SoundManager.eSE.KO_CHARACTER_INTRODUCTION_CLOSE );
								}
							}
						}
						// 開いている場合は説明を表示する
						if ( SceneManager.IsOpenEchoBook() == true )
						{
							// While the book is open, the description is requested every frame,
							// but only once the opening clip has stopped playing.
							Animation[] aAnim = obj.m_Obj.GetComponentsInChildren<Animation>();
							if ( aAnim != null )
							{
								if ( aAnim[ 0 ] != null && aAnim[ 0 ].IsPlaying( "zukanInfo_open" ) == false )
								{
									SceneManager.DispGalviroDiscription();
								}
							}
						}
					}				
				}
				break;
			// Yes adds 5000 points, records the review and opens the store page; No only records
			// the refusal. There is no Escape path in this state.
			case eProcessState.Review:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// キャンセルを押すと先に進める
					if ( obj.m_Obj.transform.Find( c_NoButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.Review( false );
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_NO );
					}
					// OKを押すと先に進める
					else
					if ( obj.m_Obj.transform.Find( c_YesButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.AddGalviroPointNoSnd( 5000, false );
						SceneManager.Review( true );
						OpenReviewPage();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.AppearanceInformation:
				{
					// The panel has two faces chosen by GetAppearGalviroNum. Zero shows a
					// countdown, or nothing during the tutorial; more than zero shows how many
					// galviros have appeared.
					bool is_add_button = false;
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					// 小玉が現れる前
					if ( SceneManager.GetAppearGalviroNum() == 0 )
					{
						// 全部消しておく
						if( SceneManager.IsTutorial() == true )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								rt[ j ].enabled = false;
							}
						}
						else
						{
							// 全部消しておく
							for ( int j = 0;j < rt.Length;j++ )
							{
								rt[ j ].enabled = false;
							}
							for ( int j = 0;j < rt.Length;j++ )
							{
								// The skip button appears only outside the tutorial, when skipping
								// is enabled, the bonsai level is at least 4 and an interstitial
								// ad is ready. When it is shown, "last" stays hidden and "plate"
								// alone forms the background.
								if ( rt[ j ].name == c_ButtonName && SceneManager.IsTutorial() == false && SceneManager.EnableSkipAdvertising() == true && SceneManager.GetBonsaiLevel() >= 4 && SceneManager.IsInterstitialAdShow() == true )
								{
									// アドバタイジングボタンをオンにする
									rt[ j ].enabled = true;
									// フラグを立てておく
									is_add_button = true;
								}
							}
							for ( int j = 0;j < rt.Length;j++ )
							{
								if ( rt[ j ].name == "plate" || ( rt[ j ].name == "last" && is_add_button == false ) )
								{
									// 下地をオンにする
									rt[ j ].enabled = true;
								}
							}
							// The appearance time is drawn as two digits on num3 and num4. The
							// tens digit is hidden when 0. The units digit has no guard, so it is
							// hidden as well when the whole time is 0. Time 37 shows "37", time 5
							// shows "5", time 0 shows nothing.
							int[] num = new int[ 6 ];
							num[0] = SceneManager.GetAppearGalviroTime() % 100 / 10;
							num[1] = SceneManager.GetAppearGalviroTime() % 10;
							bool isZero = true;
							if ( num[ 0 ] == 0 ) isZero = false;
							string[] name = new string[] { "num3", "num4" };
							for ( int i = 0;i < 2;i++ )
							{
								for ( int j = 0;j < rt.Length;j++ )
								{
									// テクスチャの更新
									if ( rt[ j ].name == name[i] )
									{
										rt[ j ].texture = Resources.Load ( "texture/galviro_num" + num[ i ] ) as Texture2D;
										if ( num[ i ] > 0 ) isZero = true;
										rt[ j ].enabled = isZero;
									}
								}
							}
							// In search mode a single ended tap on a visible "btn" skips the
							// advertising wait and plays the goods sound.
							if ( SceneManager.IsGalviroSearchMode() == true )
							{
								// スキップ用ボタンのチェック
								for ( int j = 0;j < rt.Length;j++ )
								{
									if ( rt[ j ].name == c_ButtonName && rt[ j ].enabled == true && aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
									{
										SceneManager.SkipAdvertising();
										// タップ情報の消去
										TapManager.ClearTouch();
										SoundManager.PlaySE( SoundManager.eSE.KO_GOODS_ON );
									}
								}
							}
						}
					}
						// 小玉が現れた後
					else if ( SceneManager.GetAppearGalviroNum() > 0 )
					{
						// 全部消しておく
						for ( int j = 0;j < rt.Length;j++ )
						{
							rt[ j ].enabled = false;
						}
						for ( int j = 0;j < rt.Length;j++ )
						{
							if ( rt[ j ].name == "pop" || rt[ j ].name == "num1" || rt[ j ].name == "plate" )
							{
								// ポップをオンにする
								rt[ j ].enabled = true;
							}
							if ( rt[ j ].name == c_BookNew && SceneManager.IsNewAppearGalviro() == true )
							{
								rt[ j ].enabled = true;
							}
						}
						// Only the units digit of each count is used: num0 for those that appeared
						// and num2 for the maximum, so 2 of 3 draws "2" and "3". isZero starts
						// true, so both digits are always visible.
						int[] num = new int[ 6 ];
						num[0] = SceneManager.GetAppearGalviroNum() % 10;
						num[1] = SceneManager.GetAppearGalviroMax() % 10;
						bool isZero = true;
						string[] name = new string[] { "num0", "num2" };
						for ( int i = 0;i < 2;i++ )
						{
							for ( int j = 0;j < rt.Length;j++ )
							{
								// テクスチャの更新
								if ( rt[ j ].name == name[i] )
								{
									rt[ j ].texture = Resources.Load ( "texture/galviro_num" + num[ i ] ) as Texture2D;
									if ( num[ i ] > 0 )
										isZero = true;
									rt[ j ].enabled = isZero;
								}
							}
						}
					}
					// is_add_button is set only in the branch before any galviro appears. The
					// interstitial tap is therefore handled only in that phase.
					if( SceneManager.IsTutorial() == false )
					{
						// 広告スキップを押した場合
						if( is_add_button == true && aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended && obj.m_Obj.transform.Find( c_ButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							Debug.Log( "interstitial show" );
							TapManager.ClearTouch();
							if ( SceneManager.IsInterstitialAdShow() == true )
							{						
								SceneManager.InterstitialShow();
							}
						}
					}
				}
				break;
			// Each of the three volume groups, vol_SE, vol_BGM and vol_Master, has btnL, btnR and
			// a "coli" bar. Their buttons are squashed on press and eased back here the same way
			// as the zoom buttons, 10 frames per axis.
			case eProcessState.SoundSetting:
			{
				// 現在のPhaseが押されていない場合に値を戻すのを計算
				//											  0.0f( 初期値 )から、下記の値だけ値を減らすと戻ってくる
				Vector3 aScale = obj.m_Obj.transform.Find( "vol_SE/btnL" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_SE/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( "vol_SE/btnR" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_SE/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( "vol_BGM/btnL" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_BGM/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( "vol_BGM/btnR" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_BGM/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( "vol_Master/btnL" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_Master/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				aScale = obj.m_Obj.transform.Find( "vol_Master/btnR" ).GetComponent<GUITexture>().transform.localScale;
				MathManager.ConvergenceValue( ref aScale.x, 0.0f, 0.005f );
				MathManager.ConvergenceValue( ref aScale.y, 0.0f, 0.0025f );
				obj.m_Obj.transform.Find( "vol_Master/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( aScale.x, aScale.y, 0.0f );
				// 残量ゲージを変更する
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					// Each bar's width is 295 × gauge / 100, so a gauge of 80 gives 236. As with
					// the zoom bar, it goes into the stored rectangle for Update to scale. The
					// parent name tells the three children named "bar" apart.
					if ( rt.Length > 0 && rt.Length == obj.m_TexRect.Length )
					{
						for ( int i = 0;i < rt.Length;i++ )
						{
							if( rt[ i ].transform.parent.name == "vol_SE" && rt[ i ].name == "bar" )
							{
								// 残量ゲージの比率から幅を算出して変更する
								obj.m_TexRect[ i ].width = c_SoundGaugeMax * ( SceneManager.GetSoundGaugeNum( SoundManager.eVolume.SE ) / 100.0f );
								break;
							}
						}
					}
				}
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					if ( rt.Length > 0 && rt.Length == obj.m_TexRect.Length )
					{
						for ( int i = 0;i < rt.Length;i++ )
						{
							if( rt[ i ].transform.parent.name == "vol_BGM" && rt[ i ].name == "bar" )
							{
								// 残量ゲージの比率から幅を算出して変更する
								obj.m_TexRect[ i ].width = c_SoundGaugeMax * ( SceneManager.GetSoundGaugeNum( SoundManager.eVolume.BGM ) / 100.0f );
								break;
							}
						}
					}
				}
				{
					// 全てのレンダリングテクスチャを確保
					GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
					if ( rt.Length > 0 && rt.Length == obj.m_TexRect.Length )
					{
						for ( int i = 0;i < rt.Length;i++ )
						{
							if( rt[ i ].transform.parent.name == "vol_Master" && rt[ i ].name == "bar" )
							{
								// 残量ゲージの比率から幅を算出して変更する
								obj.m_TexRect[ i ].width = c_SoundGaugeMax * ( SceneManager.GetSoundGaugeNum( SoundManager.eVolume.Master ) / 100.0f );
								break;
							}
						}
					}
				}
				// スタートタップ
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Began )
				{
					// Slots 0 to 2 belong to SE, 3 to 5 to BGM and 6 to 8 to Master, each in the
					// order btnL, btnR, coli. A new touch resets all nine slots and each group's
					// bar-drag flag, then each group arms its own first hit, so the groups are
					// judged independently.
					obj.m_TouchTime[ 0 ] = -1.0f;
					obj.m_TouchTime[ 1 ] = -1.0f;
					obj.m_TouchTime[ 2 ] = -1.0f;
                    // タッチフラグを制御する
                    SceneManager.OffBarSound( SoundManager.eVolume.SE );
					obj.m_TouchTime[ 3 ] = -1.0f;
					obj.m_TouchTime[ 4 ] = -1.0f;
					obj.m_TouchTime[ 5 ] = -1.0f;
                    // タッチフラグを制御する
                    SceneManager.OffBarSound( SoundManager.eVolume.BGM );
					obj.m_TouchTime[ 6 ] = -1.0f;
					obj.m_TouchTime[ 7 ] = -1.0f;
					obj.m_TouchTime[ 8 ] = -1.0f;
                    // タッチフラグを制御する
                    SceneManager.OffBarSound( SoundManager.eVolume.Master );
					if ( obj.m_Obj.transform.Find( "vol_SE/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 0 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_SE/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 1 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_SE/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
                        obj.m_TouchTime[ 2 ] = 0.0f;
					}
					if ( obj.m_Obj.transform.Find( "vol_BGM/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 3 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_BGM/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 4 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_BGM/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
                        obj.m_TouchTime[ 5 ] = 0.0f;
					}
					if ( obj.m_Obj.transform.Find( "vol_Master/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 6 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_Master/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						obj.m_TouchTime[ 7 ] = 0.0f;
					}
					else if ( obj.m_Obj.transform.Find( "vol_Master/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
                        obj.m_TouchTime[ 8 ] = 0.0f;
					}
				}
				// タップ実行時のみ判定を行っている
				if ( aTouch.num == 1 )
				{
					// Within a group only the first armed slot is served. After 0.05 s held over
					// it, btnL sets that volume to 0, btnR sets it to 1.0, and "coli" starts
					// dragging that bar. Each press fires once and then goes idle; sliding off
					// disarms it.
					if( obj.m_TouchTime[ 0 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_SE/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 0 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_SE/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを下げる
                                SceneManager.SetSEVolume( 0.0f );
								SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 0 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 0 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 0 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 1 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_SE/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 1 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_SE/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを上げる
                                SceneManager.SetSEVolume( 1.0f );
								SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 1 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 1 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 1 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 2 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_SE/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 2 ] >= 0.05f )
							{
								// 移動フラグをONにする
								SceneManager.OnBarSound( SoundManager.eVolume.SE );
								// 1タップ分終了
								obj.m_TouchTime[ 2 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 2 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 2 ] = -1.0f;
						}
					}
					if ( obj.m_TouchTime[ 3 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_BGM/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 3 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_BGM/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを下げる
                                SceneManager.SetBGMVolume( 0.0f );
                                SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 3 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 3 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 3 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 4 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_BGM/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 4 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_BGM/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを上げる
                                SceneManager.SetBGMVolume( 1.0f );
								SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 4 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 4 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 4 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 5 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_BGM/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 5 ] >= 0.05f )
							{
								// 移動フラグをONにする
								SceneManager.OnBarSound( SoundManager.eVolume.BGM );
								// 1タップ分終了
								obj.m_TouchTime[ 5 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 5 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 5 ] = -1.0f;
						}
					}
					if ( obj.m_TouchTime[ 6 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_Master/btnL" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 6 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_Master/btnL" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを下げる
                                SceneManager.SetMasterVolume( 0.0f );
                                SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 6 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 6 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 6 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 7 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_Master/btnR" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 7 ] >= 0.05f )
							{
								// ボタンの座標を初期位置に置いて変形
								obj.m_Obj.transform.Find( "vol_Master/btnR" ).GetComponent<GUITexture>().transform.localScale = new Vector3( 0.05f, 0.025f, 0.0f );
                                // ボリュームを上げる
                                SceneManager.SetMasterVolume( 1.0f );
								SoundManager.PlaySE( SoundManager.eSE.KO_GLASS_ON );
								// 1タップ分終了
								obj.m_TouchTime[ 7 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 7 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 7 ] = -1.0f;
						}
					}
					else if( obj.m_TouchTime[ 8 ] >= 0.0f )
					{
						if ( obj.m_Obj.transform.Find( "vol_Master/coli" ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
						{
							// 0.05秒に達してない場合はタッチを続ける限り操作を行う
							if ( obj.m_TouchTime[ 8 ] >= 0.05f )
							{
								// 移動フラグをONにする
								SceneManager.OnBarSound( SoundManager.eVolume.Master );
								// 1タップ分終了
								obj.m_TouchTime[ 8 ] = -1.0f;
							}
							else
							{
								// タッチ時間を増やす
								obj.m_TouchTime[ 8 ] += Time.deltaTime;
							}
						}
						else
						{
							// オンタッチが無効になったら、
							obj.m_TouchTime[ 8 ] = -1.0f;
						}
					}
				}
			}
			break;
			// Complete and Complete2 differ only in the SceneManager call made on OK; neither
			// reacts to Escape.
			case eProcessState.Complete:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.CompleteOK();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.Complete2:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.CompleteOK2();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.SelectWallPaper:
				{
					// Eight wallpaper slots live under children "01" to "08"; slot i, counted from
					// 0, is the child named i + 1. Each slot SceneManager reports as open has its
					// "lock" hidden; the others are left as they are.
					string[] name = new string[]
					{
						"01",
						"02",
						"03",
						"04",
						"05",
						"06",
						"07",
						"08"
					};
					for ( int i = 0;i < 8;i++ )
					{
						if( SceneManager.IsOpenWallPaper( i ) == true )
						{
							// 全てのレンダリングテクスチャを確保
							GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
							if ( rt.Length > 0 && rt.Length == obj.m_TexRect.Length )
							{
								for ( int j = 0;j < rt.Length;j++ )
								{
									if( rt[ j ].transform.parent.name == name[ i ] && rt[ j ].name == "lock" )
									{
										rt[ j ].enabled = false;
										break;
									}
								}
							}
						}
					}
					// タップ(終了)
					if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
					{
						// 有効なもののみHitTestを適用する
						string[] name2 = new string[]
						{
							"01/btn",
							"02/btn",
							"03/btn",
							"04/btn",
							"05/btn",
							"06/btn",
							"07/btn",
							"08/btn"
						};
						// Only open slots respond. The loop is not broken on a hit, so a tap is
						// tested against all eight buttons.
						for ( int i = 0;i < 8;i++ )
						{
							if( SceneManager.IsOpenWallPaper( i ) == true && obj.m_Obj.transform.Find( name2[ i ] ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
							{
								// 壁紙をダウンロード
								SceneManager.DownloadWallPaper( i );
								// タップ情報の消去
								TapManager.ClearTouch();
								SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
							}
						}
					}
				}
				break;
			// No returns to the enjoyment description, and Yes starts saving the wallpaper chosen
			// earlier.
			case eProcessState.DownloadWallPaper:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// キャンセルを押すと先に進める
					if ( obj.m_Obj.transform.Find( c_NoButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// 説明モードに戻す
						SceneManager.BackDescriptionOfEnjoyment();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_NO );
					}
					// OKを押すと先に進める
					else
					if ( obj.m_Obj.transform.Find( c_YesButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						SceneManager.StartDownloadWallPaper();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.EndDownloadWallPaper:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// 説明モードに戻す
						SceneManager.EndDownloadWallPaper();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			// Closes the shop-unlock window on OK; like the other OK dialogs, it needs a single
			// ended touch.
			case eProcessState.UnlockShop:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// ショップ解放ウィンドウを閉じる
						SceneManager.CloseUnlockShop();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.TutorialOK:
				if ( aTouch.num == 1 && aTouch.info[ 0 ].phase == TouchPhase.Ended )
				{
					// OKを押すと先に進める	
					if ( obj.m_Obj.transform.Find( c_OKButtonName ).GetComponent<GUITexture>().HitTest( new Vector3( aTouch.info[ 0 ].position.x, aTouch.info[ 0 ].position.y, 0.0f ) ) == true )
					{
						// チュートリアルOKボタン
						SceneManager.TutorialOK();
						// タップ情報の消去
						TapManager.ClearTouch();
						SoundManager.PlaySE( SoundManager.eSE.KO_SYSTEM_YES );
					}
				}
				break;
			case eProcessState.GetOnpuNum:
				{
					// 飛ばす速度
					if ( obj.m_RegInt == 0.0f )
					{
						obj.m_RegInt = -0.002f;
					}
					obj.m_Position.y -= obj.m_RegInt;
					obj.m_RegInt /= 1.2f;
					// 存在時間
					obj.m_RegFloat += Time.deltaTime;
					// After 1.5 s the panel queues its own removal. The removal uses the panel's
					// own index.
					if ( obj.m_RegFloat >= 1.5f )
					{
						DeleteUIObj( UIManager.eUIID.UI12LY0002_GETONPU, obj.m_Index );
					}
				}
				break;
			}
			// true means the panel was processed, whatever its state; false is returned only for a
			// null panel.
			return true;
		}
		return false;
	}



	/// UIObjのレイヤー切替制御
	public static void ChangeLayerNum( eUIID id, int index, int layer_num )
	{
		// Moves the panel's whole hierarchy to the given layer; nothing happens if the panel is
		// not found.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			ChangeLayerNum( obj.m_Obj, layer_num );
		}
	}

	/// <summary>
	///  ゲームオブジェクトのレイヤー切替制御
	/// </summary>
	private static void ChangeLayerNum( GameObject game_obj, int layer_num )
	{
		// A recursive depth-first walk: the object takes the layer, then each child is handled the
		// same way, so every descendant ends on that layer.
		if ( null == game_obj )
		{
			return;
		}
		// レイヤー番号セット
		game_obj.layer = layer_num;
		foreach ( Transform aChildTransform in game_obj.transform )
		{
			if ( null == aChildTransform )
			{
				continue;
			}
			else
			{
				// レイヤー番号セット
				ChangeLayerNum( aChildTransform.gameObject, layer_num );
			}
		}
	}




	/// <summary>
	///  UIObjのレイヤー切り替え制御
	/// </summary>
	/// <param name="src_layer">切り替えを行われる照合レイヤー</param>
	/// <param name="dst_layer">変更先のレイヤー</param>
	private static bool CheckChangeLayerNum( GameObject game_obj, int src_layer, int dst_layer )
	{
		// Only children are tested, not game_obj itself. A child on src_layer is moved with its
		// whole subtree by ChangeLayerNum and not searched further; any other child is searched
		// recursively. The result is true if any object anywhere was moved.
		bool r_Status = false;
		if ( null == game_obj )
		{
			return r_Status;
		}

		bool change_status;
		GameObject aDummyGameObj = game_obj;
		foreach ( Transform aChildTransform in game_obj.transform )
		{
			if ( null == aChildTransform )
			{
				if ( aDummyGameObj.layer == src_layer )
				{
					// レイヤー番号セット
					ChangeLayerNum( aDummyGameObj, dst_layer );
					if ( r_Status == false ) r_Status = true;
				}

				continue;
			}
			else
			{
				aDummyGameObj = aChildTransform.gameObject;

				// レイヤー番号を検索して切り替える
				if ( aDummyGameObj.layer == src_layer )
				{
					// レイヤー番号セット
					ChangeLayerNum( aDummyGameObj, dst_layer );
					if ( r_Status == false ) r_Status = true;
				}
				else
				{
					// 子供の再帰発動
					change_status = CheckChangeLayerNum( aDummyGameObj, src_layer, dst_layer );
					if ( r_Status == false ) r_Status = change_status;
				}
			}
		}
		return r_Status;
	}
	
	/// <summary>
	///  アイテムの情報を設置する
	/// </summary>
	public static void SetItemTex( eUIID id, int index, int item_id )
	{
		// item_id is reduced to a zero-based item number before the lookup. For example, −300
		// becomes 300, then 3, then item_no 2, and 5 becomes item_no 4. GetShopItemUIID maps that
		// number, and its result is padded to three digits for the texture name.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// アイテムIDの切り替え
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				int tmp = 0;
				//言語が日本語
				if(SceneManager.IsLanguageJapan() == true)
				{
					// In Japanese the "btn" texture is replaced and the "EN" overlay hidden. tmp
					// counts those two hits so the loop stops once both are done.
					for ( int i = 0;i < com.Length;i++ )
					{
						//アイテム画像を切り替えるか
						if ( com[ i ].name == c_ButtonName)
						{
							// 盆栽
							int item_no = item_id;
							// 消耗品はマイナスで管理しているため、
							if( item_id < 0 ) item_no *= -1;
							// 100の桁位位置で判断する
							if( item_no >= 100 ) item_no /= 100;
							item_no -= 1;
							com[ i ].texture = Resources.Load ( "texture/ui04tx0001_shop_item" + SceneManager.GetShopItemUIID( item_no ).ToString( "000" ) ) as Texture2D;
							tmp++;
							// 全体をくるむのでfor文を抜ける
							if( tmp >= 2 ) break;
						}
						//ENテクスチャを消す
						if(com[ i ].name == "EN")
						{
							com[ i ].enabled = false;
							tmp++;
							// 全体をくるむのでfor文を抜ける
							if( tmp >= 2 ) break;
						}
					}
				}
				//言語が日本語ではない
				else
				{
					// Other languages also load the en_ variant onto the "EN" overlay and show it,
					// using the same item number as the button.
					for ( int i = 0;i < com.Length;i++ )
					{
						//アイテム画像を切り替える
						if ( com[ i ].name == c_ButtonName)
						{
							// 盆栽
							int item_no = item_id;
							// 消耗品はマイナスで管理しているため、
							if( item_id < 0 ) item_no *= -1;
							// 100の桁位位置で判断する
							if( item_no >= 100 ) item_no /= 100;
							item_no -= 1;
							com[ i ].texture = Resources.Load ( "texture/ui04tx0001_shop_item" + SceneManager.GetShopItemUIID( item_no ).ToString( "000" ) ) as Texture2D;
							tmp++;
							// 全体をくるむのでfor文を抜ける
							if( tmp >= 2 ) break;
						}
						//ENテクスチャを切り替える
						if(com[ i ].name == "EN")
						{
							// 盆栽
							int item_no = item_id;
							// 消耗品はマイナスで管理しているため、
							if( item_id < 0 ) item_no *= -1;
							// 100の桁位位置で判断する
							if( item_no >= 100 ) item_no /= 100;
							item_no -= 1;
							com[ i ].texture = Resources.Load ( "texture/en_ui04tx0001_shop_item" + SceneManager.GetShopItemUIID( item_no ).ToString( "000" ) ) as Texture2D;
							com[i].enabled = true;
							
							tmp++;
							// 全体をくるむのでfor文を抜ける
							if( tmp >= 2 ) break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	///  図鑑名を切り替える。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="code">出す番号</param>
	public static void SetBookName( eUIID id, int index, int char_id )
	{
		// Loads the name plate for char_id's book number, padded to three digits, with the en_
		// prefix outside Japanese. Only the first "name" child changes.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				for ( int i = 0;i < com.Length;i++ )
				{
					// 図鑑名の切り替え
					if ( com[ i ].name == c_BookNameName)
					{
						// 日本語か否か
						if(SceneManager.IsLanguageJapan())
						{
							com[ i ].texture = Resources.Load ( "texture/ui07tx0003_zukan" + SceneManager.GetBookNumber( char_id ).ToString( "000" ) ) as Texture2D;
						}
						else
						{
							com[ i ].texture = Resources.Load ( "texture/en_ui07tx0003_zukan" + SceneManager.GetBookNumber( char_id ).ToString( "000" ) ) as Texture2D;
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	///  図鑑の番号を切り替える
	/// </summary>
	public static void SetBookNumber( eUIID id, int index, int char_id )
	{
		// The book number is split into three digits on num0 to num2 with no leading-zero hiding,
		// so book 7 is drawn as 007.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				int[] num = new int[ 6 ];
				num[0] = SceneManager.GetBookNumber( char_id ) % 1000 / 100;
				num[1] = SceneManager.GetBookNumber( char_id ) % 100 / 10;
				num[2] = SceneManager.GetBookNumber( char_id ) % 10;
				for ( int i = 0;i < 3;i++ )
				{
					for ( int j = 0;j < com.Length;j++ )
					{
						// テクスチャの更新
						if ( com[ j ].name == c_NumName + i )
						{
							com[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
						}
					}
				}
			}
		}
	}

	public static void EndCloseZukanInfo( eUIID id, int index )
	{
		// Plays the closing clip without checking or changing the open flag in SceneManager,
		// unlike the flick and start variants below.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			Animation[] anims = obj.m_Obj.GetComponentsInChildren<Animation>();
			if( anims != null )
			{
				if ( anims[ 0 ] != null && anims[ 0 ].IsPlaying( "zukanInfo_close" ) == false )
				{
					anims[ 0 ].Play( "zukanInfo_close");
				}
			}
		}
	}

	/// <summary>
	///  開く操作
	/// </summary>
	public static void FlickOpenZukanInfo( eUIID id, int index )
	{
		// 小玉が獲得済みか
		if ( SceneManager.ExistGetGalviro() == true )
		{
			// Acts only when a galviro is owned and the book is closed. It plays the opening clip,
			// sets the flag, plays a sound and clears the tap so the same touch does not also
			// reach ExecProcessState's toggle.
			UIObj obj = FindUIObj( id, index );
			if ( obj != null )
			{
				// 開いてなければ、
				if ( SceneManager.IsOpenEchoBook() == false )
				{
					Animation[] anims = obj.m_Obj.GetComponentsInChildren<Animation>();
					if( anims != null )
					{
						if ( anims[ 0 ] != null && anims[ 0 ].IsPlaying( "zukanInfo_open" ) == false )
						{
							anims[ 0 ].Play( "zukanInfo_open");
						}
					}
					SceneManager.SetOpenEchoBook( true );
					SoundManager.PlaySE( SoundManager.eSE.KO_KINFO_ON );
					// タップ情報の消去
					TapManager.ClearTouch();
				}
			}
		}
	}

	/// <summary>
	///  閉じる操作
	/// </summary>
	public static void FlickCloseZukanInfo( eUIID id, int index )
	{
		// 小玉が獲得済みか
		if ( SceneManager.ExistGetGalviro() == true )
		{
			// Mirror of FlickOpenZukanInfo for closing: acts only when the book is open and uses
			// the close clip and sound.
			UIObj obj = FindUIObj( id, index );
			if ( obj != null )
			{
				// 開いていれば、
				if ( SceneManager.IsOpenEchoBook() == true )
				{
					Animation[] anims = obj.m_Obj.GetComponentsInChildren<Animation>();
					if( anims != null )
					{
						if ( anims[ 0 ] != null && anims[ 0 ].IsPlaying( "zukanInfo_close" ) == false )
						{
							anims[ 0 ].Play( "zukanInfo_close");
						}
					}
					SceneManager.SetOpenEchoBook( false );
					SoundManager.PlaySE( SoundManager.eSE.KO_CHARACTER_INTRODUCTION_CLOSE );
					// タップ情報の消去
					TapManager.ClearTouch();
				}
			}
		}
	}

	/// <summary>
	///  開く操作
	/// </summary>
	public static void StartOpenZukanInfo( eUIID id, int index )
	{
		// 小玉が獲得済みか
		if ( SceneManager.ExistGetGalviro() == true )
		{
			// The start variants change the clip and the flag silently, without sound and without
			// clearing the tap.
			UIObj obj = FindUIObj( id, index );
			if ( obj != null )
			{
				// 開いてなければ、
				if ( SceneManager.IsOpenEchoBook() == false )
				{
					Animation[] anims = obj.m_Obj.GetComponentsInChildren<Animation>();
					if( anims != null )
					{
						if ( anims[ 0 ] != null && anims[ 0 ].IsPlaying( "zukanInfo_open" ) == false )
						{
							anims[ 0 ].Play( "zukanInfo_open");
						}
					}
					SceneManager.SetOpenEchoBook( true );
				}
			}
		}
	}

	/// <summary>
	///  閉じる操作
	/// </summary>
	public static void StartCloseZukanInfo( eUIID id, int index )
	{
		// 小玉が獲得済みか
		if ( SceneManager.ExistGetGalviro() == true )
		{
			UIObj obj = FindUIObj( id, index );
			if ( obj != null )
			{
				// 開いていれば、
				if ( SceneManager.IsOpenEchoBook() == true )
				{
					Animation[] anims = obj.m_Obj.GetComponentsInChildren<Animation>();
					if( anims != null )
					{
						if ( anims[ 0 ] != null && anims[ 0 ].IsPlaying( "zukanInfo_close" ) == false )
						{
							anims[ 0 ].Play( "zukanInfo_close");
						}
					}
					SceneManager.SetOpenEchoBook( false );
				}
			}
		}
	}

	/// <summary>
	///  アイテムの値段を設置する
	/// </summary>
	/// <param name="ID"></param>
	/// <param name="Index"></param>
	/// <param name="item"></param>
	public static void SetItemPrice( eUIID id, int index, int price, int money_id )
	{
		// The price is split into six digits on num20 to num25, with leading zeros hidden and
		// num25 never hidden. A price of 1200 hides num20 and num21 and shows "1200". A positive
		// money_id swaps the first "onpu" icon for the coin texture and tints it.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 値段を計算して、画像を切り替える
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				bool isZero = true;
				int[] num = new int[ 6 ];
				num[0] = price / 100000;
				num[1] = ( price % 100000 ) / 10000;
				num[2] = ( price % 10000 ) / 1000;
				num[3] = ( price % 1000 ) / 100;
				num[4] = ( price % 100 ) / 10;
				num[5] = price % 10;
				if ( num[ 0 ] == 0 ) isZero = false;
				for ( int i = 0;i < 6;i++ )
				{
					for ( int j = 0;j < com.Length;j++ )
					{
						// テクスチャの更新
						if ( com[ j ].name == "num2" + i )
						{
							com[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
							// 全体をくるむ時1桁目は無視（初期値は0だから）
							if( i < 5 )
							{
								if ( num[ i ] > 0 ) isZero = true;
								com[ j ].enabled = isZero;
							}
						}
					}
				}
				// 貰える値段
				if( money_id > 0 )
				{
					for ( int j = 0;j < com.Length;j++ )
					{
						// テクスチャの更新
						if ( com[ j ].name == "onpu" )
						{
							com[ j ].texture = Resources.Load ( "texture/galviro_coin" ) as Texture2D;
							com[ j ].color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	///  UIの壁紙を指定。
	/// </summary>
	/// <param name="target">対象ID</param>
	/// <param name="index">添え字</param>
	/// <param name="name">データ名</param>
	public static void SetDispWallPaper( eUIID id, int index, int wall_paper_no )
	{
		// wall_paper_no 0 to 7 picks the preview for "01" to "08"; 8 or more clears the "wp"
		// texture.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			string[] name = new string[]
			{
				"01",
				"02",
				"03",
				"04",
				"05",
				"06",
				"07",
				"08"
			};
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				for ( int i = 0;i < com.Length;i++ )
				{
					// プレビュー画像の変更
					if ( com[ i ].name == "wp" )
					{
						if( wall_paper_no < 8 )
						{
							com[ i ].texture = Resources.Load ( "texture/galviroWP" + name[ wall_paper_no ] ) as Texture2D;
						}
						else
						{
							com[ i ].texture = null;
						}
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	///  図鑑情報に画像をセットする。
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	/// <param name="image_name">画像名</param>
	public static void SetImage( eUIID id, int index, string image_name )
	{
		// The first "box" child is recentred at 0.5, 0.5, and that position becomes its new
		// baseline. It gets the named texture at half size, centred on that point. For a 256 × 128
		// texture the stored rectangle is (−64, −32, 128, 64). Because m_TexRect and m_TexPosition
		// are updated as well, Update's per-frame pass keeps the new size instead of the prefab's.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				// テクスチャの描画矩形を一括変更する
				float aX;
				float aY;
				float aWidth;
				float aHeight;
				for ( int i = 0;i < com.Length;i++ )
				{
					// プレビュー画像の変更
					if ( com[ i ].name == "box" )
					{
						com[ i ].gameObject.transform.localPosition = new Vector3( 0.5f, 0.5f, com[ i ].gameObject.transform.localPosition.z );
						obj.m_TexPosition[ i ] = com[ i ].gameObject.transform.localPosition;
						// localScale is zeroed so the GUITexture's size comes from pixelInset
						// alone.
						com[ i ].gameObject.transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );
						com[ i ].texture = Resources.Load ( "texture/" + image_name ) as Texture2D;
						aX = 0.0f;
						aY = 0.0f;
						aWidth = com[ i ].texture.width / 2.0f;
						aHeight = com[ i ].texture.height / 2.0f;
						// 下地からの指定に変更するため
						aX = -aWidth / 2;
						aY = -aHeight / 2;
						com[ i ].pixelInset= new Rect( aX, aY, aWidth, aHeight );
						obj.m_TexRect[ i ] = com[ i ].pixelInset;
						com[ i ].pixelInset= new Rect( - ( aWidth / 2 ), - ( aHeight / 2 ), aWidth, aHeight );
						com[ i ].color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	///  レビューページを開く
	/// </summary>
	public static void OpenReviewPage()
	{
		// Android opens the Google Play page. On iOS, NativePlugin.isiOS7 picks between the
		// review-list address and the plain app page address.
		string url = string.Empty;
		// Google Playの場合
		if ( Application.platform == RuntimePlatform.Android ) 
		{
			url = "https://play.google.com/store/apps/details?id=[Bundle Identifier]";
		} 
		else if ( ! NativePlugin.isiOS7() ) 
		{
			string appId = "[App Store ID]";
			url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?" + "id=" + appId + "&onlyLatestVersion=true&pageNumber=0&" + "sortOrdering=1&type=Purple+Software";
		} 
		else 
		{
			string appId = "[App Store ID]";
			url = "itms-apps://itunes.apple.com/app/id" + appId;
		}
		
		if ( string.IsNullOrEmpty( url ) ) return;
		Application.OpenURL( url );
	}

	/// <summary>
	///  盆栽のレベルを設置する
	/// </summary>
	public static void SetGalviroLv( eUIID id, int index, int lv )
	{
		// Level 4 shows the "numMax" plate instead of a digit; any other level draws that single
		// digit on "numLV" and hides "numMax".
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// レベルに応じて画像を切り替える
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( lv == 4 )
			{
				for ( int i = 0;i < com.Length;i++ )
				{
					if ( com[ i ].name == "numLV" )
					{
						com[ i ].enabled = false;
					}
					if ( com[ i ].name == "numMax" )
					{
						com[ i ].enabled = true;
					}
				}
			}
			else if ( com != null )
			{
				for ( int i = 0;i < com.Length;i++ )
				{
					if ( com[ i ].name == "numLV" )
					{
						com[ i ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + lv ) as Texture2D;
						com[ i ].enabled = true;
					}
					if ( com[ i ].name == "numMax" )
					{
						com[ i ].enabled = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	///  図鑑情報に入手数をセットする。
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	/// <param name="galviro_num">小玉獲得数</param>
	/// <param name="onpu_num">獲得音符</param>
	public static void SetGalviroGetNum( eUIID id, int index, int galviro_num, int onpu_num )
	{
		// Two counters are drawn: the galviro count on num10 to num12 and the notes gained on
		// num20 to num25. Leading zeros are hidden and the last digit of each is left as it was.
		// For example, 45 notes shows "45" on num24 and num25.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{

				// 小玉獲得数
				int[] num = new int[ 6 ];
				num[ 0 ] = galviro_num / 100;
				num[ 1 ] = ( galviro_num % 100 ) / 10;
				num[ 2 ] = galviro_num % 10;
				bool isZero = false;
				if ( num[ 0 ] == 0 ) isZero = false;
				for ( int i = 0;i < 3;i++ )
				{
					for ( int j = 0;j < com.Length;j++ )
					{
						// テクスチャの更新
						if ( com[ j ].name == "num1" + i )
						{
							com[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
							// 最後(1桁目は)調査しない。
							if(i < 2)
							{
								if ( num[ i ] > 0 ) isZero = true;
								com[ j ].enabled = isZero;
							}
						}
					}
				}

				// 獲得音符
				num[ 0 ] = onpu_num / 100000;
				num[ 1 ] = ( onpu_num % 100000 ) / 10000;
				num[ 2 ] = ( onpu_num % 10000 ) / 1000;
				num[ 3 ] = ( onpu_num % 1000 ) / 100;
				num[ 4 ] = ( onpu_num % 100 ) / 10;
				num[ 5 ] = onpu_num % 10;
				isZero = false;
				if ( num[ 0 ] == 0 ) isZero = false;
				for ( int i = 0;i < 6;i++ )
				{
					for ( int j = 0;j < com.Length;j++ )
					{
						// テクスチャの更新
						if ( com[ j ].name == "num2" + i )
						{
							com[ j ].texture = Resources.Load ( "texture/ui07tx0003_zukanNum" + num[ i ] ) as Texture2D;
							// 1桁目は調査しない。
							if( i < 5 )
							{
								if ( num[ i ] > 0 ) isZero = true;
								com[ j ].enabled = isZero;
							}
						}
					}
				}

			}
		}
	}

	/// <summary>
	///  図鑑情報に入手フラッグをセットする。
	/// </summary>
	/// <param name="id">UIID</param>
	/// <param name="index">添え字</param>
	/// <param name="first">初入手か否か</param>
	public static void SetGalviroFirst( eUIID id, int index, bool first )
	{
		// Shows or hides every "new" child, not only the first.
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全ての構成オブジェクトに対して
			GUITexture[] com = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( com != null )
			{
				for ( int i = 0;i < com.Length;i++ )
				{
					// New情報の変更
					if ( com[ i ].name == c_BookNew )
					{
						com[ i ].enabled = first;
					}
				}
			}
		}
	}

	/// <summary>
	///  音符獲得数の表示
	/// </summary>
	public static void SetGetOnpuNum( eUIID id, int index, int num )
	{
		// Digits are shifted one slot right: digit i goes on num(i + 1), so num1 to num6 hold
		// digits and num0 is always hidden. When the first non-zero digit is met among the first
		// five, the slot just left of it gets the plus texture. For 250 the digits 0,0,0,2,5,0
		// land on num1 to num6, and num3 turns into "+", giving "+250".
		UIObj obj = FindUIObj( id, index );
		if ( obj != null )
		{
			// 全てのレンダリングテクスチャを確保
			GUITexture[] rt = obj.m_Obj.GetComponentsInChildren<GUITexture>();
			if ( rt != null )
			{
				int[] number = new int[ 7 ];
				number[ 0 ] = num / 100000;
				number[ 1 ] = ( num % 100000 ) / 10000;
				number[ 2 ] = ( num % 10000 ) / 1000;
				number[ 3 ] = ( num % 1000 ) / 100;
				number[ 4 ] = ( num % 100 ) / 10;
				number[ 5 ] = num % 10;

				bool is_zero = false;
				if ( number[ 0 ] == 0 ) is_zero = false;
				GUITexture aPlus = null;
				for ( int i = 0;i < 6;i++ )
				{
					for ( int j = 0;j < rt.Length;j++ )
					{
						if( rt[ j ].name == c_NumName + i )
						{
							// aPlus is whichever num(i) was met last, so the plus lands left of
							// the digit only when num(i) comes before num(i + 1) in the child
							// order.
							aPlus = rt[ j ];
							// 0だけは使用しないからね。
							if( rt[ j ].name == "num0" )
							{
								rt[ j ].enabled = false;
							}
						}
						if( rt[ j ].name == c_NumName + ( i + 1 ) )
						{
							// 数値描画
							rt[ j ].texture = Resources.Load ( "texture/galviro_num" + number[ i ] ) as Texture2D;
							// 全体をくるむ時1桁目は無視（初期値は0だから）
							if( i < 5 )
							{
								// プラスを考慮して描画する
								if ( number[ i ] > 0 )
								{
									// Only the first non-zero digit places a plus. For a number
									// below 10 that digit sits in the unguarded last slot, so no
									// plus is shown.
									if( is_zero == false )
									{
										aPlus.texture = Resources.Load ( "texture/galviro_numPlus" ) as Texture2D;
										aPlus.enabled = true;
									}
									is_zero = true;
								}
								rt[ j ].enabled = is_zero;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	///  「つづける」を展開させるためのページスライド動作
	/// </summary>
	public static void OpenMorePage()
	{
		// プロップ暗転系まわり
		SceneManager.NextSceneTitle();
		// クロスプロモを展開
		MelletiaAd.MoreClickURL();		
	}
	
	/// <summary>
	///  UIのタッチを再開する
	/// </summary>
	public static void TouchEnable()
	{
		Instance.m_TouchEnable = true;
	}

	/// <summary>
	///  UIのタッチを停止する
	/// </summary>
	public static void TouchDisable()
	{
		// Both toggles act on every panel at once. Pausing a single panel goes through
		// PushProcessState instead.
		Instance.m_TouchEnable = false;
	}
	
	// UIクラス
	private class UIObj
	{
		/// <summary>
		/// m_Obj is the instantiated copy of the prefab and is destroyed along with its entry;
		/// m_Name is the lookup key compared by every finder.
		/// </summary>
		public GameObject m_Obj;
		public string m_Name;
		public bool m_EnableDisp;
		public bool m_IsRenew;
		public Vector3 m_Position;
		public Vector3 m_Scale;
		/// <summary>
		/// The three registers are scratch storage for ExecProcessState. Title uses them as the
		/// blink flag, the period in sixtieths of a second and the timer. GetOnpuNum uses m_RegInt
		/// as a velocity and m_RegFloat as the panel's age in seconds.
		/// </summary>
		public bool m_RegBool;
		public float m_RegInt;
		public float m_RegFloat;
		/// <summary>
		/// Per-child baselines captured at creation in GetComponentsInChildren order. Update scales
		/// them each frame, and SetImage and the gauge code write into them to change sizes
		/// lastingly.
		/// </summary>
		public Rect[] m_TexRect;
		public Vector3[] m_TexPosition;
		public eProcessState m_ProcessState;
		public eProcessState m_BackProcessState;
		
		/// <summary>
		/// Targets and per-frame steps for Update's easing; the constructor starts the targets
		/// equal to the current values and the steps at zero.
		/// </summary>
		public Vector3 m_TargetPosition;
		public Vector3 m_ChangePosition;
		public Vector3 m_TargetScale;
		public Vector3 m_ChangeScale;

		public bool m_EnableStretchTex;
		public bool m_EnableStretchPos;
		public int m_Index;	// スタックした時の自分のインデックス番号
		/// <summary>
		/// Press timers for the zoom panel (slots 0 to 2) and the sound panel (slots 0 to 8); 12
		/// slots are allocated.
		/// </summary>
		public float[] m_TouchTime;	// タッチを押した時間	
		
		//
		// コンストラクタ
		//
		public UIObj( eUIID id, int index, bool enable_disp = true )
		{
			// An id at or past Max returns before anything is set, leaving every field at its
			// default.
			if ( id >= eUIID.Max )
			{
				return;
			}
			else
			{
				GameObject tmp = SceneManager.GetUIObj( (int)id );
				if ( tmp != null )
				{
					// The copy is placed at the manager's transform and made its child, so
					// destroying the manager's GameObject also takes every panel with it.
					m_Obj = Instantiate ( tmp, Instance.transform.position, Instance.transform.rotation ) as GameObject;
					ChangeLayerNum( m_Obj, 9 );	// GUILayerの影響を受けるので、レイヤーを一時的に切り替えておく
					m_Obj.transform.parent = Instance.transform;
					// The key joins the layout's array entry, "*" and the index, so the title at
					// index 0 is "ui00ly0000_title*0".
					m_Name = UIManager.m_BackGroundName[ (int)id ] + "*" + index;
					m_EnableDisp = enable_disp;
					m_IsRenew = false;
				    m_Index = index;
					// 座標の初期化
					m_Position = Vector3.zero;
					m_TargetPosition = m_Position;
					m_ChangePosition = Vector3.zero;
					m_Scale = Vector3.one;
					m_TargetScale = m_Scale;
					m_ChangeScale = Vector3.zero;

					// Both stretch modes start on, so insets and x follow the full screen rates
					// until SetStretchTex or SetStretchPos turns them off.
					m_EnableStretchTex = true;
					m_EnableStretchPos = true;
					// 座標と拡大率を反映させる
					m_Obj.transform.position = new Vector3( m_Position.x, m_Position.y, m_Position.z );
					m_Obj.transform.localScale = new Vector3( m_Scale.x, m_Scale.y, m_Scale.z );
					m_RegInt = 0;
					m_RegFloat = 0;
					m_TexRect = null;
					m_TexPosition = null;
					// プロセスステートの初期化
					m_ProcessState = eProcessState.Non;
					m_BackProcessState = eProcessState.Non;
					// テクスチャの取得
					GUITexture[] com = m_Obj.GetComponentsInChildren<GUITexture>();
					// The original pixelInset and localPosition of every GUITexture are saved
					// before the inset is rewritten, because Update rebuilds from these values
					// every frame.
					if ( com.Length > 0 )
					{
						m_TexRect = new Rect[ com.Length ];
						m_TexPosition = new Vector3[com.Length];
						float aWidth;
						float aHeight;
						for ( int i = 0;i < com.Length; i++ )
						{
							// 初期値を保存する
							m_TexPosition[ i ] = com[ i ].gameObject.transform.localPosition;
							m_TexRect[ i ] = com[ i ].pixelInset;
							// ゲージは一応別処理で計算する
							aWidth = m_TexRect[ i ].width * SceneManager.GetScreenRateWidth() * m_Scale.x;
							aHeight = m_TexRect[ i ].height * SceneManager.GetScreenRateHeight() * m_Scale.y;
							// Children named "gaugePlate" keep their original x and y and are only
							// resized, so they grow from their own corner. Every other child is
							// centred on its position. A 100 × 40 inset at a width rate of 1.5 and
							// a height rate of 1.0 becomes (−75, −20, 150, 40).
							if ( com[ i ].name == "gaugePlate" )
							{
								// サイズの計算方法を意図的に変更。下地からの指定になる。
								com[ i ].pixelInset = new Rect( m_TexRect[ i ].x, m_TexRect[ i ].y, aWidth, aHeight );
							}
							else
							{
								com[ i ].pixelInset = new Rect( - ( aWidth / 2 ), - ( aHeight / 2 ), aWidth, aHeight );
							}
							
						}
					}
					// タッチ処理
					m_TouchTime =  new float[ 12 ];
					Array.Clear( m_TouchTime, 0, 12 );
					// 言語が日本語じゃないよ
					if(SceneManager.IsLanguageJapan() == false)
					{
						// Outside Japanese, known layouts swap named children to their en_
						// textures. The counters stop a search once the expected number of
						// children has changed: two for the yes/no window, three for the galviro
						// count panel.
						int tmp_num = 0;
						if ( id == eUIID.UI00LY0004_WINDOW )
						{
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == c_YesButtonName )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui00tx0001_btnYes" ) as Texture2D;
									tmp_num++;
									if( tmp_num >= 2 ) break;
									
								}
								if ( com[ i ].name == c_NoButtonName )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui00tx0001_btnNo" ) as Texture2D;
									tmp_num++;
									if( tmp_num >= 2 ) break;
								}
							}
							
						}
						else if ( id == eUIID.UI09LY0000_KODAMANUM )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == "last" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui09tx0000_last" ) as Texture2D;
									tmp_num++;
									if( tmp_num >= 3 ) break;
								}
								if ( com[ i ].name == c_BookNew )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui09tx0000_new" ) as Texture2D;
									tmp_num++;
									if( tmp_num >= 3 ) break;
								}
								if ( com[ i ].name == "pop" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui09tx0000_pop" ) as Texture2D;
									tmp_num++;
									if( tmp_num >= 3 ) break;
								}
							}
						}
						else if ( id == eUIID.UI04LY0003_SHOPBONSAI )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == "midashi" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui04tx0001_shop_bonsai" ) as Texture2D;
									break;
								}
							}							
						}
						else if ( id == eUIID.UI04LY0004_SHOPSHOMOHIN )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == "midashi" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui04tx0001_shop_shomohin" ) as Texture2D;
									break;
								}
							}							
						}
						else if ( id == eUIID.UI05LY0004_SOLD )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == "btn" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui04tx0001_shop_itemSold" ) as Texture2D;
									break;
								}
							}
						}
						else if ( id == eUIID.UI04LY0000_LVPLATE )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == "plate" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_galviro_LvPlate" ) as Texture2D;
									break;
								}
							}	
						}
						else if ( id == eUIID.UI06LY0001_PER )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "plate" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui06tx0002_zukan_per" ) as Texture2D;
									break;
								}
							}
						}
						else if ( id == eUIID.UI00LY0000_TITLE )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "tree" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_galviro_title_tree" ) as Texture2D;
									break;
								}
							}
						}
						else if(id == eUIID.UI01LY0002_BTNBOOK )
						{
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "btn" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui01tx0000_btnBook" ) as Texture2D;
									break;
								}
							}
						}
						else if(id == eUIID.UI01LY0001_BTNFARM )
						{
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "btn" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui01tx0000_btnFarm" ) as Texture2D;
									break;
								}
							}
						}
						else if(id == eUIID.UI01LY0000_BTNSHOP )
						{
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "btn" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui01tx0000_btnShop" ) as Texture2D;
									break;
								}
							}
						}
						else if(id == eUIID.UI01LY0003_BTNTUTORIAL )
						{
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "btn" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui01tx0000_btnTutorial" ) as Texture2D;
									break;
								}
							}
						}
						else if ( id == eUIID.UI06LY0003_ZUKANINFO )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "info" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui07tx0003_zukanInfo" ) as Texture2D;
									break;
								}
							}
						}
						else if ( id == eUIID.UI12LY0000_BONLVUP )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								// プレビュー画像の変更
								if ( com[ i ].name ==  "text" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui10tx0006_BonLvText" ) as Texture2D;
								}
								if ( com[ i ].name ==  "lvup" )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui10tx0005_BonLevelup" ) as Texture2D;
								}
							}
						}
						else if ( id == eUIID.UI11LY0000_CATCH )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == c_BookNew )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui10tx0004_newspc" ) as Texture2D;
									break;
								}
							}	
						}
						else if ( id == eUIID.UI11LY0000_KLVUP )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == c_BookNew )
								{
									com[ i ].texture = Resources.Load ( "texture/en_ui10tx0004_levelup" ) as Texture2D;
									break;
								}
							}	
						}
					}
					else
					{
						// In Japanese only the level-up panel changes texture, putting the
						// Japanese level-up art on its "new" child.
						if ( id == eUIID.UI11LY0000_KLVUP )
						{
							// 全てのレンダリングテクスチャを確保
							for ( int i = 0;i < com.Length;i++ )
							{
								if ( com[ i ].name == c_BookNew )
								{
									com[ i ].texture = Resources.Load ( "texture/ui10tx0004_levelup" ) as Texture2D;
									break;
								}
							}	
						}
					}
					
					
				}
			}
		}
	}

	// GUIクラス
	private class GUIObj
	{
		public eGUIID m_GUIID;
		public string m_Message;
		public bool m_EnableDisp;

		public float m_PosX;
		public float m_PosY;
		public float m_Width;
		public float m_Height;
		
		public eGuiProcessState m_ProcessState;
		
		//
		// コンストラクタ
		//
		public GUIObj( eGUIID id, string message, float x, float y, float w, float h, eGuiProcessState p_state, bool enable_disp = true )
		{
			if ( id >= eGUIID.Max )
			{
				return;
			}
			else
			{
				m_GUIID = id;
				m_Message = message;
				m_EnableDisp = enable_disp;

				m_PosX = x;
				m_PosY = y;
				m_Width = w;
				m_Height = h;

				m_ProcessState = p_state;
			}
		}
	}

	// UIの破棄リクエスト
	private class DeleteUI
	{
		/// <summary>
		/// A queued removal, matched by id and index in RemoveDeleteUI and carried out by
		/// DelayDeleteUIObj at the end of Update.
		/// </summary>
		public eUIID m_UIID;
		public int m_Index;
		public DeleteUI( eUIID id, int index )
		{
			if ( id >= eUIID.Max )
			{
				return;
			}
			else
			{
				m_UIID = id;
				m_Index = index;
			}
		}
	}
}
