/*
 * Declares the shared data types of SceneManager: small holder classes for tanks and rectangles,
 * enums that number its screens, items, levels, tutorial steps and UI layers, and structs for
 * generation points and the saved game state. Most enums end in a Max member equal to the count of
 * the members before it, which can size arrays and bound loops. SAVE_DATA stores enum-like states
 * as plain bytes or ints. It keeps each list as a count plus separate per-field arrays, so code
 * that saves and loads must read and write those arrays at matching indices.
 */
using UnityEngine;

// シーン管理クラス
public partial class SceneManager : SingletonMonoBehaviour<SceneManager> 
{
	// タンクのデータ
	private partial class TankData
	{
		/// <summary>
		/// Records a tank's type and the tick range it covers. The values are stored as given, with
		/// no check that end_ticks comes after start_ticks.
		/// </summary>
		public TankData(SceneManager.eTankType type, long start_ticks, long end_ticks)
		{
			m_Type = type;
			m_StartTicks = start_ticks;
			m_EndTicks = end_ticks;
		}
	}

	// 矩形のデータ
	private class RectData
	{
		public float m_Left;
		public float m_Top;
		public float m_Width;
		public float m_Height;

		/// <summary>
		/// Stores a rectangle by its left and top edges plus its size, so the right edge is m_Left
		/// + m_Width; for example, left 10 and width 30 put it at 40.
		/// </summary>
		public RectData(float left, float top, float width, float height)
		{
			m_Left = left;
			m_Top = top;
			m_Width = width;
			m_Height = height;
		}
	}

	// 壁紙の種類
	public enum eWallPaper
	{
		No1 = 0,
		No2,
		No3,
		No4,
		No5,
		No6,
        No7,
        No8,

		/// <summary>
		/// Max is 8, the count of No1 to No8, while Max2 is 7, the same value as No8.
		/// </summary>
		Max,	// 最大数
        Max2 = 7,
	};
	// コダマの部屋
	public enum eRoom
	{
		Lv0 = 0,
		Lv1,
		Lv2,
		Lv3,

		Max,	// 最大数
	};
	// 音階
	public enum eMusicalScale
	{
		Do = 0,		// ド
		Re,			// レ
		Mi,			// ミ
		Fa,			// ファ
		So,			// ソ
		La,			// ラ
		Ti,			// シ
		/// <summary>
		/// Do2 is the upper Do, the eighth note, so Max is 8.
		/// </summary>
		Do2,		// ド

		Max,	// 最大数
	};
	// SPUITの種類
	public enum eSpuitType
	{
		RT_Non = 0,		// なし
		RT_1Min,		// 1分
		RT_3Min,		// 3分
		RT_15Min,		// 15分
		RT_MUSHI_KORORI,		// 虫殺し
		RT_MUSHI_KORORI_A,		// 虫殺し（子供用）

		Max,	// 最大数
	};
	// TANKの種類
	public enum eTankType
	{
		/// <summary>
		/// TT_Non is 0, so a zero-initialised tank_type entry reads as no tank.
		/// </summary>
		TT_Non = 0,     // なし
		TT_Normal,      // ノーマル
		TT_MUSHI_KORORI,        // 虫殺し
		TT_MUSHI_KORORI_A,      // 虫殺し

		Max,	// 最大数
	};
	// 虫とり網
	public enum eButterflyNet
	{
		Small = 0,			// 小
		Big,				// 大
		ExtraBig,			// 特大

		Max,			// 最大数
	};
	// 盆栽レベル
	public enum eBonsai
	{
		Lv_Non = 0,
		Lv1,
		Lv2,
		Lv3,
		Lv4,
		Lv5,
		Lv6,
		Lv7,
		Lv8,
		Lv9,

		/// <summary>
		/// Max is 10, counting Lv_Non plus Lv1 to Lv9, which is the same number as eScale.Max.
		/// </summary>
		Max,	// 最大数
	};
	// レアの出現レート
	public enum eRare
	{
		Normal = 0,
		Upx1,
		Upx2,

		Max,	// 最大数
	};
	// 生成ID
	public enum eGenID
	{
		/// <summary>
		/// These are fixed IDs with gaps (1, 2, 5, 10, 11, 18), so they cannot index a dense array
		/// and have no Max member.
		/// </summary>
		Ground = 1,     // 地面
		OnBranch = 2,	// 枝2本以上に跨っている
		Hanging = 5,	// 枝１本に吊り下がっている状態
		Sky = 10,		// 地面からカメラに宙返り中
		Special = 11,	// 特殊（バンジージャンプなど）
		Large = 18,		// 大きい
	};
	// フォントの種類
	public enum eFont
	{
		FT01 = 0,		// 丸ゴシック活用PRO（アークフォント）

