/*
 * Keeps the scene's spawned characters in one list and drives them each frame. MakeCharacter and
 * MakeCharacterTwincle add entries keyed by "name*index". Other calls find an entry by id and
 * index, by list position, or by the instance id of the box collider made at spawn. Update runs
 * warp and escape timers, moves panicking characters, steps UV animations, advances state when the
 * "anim" clip ends, removes finished entries and writes transforms back. Tuning comes from the
 * GalviroInfo and UVAnimInfo tables, which InitParameter loads once and which must be loaded
 * before any spawn.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity component whose one instance owns the character list and is reached by every static member
/// through SingletonMonoBehaviour Instance. Spawned wrapper objects are parented to its transform,
/// and prefab copies start at its position and rotation. Until Start has run the list is null, so
/// MakeCharacter returns false and the other calls return their defaults.
/// </summary>
public class CharacterManager : SingletonMonoBehaviour<CharacterManager> {




    private const string c_ClassName = "CharacterManager";

    /// <summary>
    /// Base names, in eCharaID order. Each entry names the wrapper GameObject, and with "*" and the
    /// index it forms the lookup key: NP05_KODAMASKAT with index 2 gives "np05_kodamaskat*2".
    /// GetCharacterID searches this array and returns the position plus one.
    /// </summary>
    public static string[] m_CharacterName = new string[] {
		"np01_galviro"
		,"np02_kodamayoru"
		,"np03_yamikodama"
		,"np04_kodamanju"
		,"np05_kodamaskat"
		,"np06_kodaman100"
		,"np07_kodamarenjar"
		,"np08_akudama"
		,"np09_huransu"
		,"np10_kodamaglay"
		,"np11_kodamasan"
		,"np12_jijidama"
		,"np13_babadama"
		,"np14_obake"
		,"np15_hiyayakko"
		,"np16_oyadama"
		,"np17_rappa"
		,"np18_kodamasin"
		,"np19_kame"
		,"np20_matoryosika"
		,"np21_shachihoko"
		,"np22_majime"
		,"np23_star"
		,"np24_maccho"
		,"np25_gyaru"
		,"np26_samurai"
		,"np27_neko"
		,"np28_tuchinoko"
		,"np29_tokei"
		,"np30_urekko"
		,"np04_kodamanju2"
		,"np31_manhole"
		,"np03_gaichu"

	};

    /// <summary>
    /// Touch voice per eCharaID, which DamageCharacter plays on channel 2. The last entry, for
    /// NP03_GAICHU, is SoundManager.eSE.Max, which DamageCharacter treats as no voice and skips.
    /// </summary>
    public static SoundManager.eSE[] m_CharacterTouchSE = new SoundManager.eSE[] {
		 SoundManager.eSE.KO_TOUCH_VOICE_NO_001 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_002 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_003 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_009 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_013 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_015 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_020 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_019 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_016 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_018 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_025 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_012 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_022 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_004 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_010 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_026 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_031 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_029 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_007 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_024 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_021 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_017 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_030 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_008 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_011 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_005 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_032 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_028 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_006 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_027 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_023 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_014 
		,SoundManager.eSE.Max
	};

    /// <summary>
    /// Capture voice table in the same eCharaID order as the touch table. It ends in
    /// SoundManager.eSE.Max for NP03_GAICHU.
    /// </summary>
    public static SoundManager.eSE[] m_CharacterGetSE = new SoundManager.eSE[] {
		 SoundManager.eSE.KO_GET_VOICE_NO_001 
		,SoundManager.eSE.KO_GET_VOICE_NO_002 
		,SoundManager.eSE.KO_GET_VOICE_NO_003 
		,SoundManager.eSE.KO_GET_VOICE_NO_009 
		,SoundManager.eSE.KO_GET_VOICE_NO_013 
		,SoundManager.eSE.KO_GET_VOICE_NO_015 
		,SoundManager.eSE.KO_GET_VOICE_NO_020 
		,SoundManager.eSE.KO_GET_VOICE_NO_019 
		,SoundManager.eSE.KO_GET_VOICE_NO_016 
		,SoundManager.eSE.KO_GET_VOICE_NO_018 
		,SoundManager.eSE.KO_GET_VOICE_NO_025 
		,SoundManager.eSE.KO_GET_VOICE_NO_012 
		,SoundManager.eSE.KO_GET_VOICE_NO_022 
		,SoundManager.eSE.KO_GET_VOICE_NO_004 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_010 
		,SoundManager.eSE.KO_GET_VOICE_NO_026 
		,SoundManager.eSE.KO_GET_VOICE_NO_031 
		,SoundManager.eSE.KO_GET_VOICE_NO_029 
		,SoundManager.eSE.KO_GET_VOICE_NO_007 
		,SoundManager.eSE.KO_GET_VOICE_NO_024 
		,SoundManager.eSE.KO_GET_VOICE_NO_021 
		,SoundManager.eSE.KO_GET_VOICE_NO_017 
		,SoundManager.eSE.KO_GET_VOICE_NO_030 
		,SoundManager.eSE.KO_GET_VOICE_NO_008 
		,SoundManager.eSE.KO_TOUCH_VOICE_NO_011 
		,SoundManager.eSE.KO_GET_VOICE_NO_005 
		,SoundManager.eSE.KO_GET_VOICE_NO_032 
		,SoundManager.eSE.KO_GET_VOICE_NO_028 
		,SoundManager.eSE.KO_GET_VOICE_NO_006 
		,SoundManager.eSE.KO_GET_VOICE_NO_027 
		,SoundManager.eSE.KO_GET_VOICE_NO_023 
		,SoundManager.eSE.KO_GET_VOICE_NO_014 
		,SoundManager.eSE.Max
	};

    /// <summary>
    /// Appear sound per eCharaID, played by PlayAnimation when TOUJOU starts. Several characters
    /// share KO_GALVIRO_APPEAR. The last entry is a real sound, so NP03_GAICHU also gets one.
    /// </summary>
    public static SoundManager.eSE[] m_CharacterAppearSE = new SoundManager.eSE[] {
		 SoundManager.eSE.KO_APPEAR_VOICE_NO_001 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_002 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_003 
		,SoundManager.eSE.KO_GALVIRO_APPEAR 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_013 
		,SoundManager.eSE.KO_APPEAR_TRAIN 
		,SoundManager.eSE.KO_APPEAR_RANGER 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_019 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_016 
		,SoundManager.eSE.KO_APPEAR_GREY 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_025 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_012 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_022 
		,SoundManager.eSE.KO_APPEAR_GHOST 
		,SoundManager.eSE.KO_GALVIRO_APPEAR 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_026 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_031 
		,SoundManager.eSE.KO_APPEAR_ROBOT 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_007 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_024 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_021 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_017 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_030 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_008 
		,SoundManager.eSE.KO_GALVIRO_APPEAR 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_005 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_032 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_028 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_006 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_027 
		,SoundManager.eSE.KO_GALVIRO_APPEAR 
		,SoundManager.eSE.KO_APPEAR_VOICE_NO_014 
		,SoundManager.eSE.KO_AMI_APPEAR
	};

    /// <summary>
    /// Shared multiplier for every collider size derived from GalviroInfo radius. For example, a
    /// radius of 4 gives a box 4*1.25*1.5 = 7.5 wide and 4*1.25*2 = 10 deep.
    /// </summary>
    public const float c_MultRadius = 1.25f;
    /// <summary>
    /// Spawned entries in spawn order. Update and DeleteCharaObjList remove entries while looping
    /// and step the index back, so the entry shifted into the freed slot is not skipped. Positions
    /// shift on every removal, so a list position read from the accessors below only holds until
    /// the next removal.
    /// </summary>
    private List<CharaObj> m_CharaObj;

    /// <summary>
    /// Set once InitParameter has run, so later calls return at once. Start clears it, so after
    /// Start the next InitParameter call loads the tables again.
    /// </summary>
    private bool m_SettledInitParameter;
    /// <summary>
    /// Row count of m_GalviroInfo as read from the file. GetGalviroInfo does not check it, so the
    /// table must have a row for every eCharaID that is spawned or looked up.
    /// </summary>
    private int m_GalviroMax;
    private GalviroInfo.BODY[] m_GalviroInfo;
    /// <summary>
    /// Row count of m_UVAnimInfo. MakeUVAnim accepts animation ids from 1 up to this value and
    /// leaves a null slot for any other id, which covers every id while the table is unloaded and
    /// this is 0.
    /// </summary>
    private int m_UVAnimMax;
    private UVAnimInfo.BODY[] m_UVAnimInfo;
    /// <summary>
    /// When true, Update skips all Live-state behaviour (the return to TAIKI, warps, escapes). It
    /// also does not start TAIKI when a Born character's clip ends, so characters only play what
    /// they are told.
    /// </summary>
    private bool m_IsViewer;

    /// <summary>
    /// Indexed by the shader_id passed to ChangeShader. ChangeShader leaves the shader alone for 0,
    /// so entry 0 is never applied. Spawn and the end of a warp use 1, SetShaderBlack uses 2 and a
    /// warp in progress uses 3. Any id above 3 falls outside the array.
    /// </summary>
    public static string[] m_ShaderName = new string[] {
         "Unlit/Transparent Cutout",
        "MELLETIA/TransparentCutout",
        "MELLETIA/TransparentCutoutBlack",
        "MELLETIA/TransparentCutoutHalfBlack",
        
    };


    /// <summary>
    /// Life stage of a CharaObj. Update has dedicated branches for Twincle, Live, Born, WarpOut,
    /// ReserveDead, Dead and Panic. The other values are stored and reported, and only reach the
    /// generic animation-end handling. IsLive and GetGalviroNum count Born, Live, Panic, WarpOut,
    /// WarpIn and Twincle as alive.
    /// </summary>
    public enum eState {
        Non,
        Born,
        Live,
        Dead,
        Escape,
        Panic,
        WarpOut,
        WarpIn,
        ReserveDead,
        Twincle,
        Capture,	// 捕獲中
        Recieve,	// 受け取り
        StandbyLive,	// 生存待機
        Max
    }

    /// <summary>
    /// Order must match m_CharacterName and the three sound tables. The integer value is also the
    /// index into m_GalviroInfo and the argument to SceneManager.GetCharaObj.
    /// </summary>
    public enum eCharaID {
        NP01_GALVIRO,
        NP02_KODAMAYORU,
        NP03_YAMIKODAMA,
        NP04_KODAMANJU,
        NP05_KODAMASKAT,
        NP06_KODAMAN100,
        NP07_KODAMARENJAR,
        NP08_AKUDAMA,
        NP09_HURANSU,
        NP10_KODAMAGLAY,
        NP11_KODAMASAN,
        NP12_JIJIDAMA,
        NP13_BABADAMA,
        NP14_OBAKE,
        NP15_HIYAYAKKO,
        NP16_OYADAMA,
        NP17_RAPPA,
        NP18_KODAMASIN,
        NP19_KAME,
        NP20_MATORYOSIKA,
        NP21_SHACHIHOKO,
        NP22_MAJIME,
        NP23_STAR,
        NP24_MACCHO,
        NP25_GYARU,
        NP26_SAMURAI,
        NP27_NEKO,
        NP28_TUCHINOKO,
        NP29_TOKEI,
        NP30_UREKKO,
		NP04_KODAMANJU2,
		NP31_MANHOLE,
		NP03_GAICHU,
        Max,
		// Named by the code but not in this game's cast: placed after Max so that no table indexed
		// by eCharaID moves and no character matches them.
		BOCCHAN,
		YAYOI,
		YAYOI_ANOTHER,
		GAKURAN,
		OKAERI,
		WARUGAKI,
		MONPEI,
		GEJI,
		GIRL,
		BOY,
		NP01_KODAMAMERI,
		NP06_KODAMAILNOS,
		Galviro,
    }

	/// <summary>
	/// Animation slots that PlayAnimation resolves into UV animation ids from the character's
	/// GalviroInfo row. Max is kept in m_AnimId to mean nothing played yet, and GetAnimId also
	/// returns it when no character matches. SPECIAL plays all four special slots together.
	/// </summary>
	public enum eAnimID {
		TOUJOU,		//	登場
		TAIKI,		//	待機
		TALK_A,		//	標準でのしゃべり
		TALK_B,		//	標準でのしゃべり2
		TALK_C,		//	標準でのしゃべり3
		PANIC,		//	驚き
		LISTEN,		//	聴き
		ESCAPE,		//	逃走

		SPECIAL,
		SPECIAL_A,	//	標準以外特殊１
		SPECIAL_B,	//	標準以外特殊２
		SPECIAL_C,	//	標準以外特殊３
		SPECIAL_D,	//	標準以外特殊４

		Max
	}
 



    /// <summary>
    /// State of one spawned character. The wrapper m_Obj is the object Update moves, and its first
    /// child is the prefab copy that carries the renderer, collider and Animation. m_Name is the
    /// lookup key. m_ColID, the collider's instance id, is what touch and capture calls use to find
    /// the entry.
    /// </summary>
    private class CharaObj {
        public GameObject m_Obj;                                    // ゲームオブジェクト
        public string m_Name;                                       // 名前
        public bool m_EnableDisp;                                   // 描画有効
        public bool m_IsRenew;                                      // 更新
        public Vector3 m_Position;                                  // 位置
        public Vector3 m_Rotation;                                  // 回転
        public Vector3 m_Scale;                                     // 大きさ
        public bool m_IsBillBoard;                                  // ビルボード
        public bool m_IsCameraFix;                                  // カメラ固定
        public Vector3 m_FixPosition;                               // 固定位置
        public UVAnimManager[] m_UVAnim;                            // UVアニメ
        /// <summary>
        /// Instance id of the BoxCollider added at spawn; it stays 0 when no renderer was found.
        /// HarvestCharacter, DamageCharacter, FoundTwincle and the FindGameId methods match their
        /// game_id or col_id against it.
        /// </summary>
        public int m_ColID;											// 当たり判定用ＩＤ

		public eCharaID m_Id;										// ID
        public int m_Index;											// 固体番号

		public eState m_State;										// 状態
		public float m_SubScale;									// 補助大きさ
		public int m_PointIndex;									// ポイント番号
		public Vector3 m_GroundPosition;							// 地上位置
		public Vector3 m_Speed;										// 速度

		public int m_PanicNum;										// パニック発生回数
		public float m_WarpSec;										// ワープ時間
		public float m_Volume;										// 音量

		public eAnimID m_AnimId;									// アニメID
		public float m_TwincleIntervalTime;							// 点滅の間隔

		/// <summary>
		/// Remaining hit points. InitNewParameter or SetFoundState set them, and DamageCharacter
		/// lowers them and keeps them at 0 or above.
		/// </summary>
		public float m_Hp;											// カウント
		/// <summary>
		/// Absolute DateTime.Now tick at which a Live character warps; 0 means no deadline.
		/// </summary>
		public long m_WarpTicks;									// ワープ時刻
		/// <summary>
		/// Touches left before a warp. DamageCharacter and PanicCharacter lower it by one, never
		/// below 0. When it reaches 0 while m_EnableWarpTap is set, Update starts a warp.
		/// </summary>
		public int m_WarpTapNum;									// ワープタップ回数
		public long m_EscapeTicks;									// 逃走時刻

		public long m_BornTicks;									// 出現時刻
		public long m_FoundTicks;									// 発見時刻

		public float m_AnimTime;									// アニメ時間

		public bool m_EnableWarpSec;								// ワープ時間有効
		public bool m_EnableWarpTap;								// ワープタップ回数有効
		public bool m_EnableEscapeSec;								// 逃走時間有効

		/// <summary>
		/// Countdown in seconds until the next sparkle effect may be made; 0 means make it now.
		/// While an effect exists it is reloaded from m_TwincleIntervalTime.
		/// </summary>
		public float m_TwincleIntervalSec;							// 点滅の間隔秒

		//	ワーピングパラメータ
		public int m_WarpPointIndex;                                // ワープ位置
		public Vector3 m_WarpOutPosition;                           // 退場位置
		public Vector3 m_WarpInPosition;                            // 登場位置
		public Vector3 m_WarpChangePosition;                        // 変化位置

		public LineRenderer m_LineRenderer;							// 線描画オブジェクト

		public bool m_Big;											// 大物フラグ

        /// <summary>
        /// Spawns a character. It wraps a copy of SceneManager.GetCharaObj(id) in a new GameObject
        /// parented to the manager, adds the hit box and starts in Born. When id is Max or above,
        /// or no prefab comes back, nothing is created and every field keeps its default, including
        /// a null m_Name.
        /// </summary>
        public CharaObj(eCharaID id, int index, bool enable_disp = true) {
            if (id < eCharaID.Max) {
                GameObject prefab = SceneManager.GetCharaObj((int)id);
                if (prefab != null) {
                    m_Name = m_CharacterName[(int)id] + "*" + index;
                    m_EnableDisp = enable_disp;
                    m_IsRenew = false;
                    m_Position = Vector3.zero;
                    m_Rotation = Vector3.zero;
                    m_Scale = Vector3.one;
					m_GroundPosition = m_Position;
					m_Speed = Vector3.zero;
                    m_IsBillBoard = false;
                    m_IsCameraFix = false;
                    m_FixPosition = Vector3.one;
                    m_UVAnim = null;
					m_ColID = 0;

                    m_Obj = new GameObject(m_CharacterName[(int)id]);
                    // The prefab copy is made at the manager's transform and then parented under
                    // the wrapper, where MakeUVAnim's GetChild(0) and the renderer searches below
                    // find it.
                    GameObject go = Instantiate(prefab, SingletonMonoBehaviour<CharacterManager>.Instance.transform.position, SingletonMonoBehaviour<CharacterManager>.Instance.transform.rotation) as GameObject;
                    go.transform.parent = m_Obj.transform;

                    m_Obj.transform.parent = SingletonMonoBehaviour<CharacterManager>.Instance.transform;
                    // The starting transform is the origin, no rotation and unit scale. Callers
                    // place the character with SetPosition, SetRotation and SetScale, and Update
                    // applies those values.
                    m_Obj.transform.position = new Vector3(m_Position.x, m_Position.y, m_Position.z);
                    m_Obj.transform.rotation = Quaternion.Euler(m_Rotation.x, m_Rotation.y, m_Rotation.z);
                    m_Obj.transform.localScale = new Vector3(m_Scale.x, m_Scale.y, m_Scale.z);

					//	コライダー作成
					GalviroInfo.BODY kib = CharacterManager.GetGalviroInfo(id);

                    // The collider goes on the first SkinnedMeshRenderer found, or else on the
                    // first MeshRenderer, never on the wrapper. It is tagged ColliGalviro for hit
                    // tests. If neither renderer exists, no collider is made and m_ColID stays 0.
                    SkinnedMeshRenderer smr01 = m_Obj.GetComponentInChildren<SkinnedMeshRenderer>();
					if(smr01 != null){
						BoxCollider boxCol = smr01.gameObject.AddComponent<BoxCollider>();
						m_ColID = boxCol.GetInstanceID();
                        boxCol.center = new Vector3(kib.m_ColliderCenterX, kib.m_ColliderCenterY, kib.m_ColliderCenterZ);
						if(id == eCharaID.NP03_GAICHU){
							boxCol.size = new Vector3(kib.m_ColliderRadius * c_MultRadius * 1.5f, 1f, kib.m_ColliderRadius * c_MultRadius * 2f);
						} else {
							boxCol.size = new Vector3(kib.m_ColliderRadius * c_MultRadius * 1.5f, 1f, kib.m_ColliderRadius * c_MultRadius * 2f);
						}
						smr01.gameObject.tag = "ColliGalviro";
					} else {
						MeshRenderer mr01 = m_Obj.GetComponentInChildren<MeshRenderer>();
						if(mr01 != null){
							BoxCollider boxCol = mr01.gameObject.AddComponent<BoxCollider>();
							m_ColID = boxCol.GetInstanceID();
                            boxCol.center = new Vector3(kib.m_ColliderCenterX, kib.m_ColliderCenterY, kib.m_ColliderCenterZ);
                            if (id == eCharaID.NP03_GAICHU){
								boxCol.size = new Vector3(kib.m_ColliderRadius * c_MultRadius * 1.5f, 1f, kib.m_ColliderRadius * c_MultRadius * 2f);
							} else {
								boxCol.size = new Vector3(kib.m_ColliderRadius * c_MultRadius * 1.5f, 1f, kib.m_ColliderRadius * c_MultRadius * 2f);
							}
							mr01.gameObject.tag = "ColliGalviro";
						}
					}

                    // Born lasts until the first "anim" clip finishes. Update then moves the
                    // character to Live and sets its warp counters.
                    m_State = eState.Born;
                    m_Id = id;
                    m_Index = index;

					m_SubScale = 0;
					m_PointIndex = 0;
					m_PanicNum = 0;
					m_WarpSec = 0;

					m_Volume = 1f;

					// Max marks that no animation has played yet; PlayAnimation, through
					// MakeUVAnim, overwrites it.
					m_AnimId = eAnimID.Max;

					// Sparkle interval is the table base plus a random extra from MathManager.Rand
					// over the fluctuation. It stays fixed for the character's life unless
					// InitNewParameter rolls it again.
					m_TwincleIntervalTime = (float)CharacterManager.GetGalviroInfo(id).m_TwincleIntervalSec + MathManager.Rand(0f, CharacterManager.GetGalviroInfo(id).m_TwincleIntervalSecFluctuation);

					m_Hp = 0;
					m_WarpTicks = 0;
					m_WarpTapNum = 0;
					m_EscapeTicks = 0;

					m_BornTicks = 0;
					m_FoundTicks = 0;

					m_AnimTime = 0;

					m_EnableWarpSec = false;
					m_EnableWarpTap = false;
					m_EnableEscapeSec = false;

					m_TwincleIntervalSec = 0;

					//	ワーピングパラメータ
					m_WarpPointIndex = 0;
					m_WarpOutPosition = Vector3.zero;
					m_WarpInPosition = Vector3.zero;
					m_WarpChangePosition = Vector3.zero;

					m_LineRenderer = null;
                }
            }
        }

		//	きらきらオブジェクト作成
		public CharaObj(eCharaID id, int index, long born_ticks) {

			// Sparkle marker constructor. It builds only an empty named GameObject with a thin hit
			// box, with no prefab or renderer, and starts in Twincle. There is no prefab check
			// here, and the wrapper is not parented under the manager.
			if(id < eCharaID.Max){
				m_Name = m_CharacterName[(int)id] + "*" + index;
				m_EnableDisp = true;
				m_IsRenew = false;
				m_Position = Vector3.zero;
				m_Rotation = Vector3.zero;
				m_Scale = Vector3.one;
				m_GroundPosition = m_Position;
				m_Speed = Vector3.zero;
				m_IsBillBoard = false;
				m_IsCameraFix = false;
				m_FixPosition = Vector3.one;
				m_UVAnim = null;
				m_ColID = 0;

				// No child is added. The visible part of a sparkle entry is the EF05_TWINCLE
				// effect that Update makes at its position.
				m_Obj = new GameObject(m_CharacterName[(int)id]);

				m_State = eState.Twincle;
				m_Id = id;
				m_Index = index;

				m_SubScale = 0;
				m_PointIndex = 0;
				m_PanicNum = 0;
				m_WarpSec = 0;

				m_Volume = 1f;

				m_AnimId = eAnimID.Max;

				m_TwincleIntervalTime = (float)CharacterManager.GetGalviroInfo(id).m_TwincleIntervalSec + MathManager.Rand(0f, CharacterManager.GetGalviroInfo(id).m_TwincleIntervalSecFluctuation);

				m_Hp = 0;
				m_WarpTicks = 0;
				m_WarpTapNum = 0;
				m_EscapeTicks = 0;

				m_BornTicks = 0;
				m_FoundTicks = 0;

				m_AnimTime = 0;

				m_EnableWarpSec = false;
				m_EnableWarpTap = false;
				m_EnableEscapeSec = false;

				m_TwincleIntervalSec = 0;

				//	張集更新
				m_BornTicks = born_ticks;

				//	コライダー作成
				BoxCollider boxCol = m_Obj.gameObject.AddComponent<BoxCollider>();
				m_ColID = boxCol.GetInstanceID();
				// The hit box sits 5 units up, the same +5 height Update uses for the sparkle
				// effect. It is m_TwincleColliderSize wide and high but only 0.1 deep. The
				// ColliTwincle tag lets hit tests tell it apart from character colliders.
				boxCol.center = new Vector3(0, 5, 0);
				boxCol.size = new Vector3(CharacterManager.GetGalviroInfo(id).m_TwincleColliderSize, CharacterManager.GetGalviroInfo(id).m_TwincleColliderSize, 0.1f);
				m_Obj.gameObject.tag = "ColliTwincle";
			}
		}
    }


    /***** ************************************************ *****/
    // キャラクター作成

    void Start() {

        // Start creates an empty list and resets the load flag and counts. Before it runs the list
        // is null, and every static call that needs the list returns false, 0 or a default.
        m_CharaObj = null;
        m_CharaObj = new List<CharaObj>();

        m_SettledInitParameter = false;
        m_GalviroMax = 0;
        m_UVAnimMax = 0;

        m_IsViewer = false;
    }

    void LateUpdate() {
    }

    void FixedUpdate() {
    }

    void Update() {
        // Nothing is updated once the scene reports its end.
        if (SceneManager.IsEnd()) {
            return;
        }

        if (m_CharaObj != null) {
            if (m_CharaObj.Count > 0) {

                // rot is the extra billboard rotation for the current entry. It is reset for each
                // entry, so a non-billboard character that follows a billboard one adds nothing.
                Vector3 rot = Vector3.zero;

                // Camera values are read once per frame and shared by every entry.
                Vector3 cam_pos = CameraManager.GetCameraPosition();
                Quaternion cam_rot = CameraManager.GetCameraRotation();
                Vector3 bil_rot = CameraManager.GetCameraBillBoardRotation();

                for (int i = 0; i < m_CharaObj.Count; i++) {
                    rot = Vector3.zero;

                    //	毎フレーム更新があれば更新
                    if (m_CharaObj[i].m_IsBillBoard != false) {
                        // Billboards are rewritten every frame because the camera can move even
                        // when the character does not.
                        rot = bil_rot;
                        m_CharaObj[i].m_IsRenew = true;
                    }
                    if (m_CharaObj[i].m_IsCameraFix != false) {
                        // The fixed offset is rotated by the camera and added to the camera
                        // position. x and z are stored negated because the transform write below
                        // negates them again. With the camera at (10,0,5), offset (0,0,2) and no
                        // rotation, (-10,0,-7) is stored and the object appears at (10,0,7).
                        Vector3 fix_pos = cam_rot * m_CharaObj[i].m_FixPosition;
                        m_CharaObj[i].m_Position.x = -(cam_pos.x + fix_pos.x);
                        m_CharaObj[i].m_Position.y = cam_pos.y + fix_pos.y;
                        m_CharaObj[i].m_Position.z = -(cam_pos.z + fix_pos.z);
                        m_CharaObj[i].m_IsRenew = true;
                    }


					//	キラキラ
					if (m_CharaObj[i].m_State == eState.Twincle) {
						// The effect key packs id and index: id 5 with index 3 gives 50003.
						// Effects of different characters stay apart as long as index stays under
						// 10000.
						int eff_id = ((int)(m_CharaObj[i].m_Id) * 10000) + m_CharaObj[i].m_Index;
						// The interval only counts down while no effect exists, because an
						// existing effect keeps reloading the full interval. Once the effect is
						// gone the countdown runs to 0, and the next frame makes a new effect. The
						// first effect appears at once because the countdown starts at 0.
						if(ItemManager.ExistItem(ItemManager.eItemID.EF05_TWINCLE, eff_id) == false){
							if (m_CharaObj[i].m_TwincleIntervalSec == 0) {
								GalviroInfo.BODY kib = GetGalviroInfo(m_CharaObj[i].m_Id);
								ItemManager.MakeItem(ItemManager.eItemID.EF05_TWINCLE, eff_id, true);
								// The effect sits 5 units above the character and lives for the
								// table life plus a random fluctuation.
								ItemManager.SetPosition(ItemManager.eItemID.EF05_TWINCLE, eff_id, m_CharaObj[i].m_Position.x, m_CharaObj[i].m_Position.y + 5, m_CharaObj[i].m_Position.z);
								ItemManager.SetScale(ItemManager.eItemID.EF05_TWINCLE, eff_id, kib.m_TwincleScale, kib.m_TwincleScale, 1);
								ItemManager.SetBillBoard(ItemManager.eItemID.EF05_TWINCLE, eff_id, true);
								float lifetime = kib.m_TwincleLifeSec + MathManager.Rand(0f, kib.m_TwincleLifeSecFluctuation);
								ItemManager.SetParticleSystemStartLifeTime(ItemManager.eItemID.EF05_TWINCLE, eff_id, lifetime);
							} else {
								m_CharaObj[i].m_TwincleIntervalSec -= Time.deltaTime;
								if (m_CharaObj[i].m_TwincleIntervalSec < 0) {
									m_CharaObj[i].m_TwincleIntervalSec = 0;
								}
							}
						} else {
							m_CharaObj[i].m_TwincleIntervalSec = m_CharaObj[i].m_TwincleIntervalTime;
						}
					}

					//	生存状態内で動く場合
					if ((m_IsViewer == false) && (m_CharaObj[i].m_State == eState.Live)) {
						// m_AnimTime counts down a reaction animation. DamageCharacter sets it to
						// 1 second and a landing from a panic sets it to 0.01. When it runs out,
						// TAIKI plays if the character has one.
						if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_AnimTime > 0) {
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_AnimTime -= Time.deltaTime;
							if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_AnimTime <= 0) {
								SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_AnimTime = 0f;
								if (GetGalviroInfo(m_CharaObj[i].m_Id).m_AnimTaiki > 0) {
									CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TAIKI, SceneManager.GetUVAnimScriptDataTop(), false);
                                }
							}
						}

						// Warp:タップ回数完了
						bool warp_tap_trigger = false;
						bool escape_trigger = false;
						// A tap warp fires when taps are enabled and the count has reached 0. The
						// time warp sets the same flag, so both kinds of warp take the same path
						// below.
						if (m_CharaObj[i].m_EnableWarpTap && m_CharaObj[i].m_WarpTapNum == 0) {
							warp_tap_trigger = true;							
						}
                        // Warp:時間完了
                        long _cur_ticks = m_CharaObj[i].m_WarpTicks;
						// Deadlines are compared with the wall clock, so they keep running
						// regardless of Time.timeScale. A stored tick of 0 never fires.
						if (m_CharaObj[i].m_EnableWarpSec && m_CharaObj[i].m_WarpTicks > 0 && (System.DateTime.Now.Ticks >= _cur_ticks)) {
							warp_tap_trigger = true;
						}
						// Escape:時間完了
						_cur_ticks = m_CharaObj[i].m_EscapeTicks;
						if (m_CharaObj[i].m_EnableEscapeSec && m_CharaObj[i].m_EscapeTicks > 0 && (System.DateTime.Now.Ticks >= _cur_ticks)) {
							escape_trigger = true;
						}

						// Escape plays PANIC and switches to Panic with an upward speed of 4 and a
						// sideways unit direction. It then skips the rest of this frame for the
						// entry. On later frames the Panic branch flies the character off and
						// removes it once it falls below y 0.
						if (escape_trigger) {
							//	逃走
							CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.PANIC, SceneManager.GetUVAnimScriptDataTop(), false);
							m_CharaObj[i].m_State = eState.Panic;

							// m_EscapeSE is a 1-based offset into the sound enum starting at 35: a
							// value of 2 plays enum value 36, and 0 or below plays nothing.
							int se_id = SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id].m_EscapeSE;
							if (se_id > 0) {
								se_id = 35 + se_id - 1;		//	ＳＥ配置の曲配置間隔は35-1個
								SoundManager.PlaySE((SoundManager.eSE)se_id, 0, 1.0f, 0.0f, true);
							}
							m_CharaObj[i].m_Speed.y = 4.0f;

							//	画像が向いているオブジェクト相対の方向へ移動
							Vector3 to_dir = new Vector3(0, 0, 1.0f);
							// The character's screen x decides whether the camera's billboard yaw
							// is turned by -90 or +90 degrees. The forward vector rotated by that
							// yaw becomes the horizontal speed, one unit per frame.
							Vector3 camera_rot = CameraManager.GetCameraBillBoardRotation();
							Vector3 sp = CameraManager.CalcWorldToScreenPoint(m_CharaObj[i].m_Position.x, m_CharaObj[i].m_Position.y, m_CharaObj[i].m_Position.z);
							bool is_right = false;
							if(sp.x > Screen.width / 2){
								is_right = true;
							}
							if(is_right){
								camera_rot.y -= 90;
							} else {
								camera_rot.y += 90;
							}
							to_dir = Quaternion.Euler(0, camera_rot.y, 0) * to_dir;

							m_CharaObj[i].m_Speed.x = to_dir.x;
							m_CharaObj[i].m_Speed.z = to_dir.z;
							continue;
						} else if (warp_tap_trigger) {
							//	別の出現ポイントに変更
                            if (GetGalviroInfo(m_CharaObj[i].m_Id).m_AnimEscape > 0) {
                                // Characters without an ESCAPE animation never warp.
                                // CheckGeneratePoint returns a point number plus one, or 0 when
                                // none is available. A warp starts only when a point exists and it
                                // differs from the current one; otherwise the trigger is tested
                                // again next frame.
                                int tmp_index = SceneManager.CheckGeneratePoint(m_CharaObj[i].m_Id, m_CharaObj[i].m_PointIndex, 0);
                                if (tmp_index > 0) {
                                    if (m_CharaObj[i].m_PointIndex != tmp_index - 1) {
                                        CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.ESCAPE, SceneManager.GetUVAnimScriptDataTop(), false);
                                        m_CharaObj[i].m_State = eState.WarpOut;

                                        SoundManager.PlaySE(SoundManager.eSE.KO_GALVIRO_WARP, 0, 1.0f, 0.0f, true);

                                        //	移動位置計算
                                        m_CharaObj[i].m_WarpOutPosition = m_CharaObj[i].m_Position;
                                        // The new point is recorded now, but the character only
                                        // jumps there when the ESCAPE clip ends.
                                        m_CharaObj[i].m_PointIndex = tmp_index - 1;
                                        Vector3 tmp_pos = SceneManager.GetGeneratePoint(m_CharaObj[i].m_Id, m_CharaObj[i].m_PointIndex);
										if(SceneManager.IsTutorial()){
											tmp_pos = new Vector3(-12f, 62f, 10f);
										}
                                        // During the clip the character slides from where it stood
                                        // toward a spot partway to the new point. On x and z it
                                        // goes halfway. On y it goes halfway when moving down but
                                        // only a quarter of the way when moving up. From x 0 to a
                                        // target x of 20, the slide ends at x 10.
                                        m_CharaObj[i].m_WarpInPosition.x = m_CharaObj[i].m_WarpOutPosition.x - ((m_CharaObj[i].m_WarpOutPosition.x - tmp_pos.x) / 10 * 5);
                                        if (tmp_pos.y > m_CharaObj[i].m_WarpOutPosition.y) {
                                            m_CharaObj[i].m_WarpInPosition.y = m_CharaObj[i].m_WarpOutPosition.y - ((m_CharaObj[i].m_WarpOutPosition.y - tmp_pos.y) / 10 * 2.5f);
                                        } else {
                                            m_CharaObj[i].m_WarpInPosition.y = m_CharaObj[i].m_WarpOutPosition.y - ((m_CharaObj[i].m_WarpOutPosition.y - tmp_pos.y) / 10 * 5);
                                        }
                                        m_CharaObj[i].m_WarpInPosition.z = m_CharaObj[i].m_WarpOutPosition.z - ((m_CharaObj[i].m_WarpOutPosition.z - tmp_pos.z) / 10 * 5);
                                        // Step handed to MathManager.ConvergenceValue each frame:
                                        // a fortieth of the start minus the slide end. For the
                                        // slide above this is (0 - 10) / 40 = -0.25 on x.
                                        m_CharaObj[i].m_WarpChangePosition = (m_CharaObj[i].m_WarpOutPosition - m_CharaObj[i].m_WarpInPosition) / 40;

                                        SetShader(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, 3);            // ワープ中黒シルエット
                                    }
                                }
                            }
						}
					}

                    //	UVアニメが再生できたら
                    double g_times = 1;
                    // Trimoti stretches the time-warp delay computed below by 1.3.
                    if(SceneManager.EnableTrimoti()){
                        g_times = 1.3f;
                    }
                    bool is_removed = false;
                    // The state handling below sits inside the loop over UV animations. It runs
                    // once per animation slot, and not at all while m_UVAnim is null. An entry
                    // that has never had PlayAnimation called therefore never leaves Born or
                    // WarpOut here.
                    if (m_CharaObj[i].m_UVAnim != null) {
                        for (int uvanim_cnt = 0; uvanim_cnt < m_CharaObj[i].m_UVAnim.Length; uvanim_cnt++) {

                            if (m_CharaObj[i].m_UVAnim[uvanim_cnt] != null) {
                                m_CharaObj[i].m_UVAnim[uvanim_cnt].Play();
                            }

                            GalviroInfo.BODY galviro_info = GetGalviroInfo(m_CharaObj[i].m_Id);

                            // Born ends when the "anim" clip stops. The character then goes to
                            // Live, with its tap count and warp deadline rolled from the table. An
                            // entry without an Animation component stays Born.
                            if (m_CharaObj[i].m_State == eState.Born) {
                                //	アニメが再生されているかの判定
                                Animation ani01 = m_CharaObj[i].m_Obj.GetComponentInChildren<Animation>();
                                if (ani01 != null) {
                                    if (ani01.IsPlaying("anim") == false) {
                                        if (m_IsViewer == false) {
                                            if (GetGalviroInfo(m_CharaObj[i].m_Id).m_AnimTaiki > 0) {
                                                CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TAIKI, SceneManager.GetUVAnimScriptDataTop(), false);
                                            }
                                        }

                                        m_CharaObj[i].m_State = eState.Live;

                                        // Fluctuation is only added when a base count exists, so a
                                        // table value of 0 leaves tap warps off. The warp deadline
                                        // likewise needs a positive base time.
                                        m_CharaObj[i].m_WarpTapNum = galviro_info.m_WarpTapNum;
                                        if (m_CharaObj[i].m_WarpTapNum > 0 && galviro_info.m_WarpTapNumFluctuation > 0) {
                                            m_CharaObj[i].m_WarpTapNum += MathManager.Rand((int)galviro_info.m_WarpTapNumFluctuation);
                                        }

                                        // Warp:時間間隔
                                        float sec = galviro_info.m_WarpSec;
                                        if (sec > 0 && galviro_info.m_WarpSecFluctuation > 0) {
                                            sec += MathManager.Rand(0f, galviro_info.m_WarpSecFluctuation);
                                        }
                                        if (sec > 0) {
                                            // The rounded-up seconds are converted to ticks,
                                            // doubled and scaled by g_times. For whatever tick
                                            // count R the conversion returns, the deadline is now
                                            // plus 2R, or now plus 2.6R with trimoti.
                                            long res_sec = MathManager.ConvHHMMSS2Ticks(0, 0, (int)MathManager.RoundUp(sec));
                                            m_CharaObj[i].m_WarpTicks = System.DateTime.Now.Ticks + (long)((res_sec + res_sec) * g_times);
                                        }
                                        if (m_CharaObj[i].m_WarpTicks > 0) {
                                            m_CharaObj[i].m_EnableWarpSec = true;
                                        } else {
                                            m_CharaObj[i].m_EnableWarpSec = false;
                                        }

                                        if (m_CharaObj[i].m_WarpTapNum > 0) {
                                            m_CharaObj[i].m_EnableWarpTap = true;
                                        } else {
                                            m_CharaObj[i].m_EnableWarpTap = false;
                                        }

										// The tutorial overrides the rolls: no time warp, no
										// escape deadline, and exactly 3 touches before a warp.
										if(SceneManager.IsTutorial()){
											m_CharaObj[i].m_WarpTicks = 0;
											m_CharaObj[i].m_EnableWarpSec = false;

											m_CharaObj[i].m_WarpTapNum = 3;
											m_CharaObj[i].m_EnableWarpTap = true;

											m_CharaObj[i].m_EscapeTicks = 0;
											m_CharaObj[i].m_EnableEscapeSec = false;
										}
                                    }
                                }
                            } else if (m_CharaObj[i].m_State == eState.WarpOut) {
                                //	アニメが再生されているかの判定
                                Animation ani01 = m_CharaObj[i].m_Obj.GetComponentInChildren<Animation>();
                                // While ESCAPE plays, the character slides toward
                                // m_WarpInPosition. Meanwhile the else branch further down shrinks
                                // the hit box.
                                if (ani01 != null) {
                                    if (ani01.IsPlaying("anim") == true) {
                                        //	出現させる

                                        MathManager.ConvergenceValue(ref m_CharaObj[i].m_Position.x, m_CharaObj[i].m_WarpInPosition.x, m_CharaObj[i].m_WarpChangePosition.x);
                                        MathManager.ConvergenceValue(ref m_CharaObj[i].m_Position.y, m_CharaObj[i].m_WarpInPosition.y, m_CharaObj[i].m_WarpChangePosition.y);
                                        MathManager.ConvergenceValue(ref m_CharaObj[i].m_Position.z, m_CharaObj[i].m_WarpInPosition.z, m_CharaObj[i].m_WarpChangePosition.z);
                                    }
                                }
                                // Warp end: restore shader 1, move to the chosen point, and play
                                // TOUJOU, or TAIKI if there is no TOUJOU. Then go back to Born and
                                // restore the full hit box size.
                                if (ani01 != null && ani01.IsPlaying("anim") == false) {
                                    //	ワープ終了
                                    SetShader(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, 1);            // 戻しておく

                                    //	次の出現ポイントを決定
                                    int tmp_index = m_CharaObj[i].m_PointIndex + 1;
                                    // PointIndex plus one is positive for any non-negative point,
                                    // so this block runs after every warp. m_GroundPosition and
                                    // m_WarpInPosition follow the new point, so later panics land
                                    // there.
                                    if (tmp_index > 0) {
										// Only NP03_GAICHU reports the point change to
										// SceneManager.ReMoveFall.
										if(m_CharaObj[i].m_Id == eCharaID.NP03_GAICHU){
                                            // 虫用
                                            SceneManager.ReMoveFall(m_CharaObj[i].m_PointIndex, tmp_index - 1);
										}
                                        m_CharaObj[i].m_PointIndex = tmp_index - 1;
                                        m_CharaObj[i].m_Position = SceneManager.GetGeneratePoint(m_CharaObj[i].m_Id, m_CharaObj[i].m_PointIndex);
                                        if(SceneManager.IsTutorial()){
                                            m_CharaObj[i].m_Position = new Vector3(-12f, 62f, 10f);
                                        }

                                        m_CharaObj[i].m_GroundPosition = m_CharaObj[i].m_Position;
                                        m_CharaObj[i].m_WarpSec = 0;
                                        m_CharaObj[i].m_WarpInPosition = m_CharaObj[i].m_Position;
                                    }

                                    if (GetGalviroInfo(m_CharaObj[i].m_Id).m_AnimToujou > 0) {
										CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TOUJOU, SceneManager.GetUVAnimScriptDataTop(), false);
                                    } else {
                                        CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TAIKI, SceneManager.GetUVAnimScriptDataTop(), false);
                                    }
                                    // Because the character returns to Born, the next clip end
                                    // runs the Born branch again, and the tap count and warp
                                    // deadline are rolled afresh for the new spot.
                                    m_CharaObj[i].m_State = eState.Born;

                                    //	Hitサイズ調整
                                    SkinnedMeshRenderer smr01 = m_CharaObj[i].m_Obj.GetComponentInChildren<SkinnedMeshRenderer>();
                                    // The box is sized from the table radius again, so radius 4
                                    // gives 7.5 by 1 by 10. Only the size is reset; the centre set
                                    // at spawn is kept.
                                    if (smr01 != null) {
                                        BoxCollider boxCol = smr01.gameObject.GetComponent<BoxCollider>();
                                        boxCol.size = new Vector3(galviro_info.m_ColliderRadius * c_MultRadius * 1.5f, 1, galviro_info.m_ColliderRadius * c_MultRadius * 2f);
                                    } else {
                                        MeshRenderer mr01 = m_CharaObj[i].m_Obj.GetComponentInChildren<MeshRenderer>();
                                        if (mr01 != null) {
                                            BoxCollider boxCol = mr01.gameObject.GetComponent<BoxCollider>();
                                            boxCol.size = new Vector3(galviro_info.m_ColliderRadius * c_MultRadius * 1.5f, 1, galviro_info.m_ColliderRadius * c_MultRadius * 2f);
                                        }
                                    }
                                } else {
                                    //	Hitサイズ調整
                                    SkinnedMeshRenderer smr01 = m_CharaObj[i].m_Obj.GetComponentInChildren<SkinnedMeshRenderer>();
                                    if (smr01 != null) {
                                        BoxCollider boxCol = smr01.gameObject.GetComponent<BoxCollider>();
                                        // While the warp clip plays, the hit box loses 50 units of
                                        // width per second, stopping at 0. A 7.5-wide box shrinks
                                        // to nothing in 0.15 seconds. Depth is kept.
                                        float tmp_f = boxCol.size.x;
                                        tmp_f -= 50f * Time.deltaTime;
                                        if (tmp_f < 0) {
                                            tmp_f = 0;
                                        }
                                        boxCol.size = new Vector3(tmp_f, 1, boxCol.size.z);
                                    } else {
                                        MeshRenderer mr01 = m_CharaObj[i].m_Obj.GetComponentInChildren<MeshRenderer>();
                                        if (mr01 != null) {
                                            BoxCollider boxCol = mr01.gameObject.GetComponent<BoxCollider>();
                                            float tmp_f = boxCol.size.x;
                                            tmp_f -= 50f * Time.deltaTime;
                                            if (tmp_f < 0) {
                                                tmp_f = 0;
                                            }
                                            boxCol.size = new Vector3(tmp_f, 1, boxCol.size.z);
                                        }
                                    }

                                }
                            } else if (m_CharaObj[i].m_State == eState.ReserveDead) {
                                //	アニメが再生されているかの判定
                                Animation ani01 = m_CharaObj[i].m_Obj.GetComponentInChildren<Animation>();
                                // ReserveDead waits for the current clip to end, then destroys and
                                // removes the entry.
                                if (ani01 != null) {
                                    if (ani01.IsPlaying("anim") == false) {
                                        //	消去
                                        Destroy(m_CharaObj[i].m_Obj);
                                        // i is stepped back and the slot loop is left, so the
                                        // outer loop revisits this list position, which now holds
                                        // the next entry. is_removed then skips the rest of the
                                        // frame for the removed one.
                                        m_CharaObj.RemoveAt(i);
                                        i--;
                                        is_removed = true;
                                        break;
                                    } else {
                                        //	とりあえずなにもしない
                                    }
                                }
                            } else {
                                //	アニメが再生されているかの判定
                                Animation ani01 = m_CharaObj[i].m_Obj.GetComponentInChildren<Animation>();
                                if (ani01 != null) {
                                    // For any other state, when the clip ends after SPECIAL_A the
                                    // character plays TALK_B, and after SPECIAL_B it plays TALK_C.
                                    // Other animations just stop.
                                    if (ani01.IsPlaying("anim") == false) {
                                        //	回転アニメ
                                        if (m_CharaObj[i].m_AnimId == CharacterManager.eAnimID.SPECIAL_A) {
                                            CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TALK_B, SceneManager.GetUVAnimScriptDataTop(), false);
                                        } else if (m_CharaObj[i].m_AnimId == CharacterManager.eAnimID.SPECIAL_B) {
                                            CharacterManager.PlayAnimation(m_CharaObj[i].m_Id, m_CharaObj[i].m_Index, eAnimID.TALK_C, SceneManager.GetUVAnimScriptDataTop(), false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (is_removed) {
                        continue;
                    }
					//	回収状態の場合Destroyする
					if (m_CharaObj[i].m_State == eState.Dead) {
						//	アニメが再生されているかの判定
						Animation ani01 = m_CharaObj[i].m_Obj.GetComponentInChildren<Animation>();
						// Dead entries, such as a captured NP03_GAICHU playing ESCAPE, are
						// destroyed once their clip ends. Entries without an Animation component
						// stay in the list.
						if (ani01 != null) {
							if (ani01.IsPlaying("anim") == false) {
								//	消去
								Destroy(m_CharaObj[i].m_Obj);
								m_CharaObj.RemoveAt(i);
								i--;
								continue;
							}
						}
					}

					//	逃走パニックの場合上昇させる
					if (m_CharaObj[i].m_State == eState.Panic) {
						// Panic motion is per frame, not per second: the position gains the speed,
						// then gravity of 0.15 is taken off y. From an upward speed of 4 the
						// character rises for 27 frames, about 55 units, before falling.
						m_CharaObj[i].m_Position.x += m_CharaObj[i].m_Speed.x;
						m_CharaObj[i].m_Position.y += m_CharaObj[i].m_Speed.y;
						m_CharaObj[i].m_Position.z += m_CharaObj[i].m_Speed.z;

						m_CharaObj[i].m_Speed.y += -0.15f;

						// Entries with both horizontal speeds set fly off and are removed once y
						// drops below 0. If either speed is 0, as when PanicCharacter leaves them
						// at their spawn value, the character lands on m_GroundPosition and
						// returns to Live. It then gets TAIKI on the next frame through
						// m_AnimTime.
						if (m_CharaObj[i].m_Speed.x != 0 && m_CharaObj[i].m_Speed.z != 0) {
							if (m_CharaObj[i].m_Position.y < 0) {
								//	消去
								Destroy(m_CharaObj[i].m_Obj);
								m_CharaObj.RemoveAt(i);
								i--;
								continue;
							}
						} else {
							if (m_CharaObj[i].m_Position.y < m_CharaObj[i].m_GroundPosition.y) {
								//	地上に降ろす
								m_CharaObj[i].m_Position.y = m_CharaObj[i].m_GroundPosition.y;

								m_CharaObj[i].m_Speed.y = 0f;
								m_CharaObj[i].m_State = eState.Live;
								m_CharaObj[i].m_AnimTime = 0.01f;
							}
						}

						m_CharaObj[i].m_IsRenew = true;
					}

					//	補助拡大縮小
					if (m_CharaObj[i].m_SubScale > 0) {
						// SubScale enlarges x and y by that fraction and decays by 2 per second.
						// The 0.4 set by a touch gives 1.4 times the size and is back to normal
						// after 0.2 seconds.
						m_CharaObj[i].m_SubScale -= 2f * Time.deltaTime;
						if (m_CharaObj[i].m_SubScale < 0) {
							m_CharaObj[i].m_SubScale = 0;
						} else {
							m_CharaObj[i].m_IsRenew = true;
						}
					}


                    //	オブジェクト更新
                    if (m_CharaObj[i].m_IsRenew) {

						// NP03_YAMIKODAMA on a point that SceneManager reports as hanging is
						// turned 180 degrees about z.
						float sub_z = 0;
						if(m_CharaObj[i].m_Id == eCharaID.NP03_YAMIKODAMA){
			            	if(SceneManager.IsHangingPoint(m_CharaObj[i].m_PointIndex)){
                                sub_z = 180f;           // 釣る下がっている場合は真転
                            }
						}

                        // Stored positions are mirrored in x and z, and the transform gets the
                        // negated values.
                        m_CharaObj[i].m_Obj.transform.position = new Vector3(-m_CharaObj[i].m_Position.x, m_CharaObj[i].m_Position.y, -m_CharaObj[i].m_Position.z);
                        m_CharaObj[i].m_Obj.transform.rotation = Quaternion.Euler(m_CharaObj[i].m_Rotation.x + rot.x, m_CharaObj[i].m_Rotation.y + rot.y, m_CharaObj[i].m_Rotation.z + rot.z + sub_z);
                        // z scale is left out of the SubScale enlargement.
                        m_CharaObj[i].m_Obj.transform.localScale = new Vector3(m_CharaObj[i].m_Scale.x + (m_CharaObj[i].m_Scale.x * m_CharaObj[i].m_SubScale), m_CharaObj[i].m_Scale.y + (m_CharaObj[i].m_Scale.y * m_CharaObj[i].m_SubScale), m_CharaObj[i].m_Scale.z);
                        m_CharaObj[i].m_IsRenew = false;
                    }
                }
            }
        }
    }



    /***** ************************************************ *****/
    //	ビューアモード設定

    public static void SetViewerMode( bool is_viewer=false ){
		// The flag lives on the instance and Update reads it every frame, so it takes effect from
		// the next frame.
		SingletonMonoBehaviour<CharacterManager>.Instance.m_IsViewer = is_viewer;
	}



    /***** ************************************************ *****/
    // 外部制御用データ

    public static GalviroInfo.BODY GetGalviroInfo(eCharaID id) {
        // Returns the row by cast id with no range check. The row must exist, so InitParameter has
        // to have loaded the table before any character is built.
        GalviroInfo.BODY temp = SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id];
        return temp;
    }


    /***** ************************************************ *****/
    // パラメータ

    public static void InitParameter() {
        // Loads both tables once. If a file's header id does not match, that table is left as it
        // was and the flag is still set, so the load is not retried.
        if (SingletonMonoBehaviour<CharacterManager>.Instance.m_SettledInitParameter) {
            return;
        }

        //　　Assets/Resources/Bin/
        BinaryManager<GalviroInfo.BODY> bm00 = new BinaryManager<GalviroInfo.BODY>(GalviroInfo.FILENAME, true, "/Bin/");
        if (bm00 != null) {
            if (bm00.CheckHeaderID(GalviroInfo.ID) == true) {
                bm00.Read(0);

                // Rows are copied one by one into an array sized from the file's data count.
                SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroMax = bm00.GetDataNum();
                SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo = new GalviroInfo.BODY[SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroMax];

                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroMax; i++) {
                    SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[i] = bm00.GetData(i);
                }
            }
        }
        bm00 = null;

        BinaryManager<UVAnimInfo.BODY> bm01 = new BinaryManager<UVAnimInfo.BODY>(UVAnimInfo.FILENAME, true, "/Bin/");
        if (bm01 != null) {
            if (bm01.CheckHeaderID(UVAnimInfo.ID) == true) {
                bm01.Read(0);

                SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimMax = bm01.GetDataNum();
                SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimInfo = new UVAnimInfo.BODY[SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimMax];

                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimMax; i++) {
                    SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimInfo[i] = bm01.GetData(i);
                }
            }
        }
        bm01 = null;

        SingletonMonoBehaviour<CharacterManager>.Instance.m_SettledInitParameter = true;
    }


    /***** ************************************************ *****/
    // キャラクター作成

    public static bool MakeCharacter( eCharaID id, int index, bool enable_disp=true ){
        // Adds the new entry, then sets shader 1 on it and turns off its shadows. Returns false
        // only when Start has not yet created the list. A duplicate id and index is added again,
        // but lookups by name only reach the first.
        if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Add(new CharaObj(id, index, enable_disp));

            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                GalviroInfo.BODY galviro_info = GetGalviroInfo(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count - 1].m_Id);
                // ChangeShader runs on the last entry, the one just added.
                ChangeShader(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count - 1].m_Obj, 1);
            }

            return true;
        }
        return false;
    }


	//	キラキラ用機能キャラ生成
	public static bool MakeCharacterTwincle( eCharaID id, int index, long born_ticks ){
		// Adds a sparkle entry with born_ticks as its birth time. There is no shader change
		// because the entry has no renderer.
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Add(new CharaObj(id, index, born_ticks));
			return true;
		}
		return false;
	}


    /// <summary>
    /// Setting the position also resets the ground height that Panic landings return to. Every
    /// setter that works by id and index returns false when FindCharaObj finds no entry.
    /// </summary>
    public static bool SetPosition(eCharaID id, int index, float x, float y, float z) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_Position = new Vector3(x, y, z);
            chara.m_GroundPosition = chara.m_Position;
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rotation is in Euler degrees; Update adds the billboard rotation and any hanging flip on
    /// top.
    /// </summary>
    public static bool SetRotation(eCharaID id, int index, float x, float y, float z) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_Rotation = new Vector3(x, y, z);
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// With is_calc_radius, the radius of a SphereCollider under the character, if one exists,
    /// follows scale x: radius 4 at scale 2 gives 4 * 1.25 * 2 = 10. The box collider made at spawn
    /// is not resized here.
    /// </summary>
    public static bool SetScale(eCharaID id, int index, float x, float y, float z, bool is_calc_radius=true ) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_Scale = new Vector3(x, y, z);
			if(is_calc_radius){
				//	オブジェクト拡大率に伴いコライダーのサイズも拡大
				GalviroInfo.BODY kib = GetGalviroInfo(chara.m_Id);
				SphereCollider sphereCol = chara.m_Obj.GetComponentInChildren<SphereCollider>();
				if(sphereCol != null){
					sphereCol.radius = kib.m_ColliderRadius * CharacterManager.c_MultRadius * chara.m_Scale.x;
				}
			}
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// SubScale is not flagged for renewal here; Update flags the entry itself while the value is
    /// above 0.
    /// </summary>
    public static bool SetSubScale(eCharaID id, int index, float sub_scale) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_SubScale = sub_scale;
            return true;
        }
        return false;
    }

    /// <summary>
    /// A billboard entry is renewed every frame and gets the camera's billboard rotation added to
    /// its own.
    /// </summary>
    public static bool SetBillBoard(eCharaID id, int index, bool is_billborad) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_IsBillBoard = is_billborad;
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The fix offset is only replaced when the mode is turned on. Turning it off keeps the old
    /// offset, and the last computed position stays in m_Position.
    /// </summary>
    public static bool SetCameraFix(eCharaID id, int index, bool is_camerafix, float x=0, float y=0, float z=0) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            chara.m_IsCameraFix = is_camerafix;
            if (chara.m_IsCameraFix) {
                chara.m_FixPosition = new Vector3(x, y, z);
            }
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

	/// <summary>
	/// Only the state changes. Unlike SetFoundState, EscapeCharacter or PanicCharacter, no
	/// animation or timer is started.
	/// </summary>
	public static bool SetState(eCharaID id, int index, eState state) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			chara.m_State = state;
			chara.m_IsRenew = true;
			return true;
		}
		return false;
	}



    /// <summary>
    /// Same as SetShader with id 2.
    /// </summary>
    public static bool SetShaderBlack(eCharaID id, int index) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            ChangeShader(chara.m_Obj, 2);
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// shader_id 0 only turns shadows off.
    /// </summary>
    public static bool SetShader( eCharaID id, int index, int shader_id=0 ) {
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
            ChangeShader(chara.m_Obj, shader_id);
            chara.m_IsRenew = true;
            return true;
        }
        return false;
    }

	/// <summary>
	/// The character is not moved; only the stored point number changes.
	/// </summary>
	public static bool SetPointIndex( eCharaID id, int index, int point_index ) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_PointIndex = point_index;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks a character as found. It goes back to Born, its hit points are scaled by level and
	/// honey, warp triggers are turned off and an escape deadline is counted from found_ticks.
	/// Optionally the EF04_EXICON effect is shown. TOUJOU then plays with its appear sound.
	/// </summary>
	public static bool SetFoundState( eCharaID id, int index, long found_ticks, bool enable_effect=true ){
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_State = eState.Born;
			caao.m_FoundTicks = found_ticks;

			GalviroInfo.BODY kib = GetGalviroInfo(id);

			// hp_percent is indexed by SceneManager.GetGalviroLevel and honey_percent by
			// SceneManager.HoneyEkisu, so these must return 0 to 3 and 0 to 2.
			float[] hp_percent = new float[] {
				1.0f,        //  1.0 
				0.75f,       //	3/4
				0.5f,        //	2/4
				0.25f        //	1/4
			};
			float[] honey_percent = new float[] {
				1.0f,        //  ハニーなし
				0.7f,        //  ハニー１
				0.5f         //  ハニー２       
			};

            // Example: table Hp of 100 at level 1 with honey 1 gives 100 * 0.75 * 0.7 = 52.5, and
            // a big character doubles that to 105.
            caao.m_Hp = kib.m_Hp * hp_percent[SceneManager.GetGalviroLevel((int)id)] * honey_percent[SceneManager.HoneyEkisu()];
            if (caao.m_Big) {
                caao.m_Hp *= 2;
            }

			caao.m_WarpTapNum = 0;
			caao.m_WarpTicks = 0;

			// A big character gets five times the base escape time before the fluctuation is
			// added.
			float sec = kib.m_EscapeSec;
			if(caao.m_Big){
				sec *= 5f;
			}
			if (sec > 0 && kib.m_EscapeSecFluctuation > 0) {
				sec += MathManager.Rand(0f, kib.m_EscapeSecFluctuation);
			}
			long res_sec = MathManager.ConvHHMMSS2Ticks(0, 0, (int)MathManager.RoundUp(sec));

			//	トリモチを使っている場合の逃走リミット変増
			double times = 1;
			if(SceneManager.EnableTrimoti()){
				times = 1.3f;
			}

			// The deadline counts from found_ticks, not from now. With R ticks from the conversion
			// it is found_ticks plus 2R, or plus 2.6R with trimoti. Escape stays disabled only
			// when this sum is 0.
			caao.m_EscapeTicks = caao.m_FoundTicks + (long)((res_sec + res_sec) * times);

			caao.m_EnableWarpTap = false;
			caao.m_EnableWarpSec = false;
			if (caao.m_EscapeTicks > 0) {
				caao.m_EnableEscapeSec = true;
			} else {
				caao.m_EnableEscapeSec = false;
			}

			// The effect is keyed by index alone, not by id. It sits above the character by half
			// the scaled collider radius, at half the character's scale.
			if (enable_effect) {
				ItemManager.MakeItem(ItemManager.eItemID.EF04_EXICON, index, true);
				ItemManager.SetPosition(ItemManager.eItemID.EF04_EXICON, index, caao.m_Position.x, caao.m_Position.y + kib.m_ColliderRadius * CharacterManager.c_MultRadius * caao.m_Scale.y / 2, caao.m_Position.z);
				ItemManager.SetScale(ItemManager.eItemID.EF04_EXICON, index, caao.m_Scale.x / 2, caao.m_Scale.y / 2, 1);
				ItemManager.SetBillBoard(ItemManager.eItemID.EF04_EXICON, index, true);
			}
			CharacterManager.PlayAnimation(id, index, eAnimID.TOUJOU, SceneManager.GetUVAnimScriptDataTop(), false);
			caao.m_IsRenew = true;

			return true;
		}
		return false;
	}


	/// <summary>
	/// Fresh spawn setup. The character gets full table hit points with no level or honey scaling,
	/// a possible big roll, birth and found times of now, and an escape deadline counted from now.
	/// Warp triggers start off; Update turns them on when Born ends.
	/// </summary>
	public static bool InitNewParameter( eCharaID id, int index ){
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {

			GalviroInfo.BODY kib = GetGalviroInfo(id);

            caao.m_Hp = kib.m_Hp;

            caao.m_Big = false;
            // 大物出現
            if (SceneManager.GetGalviroNum((int)id) > 0 && MathManager.Rand(100) < SceneManager.DodekaRate()) {
                caao.m_Big = true;
            }

			caao.m_TwincleIntervalTime = (float)kib.m_TwincleIntervalSec + MathManager.Rand(0f, kib.m_TwincleIntervalSecFluctuation);
			caao.m_BornTicks = System.DateTime.Now.Ticks;
			caao.m_FoundTicks = System.DateTime.Now.Ticks;

			caao.m_AnimTime = 0;

			caao.m_WarpTapNum = 0;
			caao.m_WarpTicks = 0;

			// Unlike in SetFoundState, the big flag does not stretch this escape time.
			float sec = kib.m_EscapeSec;
			if (sec > 0 && kib.m_EscapeSecFluctuation > 0) {
				sec += MathManager.Rand(0f, kib.m_EscapeSecFluctuation);
			}
			long res_sec = MathManager.ConvHHMMSS2Ticks(0, 0, (int)MathManager.RoundUp(sec));

			//	トリモチを使っている場合の逃走リミット変増
			double times = 1;
			if(SceneManager.EnableTrimoti()){
				times = 1.3f;
			}

			caao.m_EscapeTicks = caao.m_FoundTicks + (long)((res_sec + res_sec) * times);

			caao.m_EnableWarpTap = false;
			caao.m_EnableWarpSec = false;
			if (caao.m_EscapeTicks > 0) {
				caao.m_EnableEscapeSec = true;
			} else {
				caao.m_EnableEscapeSec = false;
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Sets hit points directly, with no clamping.
	/// </summary>
	public static bool SetHp(eCharaID id, int index, float hp) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_Hp = hp;
			return true;
		}
		return false;
	}

	/// <summary>
	/// False both for a normal character and when no entry matches.
	/// </summary>
	public static bool IsBig( eCharaID id, int index ){
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			return caao.m_Big;
		}
		return false;
	}


	/// <summary>
	/// A positive tick enables the time warp, and 0 or below disables it. The tap count and escape
	/// setters below follow the same rule.
	/// </summary>
	public static bool SetWarpTicks(eCharaID id, int index, long warp_ticks) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_WarpTicks = warp_ticks;
			if (caao.m_WarpTicks > 0) {
				caao.m_EnableWarpSec = true;
			} else {
				caao.m_EnableWarpSec = false;
			}
			return true;
		}
		return false;
	}

	public static bool SetWarptapNum(eCharaID id, int index, int warp_tap_num) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_WarpTapNum = warp_tap_num;
			if (caao.m_WarpTapNum > 0) {
				caao.m_EnableWarpTap = true;
			} else {
				caao.m_EnableWarpTap = false;
			}
			return true;
		}
		return false;
	}

	public static bool SetEscapeTicks(eCharaID id, int index, long escape_ticks) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_EscapeTicks = escape_ticks;
			if (caao.m_EscapeTicks > 0) {
				caao.m_EnableEscapeSec = true;
			} else {
				caao.m_EnableEscapeSec = false;
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Stored only; Update never reads the birth time.
	/// </summary>
	public static bool SetBornTicks(eCharaID id, int index, long born_ticks) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_BornTicks = born_ticks;
			return true;
		}
		return false;
	}

	public static bool SetFoundTicks(eCharaID id, int index, long found_ticks) {
		CharaObj caao = FindCharaObj(id, index);
		if (caao != null) {
			caao.m_FoundTicks = found_ticks;
			return true;
		}
		return false;
	}


	/// <summary>
	/// Moves a new entry into an old one's place. Position, ground height and point index are
	/// copied, and so are the birth and found times when the source has them. Warp and escape
	/// values are not copied; the destination's enable flags are rebuilt from its own current
	/// values.
	/// </summary>
	public static bool TakeOverParameter( eCharaID dst_id, int dst_index, eCharaID src_id, int src_index ){
		CharaObj caao1 = FindCharaObj(dst_id, dst_index);
		CharaObj caao2 = FindCharaObj(src_id, src_index);
		if (caao1 != null && caao2 != null) {

			SetPosition(dst_id, dst_index, caao2.m_Position.x, caao2.m_Position.y, caao2.m_Position.z);
			SetPointIndex(dst_id, dst_index, caao2.m_PointIndex);
			GalviroInfo.BODY kib = GetGalviroInfo(dst_id);

			// A source time of 0 leaves the destination's own value.
			if (caao2.m_BornTicks > 0) {
				caao1.m_BornTicks = caao2.m_BornTicks;
			}
			if (caao2.m_FoundTicks > 0) {
				caao1.m_FoundTicks = caao2.m_FoundTicks;
			}

			if (caao1.m_WarpTapNum > 0) {
                caao1.m_EnableWarpTap = true;
			} else {
                caao1.m_EnableWarpTap = false;
			}
			if (caao1.m_WarpTicks > 0) {
                caao1.m_EnableWarpSec = true;
			} else {
                caao1.m_EnableWarpSec = false;
			}
			if (caao1.m_EscapeTicks > 0) {
                caao1.m_EnableEscapeSec = true;
			} else {
                caao1.m_EnableEscapeSec = false;
			}
			return true;
		}
		return false;
	}




    /// <summary>
    /// Moves child subtrees of the character that sit on src_layer to dst_layer.
    /// CheckChangeLayerNum decides which objects are checked.
    /// </summary>
    public static bool ChangeLayer( eCharaID id, int index, int src_layer, int dst_layer ) { 
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) { 
            CheckChangeLayerNum(chara.m_Obj, src_layer, dst_layer); 
            return true; 
        } 
        return false; 
    } 
     
    /// <summary>
    /// Linear search by the "name*index" key, returning the first match or null. Every id-and-index
    /// method depends on it, so an id at or above Max fails on the name table before any entry is
    /// compared.
    /// </summary>
    private static CharaObj FindCharaObj( eCharaID id, int index ) { 
        if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) && (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0)) { 
            for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) { 
                if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Name == (m_CharacterName[(int)id] + "*" + index)) { 
                    return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i]; 
                } 
            } 
        } 
        return null; 
    }


     
    /// <summary>
    /// Count of real characters; the ids after Max are not included.
    /// </summary>
    public static int GetCharaIDMax() { 
        return (int)eCharaID.Max; 
    } 
     
    /// <summary>
    /// Counts every entry, sparkle markers and dying entries included.
    /// </summary>
    public static int GetCharaNum() { 
        if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj == null) { 
            return 0; 
        } 
        return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; 
    } 
     
    /// <summary>
    /// Counts NP03_GAICHU entries in any state except Dead, so Escape and ReserveDead ones are
    /// still counted.
    /// </summary>
    public static int GetInsectPestNum() { 
        int num = 0;
		if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) && (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0)) { 
            for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) { 
                if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id == eCharaID.NP03_GAICHU) &&
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State != eState.Dead)
					) { 
                    num += 1; 
                 } 
            } 
        }
        return num;
    } 
	 
	/// <summary>
	/// Uses the same alive set as IsLive but leaves out NP03_GAICHU.
	/// </summary>
	public static int GetGalviroNum() { 
        int num = 0;
		if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) && (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0)) { 
            for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) { 
				if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id != eCharaID.NP03_GAICHU) {
	                if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.Born) ||
						(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.Live) ||
						(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.Panic) ||
						(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.WarpOut) ||
						(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.WarpIn) ||
						(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State == eState.Twincle)
						) { 
	                    num += 1; 
	                 } 
				}
            } 
        }
        return num;
    } 

	public static eAnimID GetAnimId(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_AnimId;
		}
		return eAnimID.Max;
	}

	/// <summary>
	/// Returns true unless an Animation component exists and its "anim" clip is stopped. A missing
	/// character, or one without Animation, reads as still playing.
	/// </summary>
	public static bool IsPlayingAnim(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			Animation ani01 = chara.m_Obj.GetComponentInChildren<Animation>();
			if (ani01 != null) {
				if (ani01.IsPlaying("anim") == false) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// GetPosition, GetRotation and GetScale return Vector3.zero for a missing entry, which cannot
	/// be told apart from a real zero.
	/// </summary>
	public static Vector3 GetPosition(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_Position;
		}
		return Vector3.zero;
	}

	public static Vector3 GetRotation(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_Rotation;
		}
		return Vector3.zero;
	}

	public static Vector3 GetScale(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_Scale;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Non is returned for a missing entry.
	/// </summary>
	public static eState GetState(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_State;
		}
		return eState.Non;
	}



	/// <summary>
	/// The point value per note type is read from the NP03_GAICHU row whatever character is
	/// involved. An unknown note_id gets note 0's value.
	/// </summary>
	public static int GetNoteGalviroPoint( int note_id ) {
		int galviro_point = 0;
		GalviroInfo.BODY kib = GetGalviroInfo(eCharaID.NP03_GAICHU);
		switch (note_id) {
		default:
			galviro_point = kib.m_Note0;
			break;
		case 0:
			galviro_point = kib.m_Note0;
			break;
		case 1:
			galviro_point = kib.m_Note1;
			break;
		case 2:
			galviro_point = kib.m_Note2;
			break;
		case 3:
			galviro_point = kib.m_Note3;
			break;
		case 4:
			galviro_point = kib.m_Note4;
			break;
		case 5:
			galviro_point = kib.m_Note5;
			break;
		case 6:
			galviro_point = kib.m_Note6;
			break;
		}
		return galviro_point;
	}

	/// <summary>
	/// Total note points for a character. For each of the seven note types, the points per note
	/// from the NP03_GAICHU row are multiplied by the number of notes this character yields at the
	/// level. Example: 3 notes of a type worth 10 give 30. With dodeka the total is multiplied by
	/// 5.
	/// </summary>
	public static int GetAllNoteGalviroPoint( eCharaID id, bool dodeka, int lv=-1 ) {
		int galviro_point = 0;
		int note_num = 0;
		int note_galviro = 0;

		GalviroInfo.BODY kib = GetGalviroInfo(id);
		GalviroInfo.BODY gaichu = GetGalviroInfo(eCharaID.NP03_GAICHU);

		// lv -1 means the character's current level from SceneManager.
		int _level = lv;
		if(lv == -1){
			_level = SceneManager.GetGalviroLevel((int)id);
		}

		for (int note_id = 0; note_id < 7; note_id++) {
			switch (note_id) {
			default:
				note_galviro = gaichu.m_Note0;
				break;
			case 0:
				note_galviro = gaichu.m_Note0;
				break;
			case 1:
				note_galviro = gaichu.m_Note1;
				break;
			case 2:
				note_galviro = gaichu.m_Note2;
				break;
			case 3:
				note_galviro = gaichu.m_Note3;
				break;
			case 4:
				note_galviro = gaichu.m_Note4;
				break;
			case 5:
				note_galviro = gaichu.m_Note5;
				break;
			case 6:
				note_galviro = gaichu.m_Note6;
				break;
			}

			GetNoteNumLv(_level, note_id, kib, ref note_num);

			if (note_num > 0) {
				// The repeated addition equals count times point value; nothing is added when the
				// count is 0 or negative.
				for (int i = 0; i < note_num; i++) {
					galviro_point += note_galviro;
				}
			}
		}
		if (dodeka) {
			galviro_point *= 5;
		}
		return galviro_point;
	}

	/// <summary>
	/// Looks up how many notes of one type a row gives at a level. Levels 3 and 4 share the third
	/// table, and any other level uses the base table. A note index outside 0 to 6 is read as 0.
	/// </summary>
	public static void GetNoteNumLv(int lv, int note_index, GalviroInfo.BODY kib, ref int num) {
        int[] lv0 = new int[7] { kib.m_Note0, kib.m_Note1, kib.m_Note2, kib.m_Note3, kib.m_Note4, kib.m_Note5, kib.m_Note6 };
        int[] lv1 = new int[7] { kib.m_Note0_1, kib.m_Note1_1, kib.m_Note2_1, kib.m_Note3_1, kib.m_Note4_1, kib.m_Note5_1, kib.m_Note6_1 };
        int[] lv2 = new int[7] { kib.m_Note0_2, kib.m_Note1_2, kib.m_Note2_2, kib.m_Note3_2, kib.m_Note4_2, kib.m_Note5_2, kib.m_Note6_2 };
        int[] lv3 = new int[7] { kib.m_Note0_3, kib.m_Note1_3, kib.m_Note2_3, kib.m_Note3_3, kib.m_Note4_3, kib.m_Note5_3, kib.m_Note6_3 };
        if (note_index < 0 || note_index >= 7) {
            note_index = 0;
        }

		switch (lv) {
		default:			
            num = lv0[note_index];
			break;
		case 0:
			num = lv0[note_index];
			break;
		case 1:
			num = lv1[note_index];
			break;
		case 2:
			num = lv2[note_index];
			break;
		case 3:
        case 4:
			num = lv3[note_index];
			break;
		}
	}

	/// <summary>
	/// Makes the note items the character drops: for each of the seven types, as many as
	/// GetNoteNumLv gives at the character's current level. Each note starts at x 0 at the
	/// character's height and flies to a random target. It gets a random width and a 28-unit box
	/// tagged ColliNote.
	/// </summary>
	public static bool MakeNote( eCharaID id, int index, string tag_name, bool big ) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {

			int note_num = 0;
			ItemManager.eItemID item_id = ItemManager.eItemID.EF06_NOTE_00;

			float tmp_f;
            float pos_x;

			float min = 0;
			float max = 0;
			string s_id = "";
			GalviroInfo.BODY tmp_kib = GetGalviroInfo(id);
			GalviroInfo.BODY kib = GetGalviroInfo(eCharaID.NP03_GAICHU);

			for (int note_id = 0; note_id < 7; note_id++) {
				// Scale limits come from the row whose eCharaID number equals the note type, so
				// note type 3 reads the NP04_KODAMANJU row. Limits of 0 fall back to 0.5 and
				// c_MultRadius.
				GalviroInfo.BODY kib1 = GetGalviroInfo((eCharaID)note_id);

				s_id = "ColliNote";

				min = kib1.m_NoteScaleMin;
				max = kib1.m_NoteScaleMax;
				if(min == 0){
					min = 0.5f;
				}
				if(max == 0){
					max = CharacterManager.c_MultRadius;
				}

				switch (note_id) {
				default:
					item_id = ItemManager.eItemID.EF06_NOTE_00;
					break;
				case 0:
					item_id = ItemManager.eItemID.EF06_NOTE_00;
					break;
				case 1:
					item_id = ItemManager.eItemID.EF06_NOTE_01;
					break;
				case 2:
					item_id = ItemManager.eItemID.EF06_NOTE_02;
					break;
				case 3:
					item_id = ItemManager.eItemID.EF06_NOTE_03;
					break;
				case 4:
					item_id = ItemManager.eItemID.EF06_NOTE_04;
					break;
				case 5:
					item_id = ItemManager.eItemID.EF06_NOTE_05;
					break;
				case 6:
					item_id = ItemManager.eItemID.EF06_NOTE_06;
					break;
				}

				// Items are numbered from 0 within each note type, so a second MakeNote call
				// passes the same item numbers again.
				GetNoteNumLv(SceneManager.GetGalviroLevel((int)id), note_id, tmp_kib, ref note_num);

				if (note_num > 0) {
					for (int i = 0; i < note_num; i++) {
						ItemManager.MakeItem(item_id, i, true);
						ItemManager.ChangeLayer(item_id, i, 0, 10);	// 強制うきうきレイヤーに変更
						// Even-numbered notes get a positive first coordinate and odd-numbered
						// ones a negative one, each up to 70 from centre.
						if (i % 2 == 0) {
							tmp_f = MathManager.Rand(0f, 70f);
							tmp_f *= 1f;
						} else {
							tmp_f = MathManager.Rand(0f, 70f);
							tmp_f *= -1f;
						}

						// The second target coordinate is Rand(0, 180) - 90 + 10, from -80 to 100.
						// It is moved 15 further when a banner is down.
						pos_x = MathManager.Rand(0f, 180f);
						pos_x -= 90f;
						pos_x += 10f;

                        if (SceneManager.IsDownBanner()) {
							pos_x += 15;
						}

						ItemManager.SetPosition(item_id, i, 0, chara.m_Position.y, -10);
						ItemManager.SetTargetPosition(item_id, i, tmp_f, pos_x, -10);
						ItemManager.SetChangePosition(item_id, i, 20, 0.1f);
						tmp_f = MathManager.Rand(min, max);
						ItemManager.SetScale(item_id, i, tmp_f, 1, 1);
						ItemManager.SetBoxCollider(item_id, i, 28f, s_id);
						if (big) {
							ItemManager.SetBig(item_id, i);
						}
					}
				}
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns 0 when no entry matches, the same value a character without a renderer holds.
	/// </summary>
	public static int GetColID(eCharaID id, int index) {
		CharaObj chara = FindCharaObj(id, index);
		if (chara != null) {
			return chara.m_ColID;
		}
		return 0;
	}



	/// <summary>
	/// Removes only the first entry whose key matches. The list entry goes at once, while Destroy
	/// takes effect at the end of the frame.
	/// </summary>
	public static void DeleteCharaObj( eCharaID id, int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Name == (m_CharacterName[(int)id] + "*" + index)) {
						Destroy(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Obj);
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.RemoveAt(i);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Empties the list. The loop's i--, i++ leaves i at 0 after each pass, so every pass destroys
	/// and removes the first entry until none remain. is_immediate chooses DestroyImmediate.
	/// </summary>
	public static void DeleteCharaObjAll( bool is_immediate=false ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i--, i++) {
                    if (is_immediate == false) {
                        Destroy(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Obj);
                    } else {
                        DestroyImmediate(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Obj);
                    }
                    SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.RemoveAt(i);
                }
			}
		}
	}

    /// <summary>
    /// Removes only entries with no UV animation, such as sparkle markers or characters never
    /// animated. i is stepped back after each removal so the shifted entry is checked.
    /// </summary>
    public static void DeleteCharaObjList(bool is_immediate=false) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
                    if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_UVAnim == null) {
                        if (is_immediate == false) {
                            Destroy(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Obj);
                        } else {
                            DestroyImmediate(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Obj);
                        }
                        SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.RemoveAt(i);
                        i -= 1;
                    }
                }
            }
		}
	}





    /***** ************************************************ *****/
    // UVAnim

    public static bool MakeUVAnim( eCharaID id, int index, byte[] uvanim_buff, int[] uvanim_id, CharacterManager.eAnimID anim_id ) {
        // Replaces the character's UV animations. It stops the old ones, then builds one
        // UVAnimManager per id on the prefab copy. m_AnimId is recorded even if no id turns out to
        // be valid.
        CharaObj chara = FindCharaObj(id, index);
        if (chara != null) {
			chara.m_AnimId = anim_id;
            if (chara.m_UVAnim != null) {
                for (int i = 0; i < chara.m_UVAnim.Length; i++) {
                    if (chara.m_UVAnim[i] != null) {
                        chara.m_UVAnim[i].ForcedTermination();
                    }
                }
                chara.m_UVAnim = null;
            }
            chara.m_UVAnim = new UVAnimManager[uvanim_id.Length];
            for (int i = 0; i < uvanim_id.Length; i++) {
                // Ids are 1-based. An id of 0, a negative id or one above m_UVAnimMax leaves a
                // null slot, which Update skips when playing.
                if (uvanim_id[i] <= 0 || uvanim_id[i] > SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimMax) {
                    continue;
                }

                chara.m_UVAnim[i] = new UVAnimManager();
                // Init gets the wrapper's first child, the prefab copy, together with the script
                // data.
                chara.m_UVAnim[i].Init(chara.m_Obj.transform.GetChild(0).gameObject, uvanim_buff);
				// Both the table and its m_UVAnim_AsIndex are 1-based: id 5 reads m_UVAnimInfo[4],
				// and an AsIndex of 12 passes 11 to Start.
				chara.m_UVAnim[i].Start(SingletonMonoBehaviour<CharacterManager>.Instance.m_UVAnimInfo[uvanim_id[i] - 1].m_UVAnim_AsIndex - 1);
            }
            return true;
        }
        return false;
    }



    /// <summary>
    /// Resolves anim_id to UV animation ids from the character's row and hands them to MakeUVAnim.
    /// When the first id is 0, the TOUJOU id is used instead. If that is also 0, nothing plays and
    /// false is returned; false is also returned when the character is missing.
    /// </summary>
    public static bool PlayAnimation(eCharaID id, int index, eAnimID anim_id, byte[] uvanim_buff, bool is_change_se=false) { 
        int[] tmp_id;
        switch (anim_id) { 
        case eAnimID.TOUJOU:
            tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimToujou }; 

            CharaObj chara01 = FindCharaObj(id, index);
            if (chara01 != null) {
				// NP14_OBAKE with is_change_se uses the short ghost sound instead of its table
				// entry.
				if(id == eCharaID.NP14_OBAKE && is_change_se){
					SoundManager.PlaySE(SoundManager.eSE.KO_APPEAR_GHOST_SHORT, 0, chara01.m_Volume, 0.5f, false);
				} else {
					SoundManager.PlaySE(m_CharacterAppearSE[(int)id], 0, chara01.m_Volume, 0.5f, false);
				}
                // The appear sound plays at m_Volume, and the volume then drops to 0, so repeated
                // TOUJOU calls are silent until SetVolume raises it again. The fallback to TOUJOU
                // for an empty slot plays no sound.
                chara01.m_Volume = 0;
            }
            break;
		case eAnimID.TAIKI:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimTaiki }; 
			break;
		case eAnimID.TALK_A:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimTalkA }; 
			break;
		case eAnimID.TALK_B:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimTalkB }; 
			break;
		case eAnimID.TALK_C:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimTalkC }; 
			break;
		case eAnimID.PANIC:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimPanic }; 
			break;
		case eAnimID.SPECIAL:
			tmp_id = new int[4] { 
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialA,
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialB,
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialC,
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialD
			}; 
			break;
		case eAnimID.SPECIAL_A:
			tmp_id = new int[1] { 
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialA,
			}; 
			break;
		case eAnimID.SPECIAL_B:
			tmp_id = new int[1] { 
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialB,
			}; 
			break;
		case eAnimID.SPECIAL_C:
			tmp_id = new int[1] { 
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialC,
			}; 
			break;
		case eAnimID.SPECIAL_D:
			tmp_id = new int[1] { 
				SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimSpecialD,
			}; 
			break;
		case eAnimID.LISTEN:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimListen }; 
			break;
		case eAnimID.ESCAPE:
			tmp_id = new int[1] { SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimEscape }; 
			break;
		default:
			tmp_id = new int[1];
			tmp_id[0] = 0;
			break;
        } 
		// Only the first slot is checked, so SPECIAL with an empty A slot gets TOUJOU in that slot
		// and keeps B to D.
		if(tmp_id[0] == 0){
			tmp_id[0] = SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)id].m_AnimToujou;
			if(tmp_id[0] == 0){
				return false;
			}
		}
        return MakeUVAnim(id, index, uvanim_buff, tmp_id, anim_id); 
    }


	/// <summary>
	/// The volume is only read when TOUJOU plays.
	/// </summary>
	public static void SetVolume( eCharaID id, int index, float vol ) {

        CharaObj chara01 = FindCharaObj(id, index);
        if (chara01 != null) {
	        chara01.m_Volume = vol;
	    }
	}


	/// <summary>
	/// Maps a GameObject name back to an eCharaID number plus one by cutting at the first '(', as
	/// in Unity's "(Clone)" suffix. For example, "np02_kodamayoru(Clone)" gives 2. A name that does
	/// not match returns 0, and a lookup key with "*index" does not match.
	/// </summary>
	public static int GetCharacterID( string name ) {
		int char_id = 0;
		string[] split_name = name.Split(new char[] { '(' });
		for (int i = 0; i < CharacterManager.m_CharacterName.Length; ++i) { 
			if (CharacterManager.m_CharacterName[i] == split_name[0]) {
                char_id = i + 1;
				break;
			}
		}
		return char_id;
    }


    // 収穫：回転するやつ用
    public static int HarvestCharacter( int game_id, byte[] uvanim_buff, ref CharacterManager.eCharaID capture_char_id ) {
        // Capture by collider id. A normal character is counted in SceneManager, plays a scale
        // note sound and the get sound, is removed, and returns 0. NP03_GAICHU is set to Dead with
        // ESCAPE playing, is left for Update to remove, and returns its point number plus one. 0
        // is also returned when nothing matches.
        if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
                    if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id != eCharaID.NP03_GAICHU){
	                        SceneManager.AddGalviroNum(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, 1);

							// The note sound is enum value 18 plus the music scale, and only plays
							// for scales 0 to 7: scale 3 plays 21.
							int se_id = 18;	//	SE配置の音階開始位置が18
							if(SceneManager.GetMusicScale() >= 0 && SceneManager.GetMusicScale() <= 7){
	                        	se_id += SceneManager.GetMusicScale();
								SoundManager.PlaySE((SoundManager.eSE)se_id, 1, 1.0f, 0.0f, true);
							}
							// Removal is by id and index, and the method returns at once, so the
							// loop never continues over the shortened list.
							DeleteCharaObj(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index);
							SoundManager.PlaySE(SoundManager.eSE.KO_GALVIRO_GET, 0, 1.0f, 0.0f, true);

	                        return 0;
						} else {
	                        SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State = eState.Dead;
							CharacterManager.PlayAnimation(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index, eAnimID.ESCAPE, uvanim_buff, false);

							SoundManager.PlaySE(SoundManager.eSE.KO_AMI_SWING_SMALL, 0, 1.0f, 0.0f, false);

	                        return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_PointIndex + 1;
						}

                    }
                }
            }
        }
        return 0;
    }


	/// <summary>
	/// Finds any entry, sparkle or character, by collider id and reports its id and index. The refs
	/// are left untouched when nothing matches.
	/// </summary>
	public static bool FoundTwincle( int col_id, ref int char_id, ref int char_index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == col_id) {
						char_id = (int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id;
						char_index = SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index;
						return true;
					}
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Uses the same lookup as FoundTwincle, so it also matches sparkle entries.
	/// </summary>
	public static bool FoundCharactor( int col_id, ref int char_id, ref int char_index ) {
        return FoundTwincle(col_id, ref char_id, ref char_index);
    }



	/// <summary>
	/// NP01_GALVIRO doubles as the "not found" result and cannot be told apart from a real match.
	/// </summary>
	public static eCharaID FindGameIdCharacter( int game_id ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id;
					}
				}
			}
		}
		return CharacterManager.eCharaID.NP01_GALVIRO;
	}

	/// <summary>
	/// Returns Vector3.zero when nothing matches.
	/// </summary>
	public static Vector3 FindGameIdPosition( int game_id ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Position;
					}
				}
			}
		}
		return Vector3.zero;
	}


	/// <summary>
	/// Returns Non when nothing matches.
	/// </summary>
	public static eState FindGameIdState( int game_id ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
				for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State;
					}
				}
			}
		}
		return eState.Non;
	}



    // キャラクタータッチ
    public static float DamageCharacter( int game_id, float attack_num ) {
		// Applies a touch to the entry with this collider id and returns its new hit points, or -1
		// when none matches. Hit points are clamped at 0. The reaction (PANIC for a second, touch
		// sounds, 0.4 enlargement) plays only when the result before clamping is 0 or above. So 10
		// - 3 reacts with 7, 3 - 3 reacts with 0, and 2 - 3 gives 0 with no reaction.
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
                    if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Hp -= attack_num;
						if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Hp < 0) {
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Hp = 0;
						} else {

							if (GetGalviroInfo(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id).m_AnimPanic > 0) {
								PlayAnimation(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index, eAnimID.PANIC, SceneManager.GetUVAnimScriptDataTop(), false);
								SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_AnimTime = 1f;
							}

							SoundManager.PlaySE(SoundManager.eSE.KO_TOUCH_MAIN, 1, 1.0f, 0.0f, true);

							// Entries set to SoundManager.eSE.Max in the touch table play no
							// voice.
							if(m_CharacterTouchSE[(int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id] != SoundManager.eSE.Max){
								SoundManager.PlaySE(m_CharacterTouchSE[(int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id], 2, 1.0f, 0.0f, true);
							}

							//	ダメージでおおきくしてみる
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_SubScale = 0.4f;
						}

						//	ワープ回数減少
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum -= 1;
						// Every touch, even one that drains hit points, also counts one tap toward
						// a warp.
						if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum < 0) {
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum = 0;
						}                        
						return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Hp;
                    }
                }
            }
        }
		return -1;
    }


    // キャラクター逃走:トリモチ用
    public static void EscapeCharacter( int game_id, byte[] uvanim_buff ) {
		// Trimoti hit. The character enters Escape, which Update does not move, and gets a
		// SubScale of scale x / 180. Scale 90 enlarges it by half, and it shrinks back at 2 per
		// second. NP03_GAICHU gets the same treatment without PANIC.
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
                    if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) {
						if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id != eCharaID.NP03_GAICHU){
							PlayAnimation(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index, eAnimID.PANIC, uvanim_buff, false);
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State = eState.Escape;
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_SubScale = SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Scale.x / 180;
						} else {
	                        SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State = eState.Escape;
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_SubScale = SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Scale.x / 180;
                        
						}
						return;
                    }
                }
            }
        }
    }

    
	// キャラクター逃走：ラインドライブ用
    public static void PanicCharacter( int game_id, byte[] uvanim_buff, bool is_left, int escape_num ) {
		// Line drive hit on a character other than NP03_GAICHU. It plays PANIC and the escape
		// sound, hops up at 2.5, adds one to the panic count and takes one tap off the warp count.
		// Horizontal speed is left as it was.
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
                    if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_ColID == game_id) && (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id != eCharaID.NP03_GAICHU)) {
						PlayAnimation(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id, SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Index, eAnimID.PANIC, uvanim_buff, false);
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_State = eState.Panic;

						int se_id = SingletonMonoBehaviour<CharacterManager>.Instance.m_GalviroInfo[(int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id].m_EscapeSE;
						if (se_id > 0) {
							se_id = 35 + se_id - 1;		//	ＳＥ配置の曲配置間隔は35-1個
							SoundManager.PlaySE((SoundManager.eSE)se_id, 0, 1.0f, 0.0f, true);					
						}
						// With speed 2.5 and gravity 0.15 per frame, the hop rises about 22 units
						// over 17 frames. If horizontal speed is still 0 from spawn, the character
						// lands back on m_GroundPosition.
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Speed.y = 2.5f;

						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_PanicNum += 1;

						//	ワープ回数減少
						SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum -= 1;
						if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum < 0) {
							SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_WarpTapNum = 0;
						}                        
						return;
                    }
                }
            }
        }
    }


	//	害虫が存在しているか確認
	public static bool ExistInsectPest() {
		// True if any NP03_GAICHU entry exists, whatever its state.
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id == eCharaID.NP03_GAICHU){
						return true;
					}
				}
			}
		}
		return false;
	}
    

	/// <summary>
	/// Counts entries for which IsLive holds, NP03_GAICHU and sparkle markers included.
	/// </summary>
	public static int GetLiveNum() {
		int num = 0;
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if(IsLive(i)){
						num += 1;
					}
				}
			}
		}
		return num;
	}

	/// <summary>
	/// index is a list position, not a character index. Positions at or beyond Count give false,
	/// but a negative position is not checked.
	/// </summary>
	public static bool IsLive( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.Born) ||
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.Live) ||
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.Panic) ||
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.WarpOut) ||
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.WarpIn) ||
					(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State == eState.Twincle)
					) { 
					return true;
				}
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// List-position accessors. Each returns a default (0, a zero vector or Non) when the position
	/// is past the end, with no check for negative positions. Positions shift whenever an entry is
	/// removed.
	/// </summary>
	public static int GetPointIndex( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_PointIndex;
			}
		}
		return 0;
	}

	public static int GetId( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return (int)SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_Id;
			}
		}
		return 0;
	}

	public static Vector3 GetPosition( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_Position;
			}
		}
		return Vector3.zero;
	}

	public static Vector3 GetScale( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_Scale;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Sets state by list position, with no animation and no renewal.
	/// </summary>
	public static void SetState( int index, eState state ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State = state;
			}
		}
	}

	public static eState GetState( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_State;
			}
		}
		return eState.Non;
	}

	public static float GetHp( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_Hp;
			}
		}
		return 0;
	}

	public static long GetWarpTicks( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_WarpTicks;
			}
		}
		return 0;
	}

	public static int GetWarpTapNum( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_WarpTapNum;
			}
		}
		return 0;
	}

	public static long GetEscapeTicks( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_EscapeTicks;
			}
		}
		return 0;
	}

	public static long GetBornTicks( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_BornTicks;
			}
		}
		return 0;
	}

	public static long GetFoundTicks( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
            if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				return SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_FoundTicks;
			}
		}
		return 0;
	}



	/// <summary>
	/// Removes by list position; positions past the end are ignored.
	/// </summary>
	public static void DeleteCharaObj( int index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if ((SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) && (index < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count)) {
				Destroy(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[index].m_Obj);
				SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// True if any entry, of any character, stands on the point.
	/// </summary>
	public static bool CheckPointIndex(int point_index) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_PointIndex == point_index){
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same check, but entries of char_id are ignored.
	/// </summary>
	public static bool CheckPointIndex( eCharaID char_id, int point_index ) {
		if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj != null) {
			if (SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count > 0) {
                for (int i = 0; i < SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj.Count; i++) {
					if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_Id != char_id){
						if(SingletonMonoBehaviour<CharacterManager>.Instance.m_CharaObj[i].m_PointIndex == point_index){
							return true;
						}
					}
				}
			}
		}
        return false;
    }


    // レイヤー変更
    private static void ChangeLayerNum( GameObject game_obj, int layer_num ) {
        // Sets the layer on the object and, recursively, on every descendant.
        if (null == game_obj) {
            return;
        }

        game_obj.layer = layer_num;

        foreach (Transform obj_child in game_obj.transform) {
            if (null == obj_child) {
                continue;
            }

            ChangeLayerNum((GameObject)obj_child.gameObject, layer_num);
        }
    }

    /// <summary>
    /// Turns off shadow casting and receiving on every mesh and skinned mesh renderer under the
    /// object. For a shader_id above 0, it also swaps each renderer's shader for
    /// m_ShaderName[shader_id], found by Shader.Find. Renderer.material gives each renderer its own
    /// material instance, so objects sharing the material are not changed.
    /// </summary>
    private static void ChangeShader(GameObject game_obj, int shader_id=0) {
        //	半透明オブジェクトと、ラインドライブは３Ｄオブジェクトにチェンジするとかぶるので先に表示
        MeshRenderer[] mr01 = game_obj.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mr01.Length; i++) {
            mr01[i].castShadows = false;
            mr01[i].receiveShadows = false;

            if (shader_id > 0) {
				mr01[i].material.shader = Shader.Find(m_ShaderName[shader_id]);
            }
        }

        SkinnedMeshRenderer[] smr01 = game_obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < smr01.Length; i++) {
            smr01[i].castShadows = false;
            smr01[i].receiveShadows = false;

            if (shader_id > 0) {
				smr01[i].material.shader = Shader.Find(m_ShaderName[shader_id]);
            }
        }

    }

    private static bool CheckBillBoardObj(GameObject game_obj) {
        bool ret = false;
        if (null == game_obj) {
            return ret;
        }

        bool is_head;
		GameObject g_obj = game_obj;

        foreach (Transform obj_child in game_obj.transform) {
            if (null == obj_child) {
				//	子に何もせず自分の向きを180変化させ向きをあわせる。自分が親で子はない。
				g_obj.transform.position = new Vector3(g_obj.transform.position.x, -g_obj.transform.position.y, g_obj.transform.position.z);
				break;
            }
			g_obj = (GameObject)obj_child.gameObject;
			is_head = CheckBillBoardObj(g_obj);


            if (ret == false) {
                ret = is_head;
            }
        }

        return ret;
    }



    /// <summary>
    /// Walks the tree below game_obj. A child already on src_layer has its whole subtree moved to
    /// dst_layer without looking deeper, and other children are searched recursively. The root
    /// itself is not checked. Returns true if anything was moved.
    /// </summary>
    private static bool CheckChangeLayerNum(GameObject game_obj, int src_layer, int dst_layer) {
        bool ret = false;
        if (null == game_obj) {
            return ret;
        }

        bool is_head;
		GameObject g_obj = game_obj;

        foreach (Transform obj_child in game_obj.transform) {
            if (null == obj_child) {
				//	子に何もせず自分が条件ならば変更
                if (g_obj.layer == src_layer) {
                    ChangeLayerNum(g_obj, dst_layer);
					if (ret == false) {
						ret = true;
					}
                }
                continue;
            }
			g_obj = (GameObject)obj_child.gameObject;
            if (g_obj.layer == src_layer) {
                ChangeLayerNum(g_obj, dst_layer);
                
				if (ret == false) {
                    ret = true;
                }
            } else {
                is_head = CheckChangeLayerNum(g_obj, src_layer, dst_layer);


                if (ret == false) {
                    ret = is_head;
                }
            }
        }

        return ret;
    }

}
