using UnityEngine;
using System.Runtime.InteropServices;

/// 音声情報の読み込みクラス
public class VoiceInfo
{	
	public VoiceInfo()
	{
	}

	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'V', 'O', 'I', 'C', 'E', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "voiceinfo.bin";
	
	/// <summary>
	/// Flags are stored as bytes rather than bool, because bool fields marshal as four bytes by
	/// default and would shift the layout. Each float after a flag byte is aligned to 4;
	/// m_FindVolumeGE sits at offset 4 after three bytes and one padding byte.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public byte m_Voice_ID;		// リアクションパターンID
		public byte m_IsSplitWord;	// 言葉分けを行うかどうか
		public byte m_IsSwapWord;	// 入れ替えを行うかどうか
		public float m_FindVolumeGE;		// 見つける音声の大きさ
		public float m_FindVolumeLE;		// 見つける音声の大きさ

		public byte m_NoFindSpecifyWord_ID;	// 見つけられなかった時の特定する言葉
		public byte m_IsSpecifyWord;	// 言葉を特定するかどうか
		public byte m_SpecifyWord_ID;	// 言葉を特定して再生する言葉のID
		public byte m_IsBGM;	// 何か鳴らすかどうか
		public byte m_BGM_ID;	// 何を鳴らすID
		

		/// <summary>
		/// Blocks A, B and C have identical field order and are stored back to back, so a change to
		/// one must be made to all three.
		/// </summary>
		public byte m_IsInsertWord_A;	// 言葉を挿入するかどうか
		public byte m_InsertState_A;	// 挿入するかどうか
		public byte m_InsertWord_ID_A;	// 挿入する言葉のID
		public byte m_IsPlayBack_A;		// 逆再生を行うかどうか	
		public byte m_IsChangeVolume_A;	// 音量を変更するかどうか
		public float m_ChangeVolume_A;	// 変更する音量
		public byte m_IsChangePitch_A;	// 音量を変更するかどうか
		/// <summary>
		/// Sits at offset 32 after three padding bytes that follow m_IsChangePitch_A.
		/// </summary>
		public float m_ChangePitch_A;	// 変更するピッチ
		public byte m_IsStammering_A; // 吃音を行うかどうか
		public byte m_StammeringNum_A;	// 吃音回数
		public byte m_IsTroll_A;	// トロールを行うかどうか
		public byte m_TrollNum_A;	// トロール回数
		public float m_TrollStartSec_A;	// トロール開始時間
		public float m_TrollStartVolume_A;	// トロール開始音量
		public float m_TrollDampingVolume_A;	// トロールの気持ち上がり／減衰
		public byte m_IsTrollVoiceChange_A; // 変更するかどうか
		public float m_TrollVoiceChangeSpeed_AA;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_AA;	// トロール声変更 ピッチ
		public float m_TrollVoiceChangeSpeed_AB;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_AB;	// トロール声変更 ピッチ
		public byte m_IsVoiceChange_A;	// 声変更を行うかどうか
		public float m_VoiceChangeSpeed_A;	// 声変更 再生速度
		public float m_VoiceChangePitch_A;	// 声変更 ピッチ

		public byte m_IsInsertWord_B;	// 言葉を挿入するかどうか
		public byte m_InsertState_B;	// 挿入するかどうか
		public byte m_InsertWord_ID_B;	// 挿入する言葉のID
		public byte m_IsPlayBack_B;		// 逆再生を行うかどうか	
		public byte m_IsChangeVolume_B;	// 音量を変更するかどうか
		public float m_ChangeVolume_B;	// 変更する音量
		public byte m_IsChangePitch_B;	// 音量を変更するかどうか
		public float m_ChangePitch_B;	// 変更するピッチ
		public byte m_IsStammering_B; // 吃音を行うかどうか
		public byte m_StammeringNum_B;	// 吃音回数
		public byte m_IsTroll_B;	// トロールを行うかどうか
		public byte m_TrollNum_B;	// トロール回数
		public float m_TrollStartSec_B;	// トロール開始時間
		public float m_TrollStartVolume_B;	// トロール開始音量
		public float m_TrollDampingVolume_B;	// トロールの気持ち上がり／減衰
		public byte m_IsTrollVoiceChange_B; // 変更するかどうか
		public float m_TrollVoiceChangeSpeed_BA;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_BA;	// トロール声変更 ピッチ
		public float m_TrollVoiceChangeSpeed_BB;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_BB;	// トロール声変更 ピッチ
		public byte m_IsVoiceChange_B;	// 声変更を行うかどうか
		public float m_VoiceChangeSpeed_B;	// 声変更 再生速度
		public float m_VoiceChangePitch_B;	// 声変更 ピッチ

		public byte m_IsInsertWord_C;	// 言葉を挿入するかどうか
		public byte m_InsertState_C;	// 挿入するかどうか
		public byte m_InsertWord_ID_C;	// 挿入する言葉のID
		public byte m_IsPlayBack_C;		// 逆再生を行うかどうか	
		public byte m_IsChangeVolume_C;	// 音量を変更するかどうか
		public float m_ChangeVolume_C;	// 変更する音量
		public byte m_IsChangePitch_C;	// 音量を変更するかどうか
		public float m_ChangePitch_C;	// 変更するピッチ
		public byte m_IsStammering_C; // 吃音を行うかどうか
		public byte m_StammeringNum_C;	// 吃音回数
		public byte m_IsTroll_C;	// トロールを行うかどうか
		public byte m_TrollNum_C;	// トロール回数
		public float m_TrollStartSec_C;	// トロール開始時間
		public float m_TrollStartVolume_C;	// トロール開始音量
		public float m_TrollDampingVolume_C;	// トロールの気持ち上がり／減衰
		public byte m_IsTrollVoiceChange_C; // 変更するかどうか
		public float m_TrollVoiceChangeSpeed_CA;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_CA;	// トロール声変更 ピッチ
		public float m_TrollVoiceChangeSpeed_CB;	// トロール声変更 再生速度
		public float m_TrollVoiceChangePitch_CB;	// トロール声変更 ピッチ
		public byte m_IsVoiceChange_C;	// 声変更を行うかどうか
		public float m_VoiceChangeSpeed_C;	// 声変更 再生速度
		public float m_VoiceChangePitch_C;	// 声変更 ピッチ
	}
}