		Max,
	};
	// 時間帯
	public enum eTimeZone
	{
		DayTime = 0,		// 日中
		Evening,			// 夕方（完全夕暮れ）
		Night,				// 夜

		Max,
	};
	// カメラ状態
	public enum eCameraState
	{
		Cultivate = 0,	// 育成
		Echo,			// エコー

		Max,
	};
    // カメラスケール状態
    public enum eCameraScaleState
    {
        Normal = 0,     // 通常
        Big,            // 画面いっぱい

        Max,
    };

	// チュートリアルの流れ
	public enum eTutorialStep
	{
		Non = 0,							// 通常
		Start,								// チュートリアル開始
		DescriptionOverview,				// 概要の説明
		DescriptionTwincle,					// ツインクルさんの説明
		DescriptionGalviro,					// 表画面コダマについて
		DescriptionBonsai,					// 表画面盆栽について
		DescriptionNote,					// 表画面ノートについて（図鑑を開く、戻る）
		MoveGalviroPlay,						// コダマ遊び画面に移る
		DescriptionGalviroPlayZukan,			// 図鑑の説明
		DescriptionGalviroPlay,				// コダマ遊び画面の説明
		MoveShop,							// お店に移動する指示
		DescriptionShop,					// ショップの説明
		End,								// チュートリアル終了

		Max,
	};
	// レビュー状態
	public enum eReview
	{
		Yet = 0,	// まだ
		Try,		// 今から
		ReTry,		// サヨナラだきゅっと
		/// <summary>
		/// TryEnd and Was jump to 20 and 99. Every value up to Max at 100 fits in a byte field such
		/// as review_state.
		/// </summary>
		TryEnd = 20,	// レビュー終了
		Was = 99,	// した

		Max = 100,
	};

	// シーンの状態
	public enum eSceneState
	{
		Init = 0,		// 初期化
		Logo,			// ロゴ画面
		Title,			// タイトル画面
		Cultivate,		// 育成画面
		Echo,			// エコー画面
        Shop,           // ショップ画面
        Description,    // 説明画面

		Max,
	};

	// UI情報(m_UI)の中の種類: UIManager.eUIIDの後ろに置く物
	public enum eTypeUI
	{
		/// <summary>
		/// Starts at UIManager.eUIID.Max, so ImageFader takes the first index after every UIManager
		/// ID within m_UI.
		/// </summary>
		ImageFader = (int)UIManager.eUIID.Max,	// フェード用テクスチャ
	};

	// 上に重ねるレイヤー
	public enum eAboveLayer
	{
		/// <summary>
		/// Overlay takes the value of c_LayerFade, so that layer can be named as an enum member.
		/// </summary>
		Overlay = c_LayerFade,	// フェードのレイヤー
	};

	// 盆栽レベルの数(出現率テーブルの大きさ)
	public enum eScale
	{
		/// <summary>
		/// Equals eBonsai.Max, so a table sized by it holds one entry per bonsai level, including
		/// Lv_Non.
		/// </summary>
		Max = 10,
	};

	// 栽培画面のサブステート
	public enum eSubState
	{
		Process = 2,		// プロセス中
		Tutorial = 3,		// チュートリアル
		Ending = 4,			// エンディング
		/// <summary>
		/// BonsaiLvUp sits at 5000, far above the small sub-state values, so the two cannot
		/// collide.
		/// </summary>
		BonsaiLvUp = 5000,	// 盆栽レベルアップ
	};

	// チュートリアルのコダマ探すモード: Move is the one-finger drag, mode 3 of the bonsai screen
	public enum eGalviroSearchMode
	{
		Nothing = 0,		// なし
		Move = 3,			// 視点移動
	};

    //可変長配列データ用構造体
    public struct GEN_POINT
    {
        public int gen_id;
        public float pos_x;
        public float pos_y;
        public float pos_z;
    }

