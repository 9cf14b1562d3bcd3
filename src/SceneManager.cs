/*
 * Acts as the single scene controller. On Start it fixes the frame rate and derives screen scale
 * ratios from the inspector design size. It then builds one child GameObject per manager component
 * under the singleton, and resets the many per-session fields to known starting values. Each
 * frame, Update recomputes the screen rates, runs the handler for the main state held by
 * m_StateManager, and freezes the game once quitting is allowed. Focus, pause and quit events
 * write the save data only while m_EnableSave is true. The static tutorial and image-index helpers
 * reach m_SaveData and m_StateManager through the singleton Instance, so m_StateManager must
 * already exist when they run (Start creates it).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// シーンを切り替えるクラス
/// </summary>
public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {
	public const float c_Version = 0.72f;

	private const float	c_SaveVersion		= 1.003f;
	private const float	c_SaveVersion031	= 0.31f;	// 0.31 Version
	private const float	c_SaveVersion032	= 0.32f;	// 0.32 Version
	private const float	c_SaveVersion033	= 0.33f;	// 0.33 Version

	private const string c_ClassName			= "SceneManager";
	private const string c_SaveDataName		    = "save.bin";
	public	const string c_VoiceDataName		= "voice_data.bin";
	private const string c_GeneratePointDataName = "GPD";

	private const int	c_SaveAlign						= 16;

	public	const float	c_SpuitGaugeMax					= 100.0f;
	public	const float	c_TankGaugeMax					= 100.0f;
	public	const float	c_LeafGaugeMax					= 100.0f;
	public	const float	c_ZoomGaugeMax					= 100.0f;
	public	const float	c_SoundGaugeMax					= 100.0f;
	private	const float	c_EnableSearchSec				= 0.5f;
	private	const float	c_EnableGetGalviroInterval		= 0.5f;
	public	const int	c_BookPageGalviroNum				= 6;
	public	const int	c_BookGalviroMax					= 30;
	public	const int	c_ShopPageBonsaiNum				= 3;
	public	const int	c_ShopPageConsumableNum			= 3;
	/// <summary>
	/// Its value of 21 equals c_ExistBonsaiGoodsNum.
	/// </summary>
	public	const int	c_ShopStartConsumableIndex		= 21;



	/// <summary>
	/// These are byte flag values, 0 for off and 1 for on.
	/// </summary>
	private const byte	c_Disable						= 0;
	private	const byte	c_Enable						= 1;

	private	const byte	c_ExistSpuitNum					= 3;	// スポイトで取れるアイテムの最大数
	private	const int	c_ExistItemNum					= 30;	// 落ちているアイテムの最大数
	private const int	c_ExistGalviroNum				= 33;	// 生えているコダマの最大数
	public	const int	c_ExistBonsaiGoodsNum			= 21;	// 木に生やせるアイテムの最大数
	public	const int	c_ExistConsumableGoodsNum		= 10;	// 消費アイテムの最大数

	private	const float	c_CalcCameraDistance			= 362.0f;
	private	const float	c_CalcCameraFov					= 40.0f;
	private	const float	c_CalcCameraNearClip			= 20.0f;
	private	const float	c_CalcCameraFarClip				= 2000.0f;
	/// <summary>
	/// Declared as an instance field rather than const because C# cannot make a Vector3 constant.
	/// Each instance therefore holds its own writable copy, even though the c_ prefix suggests a
	/// constant.
	/// </summary>
	private UnityEngine.Vector3 c_CalcCameraPosition	= new UnityEngine.Vector3(0.0f, 37.0f, 347.0f);
	private UnityEngine.Vector3 c_CalcCameraRotation	= new UnityEngine.Vector3(344.0f, 180.0f, 0.0f);
	
	private	const float	c_SetCameraDistanceSmall		= 362.0f;
	private	const float	c_SetCameraLookAtY				= 100.0f;

	private Vector3 c_SetCameraLookAt					= new Vector3(0.0f, 110.0f, -1.0f);
	private Vector3 c_SetCameraRotate					= new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// The z component is built from a const at compile time: 362 + 785 = 1147. Because the field
	/// is public and not readonly, other code can overwrite it at run time.
	/// </summary>
	public Vector3 c_BackGroundFixPosition				= new Vector3(0.0f, -347.0f, c_SetCameraDistanceSmall + 785.0f);

	/// <summary>
	/// Start copies this value into m_CameraZoomIn. At 200 it is nearer than c_CalcCameraDistance
	/// (362), which becomes m_CameraZoomOut.
	/// </summary>
	private	const float	c_SetCameraDistanceBig			= 200.0f;
	private	const float	c_SetCameraRotateXBig			= 350.0f;

	private	int		m_DodekaRate							= 2;

	private	const int	c_DayTime_Start					= 7;
	private	const int	c_Evening_Start					= 16;
	private	const int	c_Night_Start					= 19;


	/// <summary>
	/// Unity layer indices. 0 is the built-in Default layer, and the others fall in the 8 and above
	/// range that Unity leaves for user-defined layers.
	/// </summary>
	public	const int	c_LayerDefault					= 0;
	public	const int	c_LayerUIFront					= 8;
	public	const int	c_LayerUIBack					= 9;
	public	const int	c_Layer3DText					= 10;
	public	const int	c_LayerFade						= 11;
	public	const int	c_LayerMarquee					= 12;
	
	private	const int	c_InitGalviroPoint				= 0;
	private	const int	c_PresentationGalviroPoint		= 10000;
	/// <summary>
	/// Upper limit for the galviro point count.
	/// </summary>
	private static int c_GalviroPntMax					= 999999;

	private	const float	c_EnableFlicNum					= 20;

	private	const long	c_TankHourMax					= 8;
	private	const long	c_TankMinMax					= 0;
	private	const long	c_TankSecMax					= 0;

	private	const byte	c_TipsMax						= (byte)100;


	private	const float	c_VoiceOutputLevel				= 50.0f;
	private	const float	c_SeOutputLevel					= 1.0f;
	private	const float	c_BgmOutputLevel				= 0.5f;
	private	const float	c_JingleOutputLevel				= 0.5f;
	private	const float	c_MasterOutputLevel				= 0.5f;

	/// <summary>
	/// Start sets m_ImgIndex to 30000, and GetImgIndex hands out indices counting up from there.
	/// c_ImgIndexEnd sits 100 above that, at 30100.
	/// </summary>
	private	const int	c_ImgIndexStart					= 30000;
	private	const int	c_ImgIndexEnd					= 100 + c_ImgIndexStart;

	// ユーザー情報
	[SerializeField]
	public	int		m_FixWidth;					// 開発で使用した解像度
	/// <summary>
	/// Start reads these two values crosswise when m_IsPortrait is set: m_FixHeight becomes the
	/// design width and m_FixWidth the design height. Example: a 960x540 setup with m_IsPortrait on
	/// is handled as 540 wide by 960 high.
	/// </summary>
	[SerializeField]
	public	int		m_FixHeight;
	[SerializeField]
	public	bool	m_IsPortrait;
	[SerializeField]
	public	bool	m_IsDownBanner;
	[SerializeField]
	public	bool	m_ExistBanner;
	[SerializeField]
	public	bool	m_RelDebug;					// リリースバージョンに埋め込んでも良いデバッグ関数を呼ぶフラグ
	[SerializeField]
	public	bool	m_ForceLanguageEn;			// 端末の設定に依らず、英語を強制する
	[SerializeField]
	public	int		m_WallPaperError;			// 壁紙のエラー番号
	[SerializeField]
	public	GameObject	m_Ad;					// 広告
	[SerializeField]
	public	GameObject	m_Nend;					// 広告枠
	[SerializeField]
	public	Font[]	m_Font;						// フォント情報
	[SerializeField]
	public	GameObject[] m_Chara;				// キャラ情報
	[SerializeField]
	public	GameObject[] m_Item;				// アイテム情報
	[SerializeField]
	public	GameObject[] m_Bg;					// 背景情報
	[SerializeField]
	public	GameObject[] m_Accessory;			// アクセサリ
	[SerializeField]
	public	Animation[] m_CharaAnimation;		// キャラアニメ情報
	[SerializeField]
	public	Animation[] m_ItemAnimation;		// アイテムアニメ情報
	[SerializeField]
	public	Animation[] m_BgAnimation;			// 背景アニメ情報
	[SerializeField]
	public	GameObject[] m_UI;					// UI情報
	[SerializeField]
	public	AudioClip[] m_SE;					// SE情報
	[SerializeField]
	public	AudioClip[] m_BGM;					// BGM情報
	[SerializeField]
	public	AudioClip[] m_JINGLE;				// JINGLE情報
	[SerializeField]
	public	Texture2D[] m_Tex2D;				// テクスチャ2D情報

	private bool m_IsFirstStarting;				// 初回起動かどうかのフラグ
	/// <summary>
	/// Start sets the two rate fields to 1.0 before anything else touches them.
	/// </summary>
	private float m_ScreenRateWidth;
	private float m_ScreenRateHeight;
	private float m_ScreenRealRateWidth;
	private float m_ScreenRealRateHeight;
	private float m_ScreenWidth;
	private float m_ScreenHeight;
	/// <summary>
	/// Start fills both fields from the design size and the real screen size. Each holds a length
	/// in pixels, not a ratio; see the worked example in Start.
	/// </summary>
	private float m_Screen16x9RateWidth;
	private float m_Screen16x9RateHeight;

	// 内部情報
	private StateManager m_StateManager;		// ステートマネージャ
	/// <summary>
	/// Each of these holds a child GameObject that Start creates and parents under the singleton.
	/// The matching manager component is attached to that child, not to this object.
	/// </summary>
	private GameObject m_DebugManager;			// デバッグマネージャ
	private GameObject m_FileManager;			// ファイル管理クラス
	private GameObject m_CameraManager;			// カメラマネージャ
	private GameObject m_UIBackCameraManager;	// UIBackカメラマネージャ
	private GameObject m_FadeCameraManager;		// フェードカメラマネージャ
	private GameObject m_TextCameraManager;		// テキストカメラマネージャ
	private GameObject m_MarqueeCameraManager;	// テロップカメラマネージャ
	private GameObject m_LightManager;			// ライトマネージャ
	private GameObject m_UIManager;				// UIマネージャ
	private GameObject m_CharacterManager;		// キャラマネージャ
	private GameObject m_ItemManager;			// アイテムマネージャ
	private GameObject m_BackGroundManager;		// 背景マネージャ
	private GameObject m_TextManager;			// テキストマネージャ
	private GameObject m_FadeManager;			// フェードマネージャ
	private GameObject m_MarqueeManager;		// テロップマネージャ
	private GameObject m_TapManager;			// タップ管理クラス
	private GameObject m_SoundManager;			// サウンドマネージャ
	private GameObject m_NativePlugin;			// ネイティブプラグイン
	private GameObject m_StoreManager;			// ストアマネージャ

	/// <summary>
	/// These three arrays get one int per ID, sized by each manager's ID count. Start allocates
	/// them and leaves every element at 0.
	/// </summary>
	private int[]	m_CharacterNum;
	private int[]	m_ItemNum;
	private int[]	m_BackGroundNum;
	private int		m_RecState;

	private byte[]						m_UVAnimScriptData;			// UVアニメ情報


	/// <summary>
	/// Set when CheckApplicationQuit first reports true. From then on Update returns at once.
	/// Nothing here clears it again except Start.
	/// </summary>
	private bool			m_IsEnd;

	/// <summary>
	/// The static tutorial helpers read and write tutorial_step in this save data through the
	/// singleton. TutorialStart rebuilds the whole structure with InitSaveData but carries over
	/// butterfly_net_capture_num.
	/// </summary>
	private	SAVE_DATA		m_SaveData;
	private int[]			m_RegInt;
	private float[]			m_RegFloat;

	/// <summary>
	/// Start sets this to eSceneState.Cultivate. TutorialStart overwrites it with the state
	/// manager's current main state.
	/// </summary>
	private eSceneState		m_NextScene;

	private int				m_DescriptionState;
	private CharacterManager.eCharaID	m_PlayGalviroId;
	private CharacterManager.eCharaID	m_SelectGalviroId;
	
	private GameObject		m_MelletiaBannerView;
	private GameObject		m_GalviroAdManage;			// コダマ広告

	private List<GenerateData>		m_GenerateData;
	private int						m_CharacterID;
	private CharacterManager.eAnimID m_CharacterAnimID;
	private byte					m_BonsaiLevel;
	private byte					m_TimeZone;
	private bool					m_BonsaiLvUpFlg;
	private bool					m_EnableZoom;
	private bool					m_EnableMoveY;
	private int						m_EchoID;
	
	private int						m_ReservedItem;
	private int						m_SpuitMax;
	private	SpuitInfo.BODY[]		m_SpuitInfo;
	private int						m_BonsaiMax;
	private	BonsaiInfo.BODY[]		m_BonsaiInfo;
	private int						m_GalviroMax;
	private	GalviroInfo.BODY[]		m_GalviroInfo;
	private int						m_ItemMax;
	private	ItemInfo.BODY[]			m_ItemInfo;
	/// <summary>
	/// Start builds these as 10 by 6 jagged tables. Only m_GenMaxRate gets a third level of 3 ints
	/// per cell. The innermost m_GenRateInfo arrays are left null here, so m_GenRateInfo[z][y] must
	/// be assigned before it is indexed.
	/// </summary>
	private int[][][]				m_GenMaxRate;
	private int[][]					m_GenRateNum;
	private	GenerationRate.BODY[][][] m_GenRateInfo;
	private	GenerationRate.BODY[]	m_GenRateData;
	private GEN_POINT[]				m_GenPointData;
	private int						m_GenGalviroMax;
	private int						m_GenInsectPestMax;
	private int						m_GenGalviroTotalMax;
	private int						m_GenInsectPestTotalMax;
	private List<FallData>			m_FallData;
	private bool					m_EnableSave;
	private List<RemoveGalviroData>	m_RemoveGalviroData;
	
	private int						m_NowGalviroPoint;
	private int						m_TargetGalviroPoint;
	private int						m_ChangeGalviroPoint;
	private float					m_NowRotAngleY;
	private float					m_TargetRotAngleY;
	private float					m_ChangeRotAngleY;
	private float					m_NowLookAtY;
	private float					m_TargetLookAtY;
	private float					m_ChangeLookAtY;
	private float					m_NowA;
	private float					m_TargetA;
	private float					m_ChangeA;
	private float					m_NowB;
	private float					m_TargetB;
	private float					m_ChangeB;
	
	private int						m_ShopBonsaiIndex;
	private int						m_ShopBonsaiIndexMax;
	private int[]					m_ShopBonsaiGoods;
	private int						m_ShopConsumableIndex;
	private int						m_ShopConsumableIndexMax;
	private int[]					m_ShopConsumableGoods;
	private int						m_GetGalviroPoint;
	
	/// <summary>
	/// Start creates both lists empty, so they are never null after Start.
	/// </summary>
	private List<HitInfo>			m_HitInfo;
	private int						m_LockOnIndex;

	private List<TankData>			m_TankData;
	
	private float					m_MusicalScale;
	private float					m_AddMusicalScale;
	private bool					m_IsPlusMusicalScale;
	private bool					m_IsOpenEchoBook;
	private float					m_ListGalviroPositionX;
	private int						m_ListStartShopBonsaiIndex;
	private int						m_ListStartShopGoodsIndex;
	private float					m_ListShopBonsaiPositionX;
	private float					m_ListShopGoodsPositionX;
	
	private PlayScriptManager		m_PlayScript;
	private byte[]					m_PlayScriptData;
	private int						m_PlayMax;
	private PlayInfo.BODY[]			m_PlayInfo;
	private int						m_PlayID;
	private int						m_ReadLocationPlayScript;
	private float					m_ResultPlayLoadTime;
	private int						m_PlaySex;

	private bool					m_IsOnZoomCamera;
	private bool					m_IsOnZoomBarCamera;
	
	private int						m_BonsaiMode;
	private int						m_GalviroSearchMode;
	private int						m_GalviroObtainMode;
	private float					m_GalviroObtainWaitTime;
	private bool					m_GalviroCatchUp;
	private int						m_GalviroObtainID;
	private int						m_GalviroObtainIndex;
	private bool					m_GalviroDodeka;
	private bool					m_EnableAppearGalviro;
	private float					m_AppearGalviroTime;
	private int						m_AppearGalviroMax;
	/// <summary>
	/// These start at 200 for zoom-in and 362 for zoom-out, so zooming in brings the camera closer.
	/// </summary>
	private float					m_CameraZoomIn;
	private float					m_CameraZoomOut;
	private float					m_GetNoteInterval;
	
	private int						m_ShopSearchMode;
	private int						m_EchoSearchMode;
	
	private bool					m_IsOnBarSoundSE;
	private bool					m_IsOnBarSoundBGM;
	private bool					m_IsOnBarSoundMaster;
	/// <summary>
	/// Being static, this flag is shared by every instance and is not reset in Start.
	/// </summary>
	private static bool				m_IsOnpuSeFlg;
	
	private int						m_DownLoadWallPaperNo;
	
	private float					m_JingleAlertTime;
	
	/// <summary>
	/// Holds the next free image index. GetImgIndex returns it and then advances it.
	/// </summary>
	private int						m_ImgIndex;
	
	private int						m_TutorialSubStep;
	private int						m_NextTutorialSubStep;
	private float					m_TutorialWaitTime;

	private int						m_WallPaperSaveKind;
	private float					m_WallPaperSaveWaitTime;
	
	private	int						m_EchoTalkAnimationIndex;
	private bool					m_IsLanguageJapan;
	private float					m_ScreenDPI;
	/// <summary>
	/// Start gives this a random value from 3 to 10; see the cast note there.
	/// </summary>
	private	int						m_InterstitialCount;
	private int						m_SetyouzaiLv;

	private int						m_AppliExit;
	
	//	Start is called just before any of the Update methods is called the first time.
	void Start() {
		// 表示フレーム数を設定
		Application.targetFrameRate = 60;
		
		// Cleared here so that Update processes states until a quit is allowed.
		m_IsEnd = false;
		
		// 初起動フラグオフ
		m_IsFirstStarting = false;
		
		m_ScreenRateWidth = 1.0f;
		m_ScreenRateHeight = 1.0f;

		// Each branch pairs the screen sides with the design sizes as CalcScreenRate does, which
		// recomputes these values every frame.
		if (m_IsPortrait) {
			m_ScreenWidth = m_FixHeight;
			m_ScreenHeight = m_FixWidth;
		} else {
			m_ScreenWidth = m_FixWidth;
			m_ScreenHeight = m_FixHeight;
		}
		// This ratio maps fixed design units to real pixels. Example: 1920 px over a 960 base
		// gives 2.0. A zero m_FixWidth or m_FixHeight makes it infinite.
		m_ScreenRealRateWidth = UnityEngine.Screen.width / m_ScreenWidth;
		m_ScreenRealRateHeight = UnityEngine.Screen.height / m_ScreenHeight;

		// Worked example: a landscape design of 960x540 on a 2340x1080 screen gives a width of
		// 960*1080/540 = 1920 and a height of 540*2340/960 = 1316.25. The design size is scaled to
		// the screen's height and width in turn.
		m_Screen16x9RateWidth = (m_ScreenWidth * UnityEngine.Screen.height) / m_ScreenHeight;
		m_Screen16x9RateHeight = (m_ScreenHeight * UnityEngine.Screen.width) / m_ScreenWidth;

		// ステートマネージャを生成
		m_StateManager = new StateManager();
		
		// ネイティブプラグインのオーディオ再生を設定する
		NativePlugin.setAudioPlay();
		
		// ファイル管理クラスを生成
		m_FileManager = new GameObject("FileManager");
		// Every manager below follows the same three steps: create a GameObject named after the
		// component, parent it under the singleton's transform, then attach the component.
		// AddComponent on an active object runs the component's Awake immediately, so the managers
		// come up in the order written here.
		if (m_FileManager != null) {
			m_FileManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_FileManager.AddComponent<FileManager>();
		}
		
		// カメラマネージャを生成
		m_CameraManager = new GameObject("CameraManager");
		if (m_CameraManager != null) {
			m_CameraManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_CameraManager.AddComponent<CameraManager>();
		}
	
		// UIカメラマネージャを生成
		m_UIBackCameraManager = new GameObject("UIBackCameraManager");
		if (m_UIBackCameraManager != null) {
			m_UIBackCameraManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_UIBackCameraManager.AddComponent<UIBackCameraManager>();
		}
	
		// フェードカメラマネージャを生成
		m_FadeCameraManager = new GameObject("FadeCameraManager");
		if (m_FadeCameraManager != null) {
			m_FadeCameraManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_FadeCameraManager.AddComponent<FadeCameraManager>();
		}
	
		// テキストカメラマネージャを生成
		m_TextCameraManager = new GameObject("TextCameraManager");
		if (m_TextCameraManager != null) {
			m_TextCameraManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_TextCameraManager.AddComponent<TextCameraManager>();
		}

		// マルキーカメラマネージャを生成
		m_MarqueeCameraManager = new GameObject("MarqueeCameraManager");
		if (m_MarqueeCameraManager != null) {
			m_MarqueeCameraManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_MarqueeCameraManager.AddComponent<MarqueeCameraManager>();
		}
	
		// ライトマネージャを生成
		m_LightManager = new GameObject("LightManager");
		if (m_LightManager != null) {
			m_LightManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_LightManager.AddComponent<LightManager>();
		}
	
		// UIマネージャを生成
		m_UIManager = new GameObject("UIManager");
		if (m_UIManager != null) {
			m_UIManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_UIManager.AddComponent<UIManager>();
		}
	
		// キャラマネージャを生成
		m_CharacterManager = new GameObject("CharacterManager");
		if (m_CharacterManager != null) {
			m_CharacterManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_CharacterManager.AddComponent<CharacterManager>();
		}
	
		// アイテムマネージャを生成
		m_ItemManager = new GameObject("ItemManager");
		if (m_ItemManager != null) {
			m_ItemManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_ItemManager.AddComponent<ItemManager>();
		}
		
		// 背景マネージャを生成
		m_BackGroundManager = new GameObject("BackGroundManager");
		if (m_BackGroundManager != null) {
			m_BackGroundManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_BackGroundManager.AddComponent<BackGroundManager>();
		}
	
		// テキストマネージャを生成
		m_TextManager = new GameObject("TextManager");
		if (m_TextManager != null) {
			m_TextManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_TextManager.AddComponent<TextManager>();
		}
	
		// タップマネージャを生成
		m_TapManager = new GameObject("TapManager");
		if (m_TapManager != null) {
			m_TapManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_TapManager.AddComponent<TapManager>();
		}
	
		// フェードマネージャを生成
		m_FadeManager = new GameObject("FadeManager");
		if (m_FadeManager != null) {
			m_FadeManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_FadeManager.AddComponent<FadeManager>();
		}
	
		// テロップマネージャを生成
		m_MarqueeManager = new GameObject("MarqueeManager");
		if (m_MarqueeManager != null) {
			m_MarqueeManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_MarqueeManager.AddComponent<MarqueeManager>();
		}
		
		// デバッグマネージャを生成
		m_DebugManager = new GameObject("DebugManager");
		if (m_DebugManager != null) {
			m_DebugManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_DebugManager.AddComponent<DebugManager>();
		}
		
		// サウンドマネージャを生成
		m_SoundManager = new GameObject("SoundManager");
		if (m_SoundManager != null) {
			m_SoundManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_SoundManager.AddComponent<SoundManager>();
		}
		
		// ネイティブプラグインを生成
		m_NativePlugin = new GameObject("NativePlugin");
		if (m_NativePlugin != null) {
			m_NativePlugin.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_NativePlugin.AddComponent<NativePlugin>();
		}
		
		// ストアマネージャを生成
		m_StoreManager = new GameObject("StoreManager");
		if (m_StoreManager != null) {
			m_StoreManager.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;
			m_StoreManager.AddComponent<StoreManager>();
		}
		// Passes RestoreCallBack as a delegate bound to this instance. The StoreManager object has
		// already been created just above.
		StoreManager.SetRestoreCB(RestoreCallBack);

		// Each array length comes from the manager's ID count at this moment. If an ID count
		// changes later, these arrays do not grow with it.
		m_CharacterNum = new int[CharacterManager.GetCharaIDMax()];
		m_ItemNum = new int[ItemManager.GetItemIDMax()];
		m_BackGroundNum = new int[BackGroundManager.GetBgIDMax()];

		for (int i = 0; i < CharacterManager.GetCharaIDMax(); ++i) {
			m_CharacterNum[i] = 0;
		}
		
		for (int i = 0; i < ItemManager.GetItemIDMax(); ++i) {
			m_ItemNum[i] = 0;
		}

		for (int i = 0; i < BackGroundManager.GetBgIDMax(); ++i) {
			m_BackGroundNum[i] = 0;
		}

		// The int and float arrays each get four slots, all starting at zero.
		m_RegInt = new int[4];
		m_RegFloat = new float[4];

		// Cultivate is the first scene queued before any state code runs.
		m_NextScene = eSceneState.Cultivate;

		m_DescriptionState = 0;

		m_PlayGalviroId = CharacterManager.eCharaID.NP01_GALVIRO;
		// The selected ID starts at eCharaID.Max, and the played ID starts at NP01_GALVIRO.
		m_SelectGalviroId = CharacterManager.eCharaID.Max;

	
		m_EchoID = 0;

		m_MelletiaBannerView = null;

		m_GenerateData = null;
		// Both lists are replaced with fresh empty ones, so data from an earlier run of Start is
		// dropped.
		m_GenerateData = new List<GenerateData>();

		m_FallData = null;
		m_FallData = new List<FallData>();

		m_CharacterID = 0;
		m_CharacterAnimID = CharacterManager.eAnimID.TOUJOU;
		
		m_BonsaiLevel = 1;
		m_TimeZone = 0;
		m_EnableZoom = false;
		m_EnableMoveY = false;
		
		m_ReservedItem = 0;
		m_SpuitMax = 0;
		m_SpuitInfo = null;
		m_BonsaiMax = 0;
		m_BonsaiInfo = null;
		m_GalviroMax = 0;
		m_GalviroInfo = null;
		m_ItemMax = 0;
		m_ItemInfo = null;
		m_GenMaxRate = null;
		m_GenRateNum = null;
		m_GenRateInfo = null;
		
		// The jagged tables run from index [0][0] to [9][5]. For example, m_GenMaxRate[9][5][2] is
		// the last valid element.
		m_GenMaxRate = new int[10][][];
		m_GenRateNum = new int[10][];
		m_GenRateInfo = new GenerationRate.BODY[10][][];
		for (int z = 0; z < 10; ++z) {
			m_GenMaxRate[z] = new int[6][];
			m_GenRateNum[z] = new int[6];
			m_GenRateInfo[z] = new GenerationRate.BODY[6][];
			for (int y = 0; y < 6; ++y) {
				m_GenMaxRate[z][y] = new int[3];
			}
		}
		
		m_GenRateData = null;
		m_GenPointData = null;
		m_GenGalviroMax = 0;
		m_GenInsectPestMax = 0;
		m_GenGalviroTotalMax = 0;
		m_GenInsectPestTotalMax = 0;
		
		// Saving stays off from here, so the focus, pause and quit handlers write nothing until
		// other code sets this to true.
		m_EnableSave = false;
		
		m_RemoveGalviroData = null;
		m_RemoveGalviroData = new List<RemoveGalviroData>();
		
		m_NowGalviroPoint = 0;
		m_TargetGalviroPoint = 0;
		m_ChangeGalviroPoint = 0;

		m_NowRotAngleY = 0.0f;
		m_TargetRotAngleY = 0.0f;
		m_ChangeRotAngleY = 0.0f;
		m_NowLookAtY = 0.0f;
		m_TargetLookAtY = 0.0f;
		m_ChangeLookAtY = 0.0f;
		
		m_NowA = 0.0f;
		m_TargetA = 0.0f;
		m_ChangeA = 0.0f;
		m_NowB = 0.0f;
		m_TargetB = 0.0f;
		m_ChangeB = 0.0f;

		m_ShopBonsaiIndex = 0;
		m_ShopBonsaiIndexMax = 0;
		m_ShopBonsaiGoods = null;
		m_ShopConsumableIndex = 0;
		m_ShopConsumableIndexMax = 0;
		m_ShopConsumableGoods = null;
		m_GetGalviroPoint = 0;

		m_HitInfo = new List<HitInfo>();
		m_LockOnIndex = 0;
		
		m_TankData = new List<TankData>();
		
		m_MusicalScale = 0.0f;
		m_AddMusicalScale = 1.0f;
		m_IsPlusMusicalScale = true;
		m_IsOpenEchoBook = false;
		
		m_ListGalviroPositionX = 0.0f;
		
		m_ListStartShopBonsaiIndex = 0;
		m_ListStartShopGoodsIndex = 0;
		m_ListShopBonsaiPositionX = 0.0f;
		m_ListShopGoodsPositionX = 0.0f;
		
		m_PlayScript = null;
		m_PlayScriptData = null;
		m_PlayMax = 0;
		m_PlayInfo = null;
		m_PlayID = 0;
		m_ReadLocationPlayScript = 0;
		m_ResultPlayLoadTime = 0.0f;
		m_PlaySex = 0;

		m_IsOnZoomCamera = false;
		m_IsOnZoomBarCamera = false;
		
		m_BonsaiMode = 0;
		m_GalviroSearchMode = 0;
		m_GalviroObtainMode = 0;
		m_GalviroObtainWaitTime = 0.0f;
		m_GalviroObtainID = 0;
		// Zoom-in starts at the closer distance of 200, and zoom-out starts at 362.
		m_CameraZoomIn = c_SetCameraDistanceBig;
		m_CameraZoomOut = c_CalcCameraDistance;
		m_GetNoteInterval = 0.0f;
		
		m_ShopSearchMode = 0;
		m_EchoSearchMode = 0;

		m_IsOnBarSoundSE = false;
		m_IsOnBarSoundBGM = false;
		m_IsOnBarSoundMaster = false;
		
		m_DownLoadWallPaperNo = 0;
		
		m_JingleAlertTime = 0.0f;
		
		// The first index GetImgIndex returns is 30000.
		m_ImgIndex = c_ImgIndexStart;
		
		m_TutorialSubStep = 0;
		m_NextTutorialSubStep = 0;
		m_TutorialWaitTime = 0.0f;
		
		m_WallPaperSaveKind = 0;	// 保存なし
		m_WallPaperSaveWaitTime = 0.0f;
		
		m_EchoTalkAnimationIndex = 0;
		
		m_IsLanguageJapan = true;
		m_ScreenDPI = 0.0f;
		
		m_AppliExit = 0;

		// Random.Range with float arguments returns a value from 3.0 up to 10.0 inclusive. The int
		// cast truncates it, giving 3 to 9 almost always, and 10 only when exactly 10.0 is
		// returned.
		m_InterstitialCount = (int)UnityEngine.Random.Range(3.0f, 10.0f);

		// The limit uses the real screen size in pixels, not the design size.
		TapManager.SetLimitPosition(Screen.width, Screen.height);
	}
	
	// 全てのUpdateが呼ばれた後に呼ばれるメソッド
	void LateUpdate() {}
	// Updateより後に呼ばれるメソッド
	void FixedUpdate() {}
	// フレーム毎に呼ばれるメソッド
	void Update () {
		// After the quit path has run, no more state processing happens, and Time.timeScale stays
		// at 0.
		if (m_IsEnd) {
			return;
		}

		// Runs before the state handler, so that handler sees this frame's screen rates.
		CalcScreenRate();
		// The state manager stores the main state as an int, and this cast maps it back onto
		// eSceneState.
		CheckSceneState((eSceneState)m_StateManager.GetMainState());

		// アプリを閉じる許可が出たら
		if (CheckApplicationQuit() == true) {
			// ゲームを停止させる
			Time.timeScale = 0.0f;
			// A timeScale of 0 stops time-scaled updates. m_IsEnd makes every later Update return
			// immediately.
			m_IsEnd = true;
		}
	}

	/// <summary>
	/// アプリケーションがフォーカスしたら呼ばれる
	/// </summary>
	void OnApplicationFocus() {
		// セーブオンなら
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_EnableSave == true) {
			// With no bool parameter, this handler cannot tell gaining focus from losing it. Each
			// call saves whenever m_EnableSave is true.
			SaveSaveData();
		}
	}
	
	/// <summary>
	/// アプリケーションがポーズしたら呼ばれる
	/// </summary>
	void OnApplicationPause() {
		Debug.Log("pause");
		// セーブオンなら
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_EnableSave == true) {
			// Saves under the same m_EnableSave condition as the focus and quit handlers.
			SaveSaveData();
		}
	}
	
	/// <summary>
	/// アプリケーションが終了したら呼ばれる
	/// </summary>
	void OnApplicationQuit() {
		// セーブオンなら
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_EnableSave == true) {
			// Saves under the same m_EnableSave condition as the focus and pause handlers.
			SaveSaveData();
		}
	}



	/// <summary>
	/// チュートリアル中かどうか
	/// </summary>
	/// <returns>YesorNo</returns>
	public static bool IsTutorial() {
		// Steps 1 to 11 inclusive count as in progress. For example, step 2, which TutorialStart
		// sets, returns true. Step 0 and step 12 both return false.
		if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step >= 1) &&
			(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step <= 11)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// チュートリアル終了かどうか
	/// </summary>
	/// <returns>YesorNo</returns>
	public static bool DoneTutorial() {
		// Only exactly 12 counts as finished. A value above 12 makes both IsTutorial and
		// DoneTutorial return false.
		if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 12) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 現在のチュートリアルステップを取得する
	/// </summary>
	/// <returns>ステップ番号</returns>
	public static int GetTutorialStep() {
		// Returns the stored step as it stands, including 0 and 12.
		return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step;
	}

	/// <summary>
	/// 現在のチュートリアルステップを設定する
	/// </summary>
	/// <param name="tutorial_step">ステップ番号</param>
	public static void SetTutorialStep(int tutorial_step) {
		// Stores any int without a range check. Values outside 1 to 12 make both IsTutorial and
		// DoneTutorial return false.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = tutorial_step;
	}

	/// <summary>
	/// チュートリアルを始める
	/// </summary>
	public static void TutorialStart() {
		// チュートリアルははじめから始める
		TextManager.DeleteTextObj("TUTORIAL_INFO_A");

		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		
		// 虫取り網の捕獲数は引き継ぐ
		short num = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_capture_num;
		InitSaveData();
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_capture_num = num;

		// Step 2 falls inside IsTutorial's 1 to 11 range, so the tutorial counts as running from
		// this point on.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 2;

		// すぐにもセーブしておく
		SaveSaveData();

		// m_NextScene records the main state the state manager is already in. The sub-state is
		// then set to 9999.
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene = (SceneManager.eSceneState)SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetMainState();
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
	}

	/// <summary>
	/// ダイアログのOKボタンを押した
	/// </summary>
	public static void TutorialOK() {
		// テキストを削除
		TextManager.DeleteTextObj("TUTORIAL_INFO_A");

		UIManager.DeleteUIObj(UIManager.eUIID.UI10LY0000_WINDOW, 0);

		// Copies the step staged in m_NextTutorialSubStep. Pressing OK again before a new step is
		// staged copies the same value a second time.
		SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep = SingletonMonoBehaviour<SceneManager>.Instance.m_NextTutorialSubStep;
	}

	/// <summary>
	/// チュートリアルを終了させる
	/// </summary>
	public static void TutorialEnd() {
		TextManager.DeleteTextObj("TUTORIAL_INFO_A");

		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
		
		// c_LayerMarquee is 12, so tutorial_step becomes 12. DoneTutorial then returns true and
		// IsTutorial returns false.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = c_LayerMarquee;
		// Clears all the sub-step tracking so a later TutorialStart begins from sub-step 0 with no
		// pending step or wait.
		SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialSubStep = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_NextTutorialSubStep = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_TutorialWaitTime = 0.0f;

		// Moves the state manager to sub-state 2 once the tutorial data is cleared.
		SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(2);
	}
	
	/// <summary>
	/// 画像用のインデックスを取得し、指定数だけ加算する
	/// </summary>
	/// <param name="add_num">加算数</param>
	public static int GetImgIndex(int add_num = 0) {
		// Returns the index from before the addition. Example: with m_ImgIndex at 30000,
		// GetImgIndex(5) returns 30000 and leaves 30005, so the caller uses 30000 to 30004 and the
		// next call returns 30005. With add_num at 0, the call only reads the current value.
		int incindex = SingletonMonoBehaviour<SceneManager>.Instance.m_ImgIndex;

		if (add_num != 0) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_ImgIndex += add_num;
		}

		return incindex;
	}

}
