/*
 * Describes the record layout of kodamainfo.bin. ID and FILENAME match BinaryManager's
 * CheckHeaderID(char[]) and bin_file_name parameter, and BODY is laid out for
 * Marshal.PtrToStructure as BinaryManager uses it. Adding, removing or reordering any field shifts
 * every later offset and changes the record size that the file's m_BSize must be a multiple of.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// コダマ情報の読み込みクラス
public class GalviroInfo
{	
	public GalviroInfo()
	{

	}

	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "kodamainfo.bin";
	
	/// <summary>
	/// Sequential with Pack 4 places fields in declaration order, each aligned to its size up to 4.
	/// For example, m_Galviro_ID is at 0, m_MoveType at 2, m_PanicMax at 3, m_LeafPoint at 4,
	/// m_GalviroPoint at 6, and the ints start at 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Galviro_ID;
		/// <summary>
		/// Single bytes are never byte-swapped by CheckEndian; only short, int, long, their
		/// unsigned forms, float and double are.
		/// </summary>
		public byte m_MoveType;
		public byte m_PanicMax;

		public short m_LeafPoint;
		public short m_GalviroPoint;
		public int m_EnableGetGalviroPointNum;
		public int m_GalviroPointMax;
		public int m_NextLevelNum1;
		public int m_NextLevelNum2;
		public int m_NextLevelNum3;
		public int m_GalviroPointAddNum0;
		public int m_GalviroPointAddNum1;
		public int m_GalviroPointAddNum2;
		public int m_GalviroPointAddNum3;
		
		public int m_CatchGalviroPointMax;
		public int m_CatchGalviroPoint;
		public short m_CatchGalviroPointAddNum0;
		public short m_CatchGalviroPointAddNum1;
		public short m_CatchGalviroPointAddNum2;
		public short m_CatchGalviroPointAddNum3;

		public float m_WarpSec;
		public float m_WarpSecFluctuation;
		public float m_Scale;
		public float m_ScaleFluctuation;
		public short m_FallPerc;
		public short m_Rarity;
		public short m_CompleteNum;
		public short m_ChangeGalviro_ID;
		public byte m_GenTime;
		public byte m_ProcessType;
		public byte m_ParamA;
		public byte m_ParamB;
		public byte m_ParamC;
		
		/// <summary>
		/// m_ColliderRadius lands at 89, and the collider shorts follow at 90, 92 and 94 with no
		/// padding.
		/// </summary>
		public byte m_ColliderRadius;
		public short m_ColliderCenterX;
		public short m_ColliderCenterY;
		public short m_ColliderCenterZ;
		
		/// <summary>
		/// m_BookNumber at 96 leaves two padding bytes, so m_BookRotX sits at 100.
		/// </summary>
		public short m_BookNumber;
		public float m_BookRotX;
		public float m_BookOfsY;
		public float m_BookScale;
		
		/// <summary>
		/// ANSI ByValTStr takes 40 bytes inline at offsets 112 to 151, and m_Description takes 120
		/// bytes at 152 to 271; CheckEndian leaves both untouched.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
		public string m_Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)] 
		public string m_Description;
		public byte m_AnimToujou;
		public byte m_AnimTaiki;
		public byte m_AnimTalkA;
		public byte m_AnimTalkB;
		public byte m_AnimTalkC;
		public byte m_AnimPanic;
		public byte m_AnimListen;
		public byte m_AnimEscape;
		public byte m_AnimSpecialA;
		public byte m_AnimSpecialB;
		public byte m_AnimSpecialC;
		public byte m_AnimSpecialD;
		public byte m_EscapeSE;
		
		/// <summary>
		/// m_EscapeSE at 284 is followed by one padding byte, so m_Hp sits at 286.
		/// </summary>
		public short m_Hp;
		public byte m_WarpTapNum;
		public byte m_WarpTapNumFluctuation;
		/// <summary>
		/// m_WarpTapNumFluctuation at 289 leaves two padding bytes before this float at 292.
		/// </summary>
		public float m_GetNoteInterval;			// 「コダマ」から音符が出る時の間隔
		public float m_NoteScaleMin;			// 「コダマ」から出る音符のスケールの最低値
		public float m_NoteScaleMax;			// 「コダマ」から出る音符のスケールの最高値
		
		public short m_Note0;					// 「コダマ」から出る基準となる音符１
		public short m_Note1;					// 「コダマ」から出る基準となる音符２
		public short m_Note2;					// 「コダマ」から出る基準となる音符３
		public short m_Note3;					// 「コダマ」から出る基準となる音符４
		public short m_Note4;					// 「コダマ」から出る基準となる音符５
		public short m_Note5;					// 「コダマ」から出る基準となる音符６
		public short m_Note6;					// 「コダマ」から出る基準となる音符７
		public short m_Note0_1;					// 「コダマ」から出る基準となる音符１
		public short m_Note1_1;					// 「コダマ」から出る基準となる音符２
		public short m_Note2_1;					// 「コダマ」から出る基準となる音符３
		public short m_Note3_1;					// 「コダマ」から出る基準となる音符４
		public short m_Note4_1;					// 「コダマ」から出る基準となる音符５
		public short m_Note5_1;					// 「コダマ」から出る基準となる音符６
		public short m_Note6_1;					// 「コダマ」から出る基準となる音符７
		public short m_Note0_2;					// 「コダマ」から出る基準となる音符１
		public short m_Note1_2;					// 「コダマ」から出る基準となる音符２
		public short m_Note2_2;					// 「コダマ」から出る基準となる音符３
		public short m_Note3_2;					// 「コダマ」から出る基準となる音符４
		public short m_Note4_2;					// 「コダマ」から出る基準となる音符５
		public short m_Note5_2;					// 「コダマ」から出る基準となる音符６
		public short m_Note6_2;					// 「コダマ」から出る基準となる音符７
		public short m_Note0_3;					// 「コダマ」から出る基準となる音符１
		public short m_Note1_3;					// 「コダマ」から出る基準となる音符２
		public short m_Note2_3;					// 「コダマ」から出る基準となる音符３
		public short m_Note3_3;					// 「コダマ」から出る基準となる音符４
		public short m_Note4_3;					// 「コダマ」から出る基準となる音符５
		public short m_Note5_3;					// 「コダマ」から出る基準となる音符６
		public short m_Note6_3;					// 「コダマ」から出る基準となる音符７

		public float m_TwincleLifeSec;			// 「コダマ」が光る生存時間
		public float m_TwincleLifeSecFluctuation; // 「コダマ」が光る生存時間
		public float m_TwincleIntervalSec;		// 「コダマ」が光る感覚
		public float m_TwincleIntervalSecFluctuation; // 「コダマ」が光る感覚
		public float m_TwincleScale;			// 「コダマ」が光る時のスケール
		public float m_TwincleColliderSize;		// 「コダマ」が光る時の当たり判定のサイズ
		
		public float m_EscapeSec;				// 逃げるまでの時間
		public float m_EscapeSecFluctuation;	// 逃げるまでの時間
		/// <summary>
		/// These two bytes end at 393, so the 394 bytes of fields round up to a 396-byte record.
		/// </summary>
		public byte m_WallPaperNo;							// 壁紙No
		public byte m_WallPaperLv;							// 壁紙解放に必要なLv
	}
}