	// セーブするデータ
	public struct SAVE_DATA
	{
		public float version;
		public int rand;
		public long sum;
        public long save_num;
		/// <summary>
		/// The enable_* flags are bytes rather than bools, so code reading them tests for zero or
		/// non-zero.
		/// </summary>
		public byte enable_tips;
		public byte enable_mq;
		public byte enable_se;
        public byte enable_bgm;
        public byte enable_master;
        public float voice_output_level;
        public float se_output_level;
        public float bgm_output_level;
        public float master_output_level;
		public int tutorial_step;
		public byte review_state;
		public byte tips_num;
		public byte[] tips_state;
		public byte bonsai_level;
		public byte time_zone;
		public int galviro_point;
        public float galviro_intimacy;
        public int wallpaper;
        public int reserve_galviro_point;

		public long fist_stating_ticks;
		public long measuring_ticks;

		public byte exist_spuit_num;
		public byte[] enable_spuit;
		public byte spuit_type;
		public byte spuit_escape_num;
		public float spuit_gauge_num;
		public byte spuit_set_type;
		public long spuit_start_ticks;
		public long spuit_end_ticks;
		public long spuit_start_insect_pest_ticks;

        public long spuit_insect_pest_space_ticks;      // 害虫出現間隔
        public long spuit_fall_space_ticks;             // 落下出現間隔

		public long moti_start_ticks;
		public long moti_end_ticks;

		/// <summary>
		/// tank_num counts the tanks. tank_type, tank_start_ticks and tank_end_ticks each hold one
		/// field per tank at the same index, the same data a TankData carries.
		/// </summary>
		public byte tank_num;
		public float tank_gauge_num;
		public byte[] tank_type;
		public long[] tank_start_ticks;
		public long[] tank_end_ticks;

		public byte cam_scale_state;
		public float cam_look_at_x;
		public float cam_look_at_y;
		public float cam_look_at_z;
		public float cam_distance;
		public float cam_rotate_x;
		public float cam_rotate_y;
		public float cam_rotate_z;
        public float cam_look_at_y_big;

		public int exist_item_num;
		public byte[] get_item_num;
		public byte[] enable_item;
		public byte[] item_state;

		public byte butterfly_net_type;
		public byte butterfly_net_break_perc;
		public short butterfly_net_capture_num;
		public long no_insect_pest_start_ticks;
		public long no_insect_pest_end_ticks;
		public byte no_insect_pest_index;
		public long rare_start_ticks;
		public long rare_end_ticks;
		public byte rare_index;

		public int exist_galviro_num;
		public short[] get_galviro_num;
		public byte[] galviro_book_state;
		public short[] galviro_play_num;
		public int play_galviro_id;
		public int list_start_galviro_index;
		public byte[] add_galviro_point_play_num;
		public int[] galviro_lv;
        public byte[] galviro_new_flglv1;
		public byte[] galviro_new_flglv2;
        public byte[] galviro_new_flglv3;
		public byte[] galviro_new_flglv4;

		/// <summary>
		/// grow_galviro_num is the count for the grow_galviro_* arrays below, which split each
		/// growing Kodama across one array per field, all read at a shared index.
		/// </summary>
		public int grow_galviro_num;
		public int[] grow_galviro_point_index;
		public int[] grow_galviro_id;
		public float[] grow_galviro_position_x;
		public float[] grow_galviro_position_y;
		public float[] grow_galviro_position_z;
		public float[] grow_galviro_scale;
		public int[] grow_galviro_state;
		public float[] grow_galviro_hp;
		public long[] grow_galviro_warp_ticks;
		public int[] grow_galviro_warp_tap_num;
		public long[] grow_galviro_escape_ticks;
		public long[] grow_galviro_born_ticks;
		public long[] grow_galviro_found_ticks;

		public int gen_galviro_num;
		public int gen_galviro_max;
		public int gen_insect_pest_num;
		public int gen_insect_pest_max;

		public int wait_galviro_num;
		public int[] wait_galviro_point_index;
		public int[] wait_galviro_id;
		public float[] wait_galviro_position_x;
		public float[] wait_galviro_position_y;
		public float[] wait_galviro_position_z;
		public float[] wait_galviro_appearance_sec;

		public int fall_num;
		public long[] fall_start_insect_pest_ticks;
		public long[] fall_start_ticks;
		public long[] fall_one_ticks;
		public int[] fall_point_num;
		/// <summary>
		/// A jagged array with one inner array of point indices per fall; the inner lengths can
		/// differ from fall to fall, and fall_point_num sits beside it.
		/// </summary>
		public int[][] fall_point_index;
	};
};
