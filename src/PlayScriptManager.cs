/*
 * Runs a compact binary script that edits voice data held in an array of SoundManager.WaveData
 * entries. Init checks the three-byte ID at the head of the buffer, takes the byte-order flag and
 * the script count, and leaves playback stopped. Start looks up a script's start offset in the
 * header table and runs Play at once; after that, Play is meant to be called once per frame. Each
 * instruction is a condition byte, an operation byte and operands. Conditions can hold execution
 * until enough time has passed, while jumps, a loop counter and a two-slot subroutine stack steer
 * control.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
///  音声を加工する機能を提供します.
/// </summary>
public class PlayScriptManager
{
	private const string c_ClassName = "PlayScriptManager";

	// 作成可能なスタックの最大数
	const int c_StackMax = 2;

	/// <summary>
	/// Return record kept by Push and restored by Pop. now is the offset to resume at after the
	/// subroutine. time is the caller's elapsed time, saved so the subroutine's own waits are
	/// counted from zero.
	/// </summary>
	public struct OFFSET {
		public int now;
		public float time;
	}

	/// <summary>
	/// Condition byte values that let the instruction run at once; any other value is a wait
	/// measured in frames (see the default case in Play).
	/// </summary>
	private enum eAsCondition {
		AcExe		= 0,
		Reserve1	= 255,
		Reserve2	= 254,
		Reserve3	= 253,
		Reserve4	= 252,
		Reserve5	= 251,
	};

	/// <summary>
	/// Operation byte values handled by the switch in Play. Each case reads its own operands in a
	/// fixed order and size, so script bytes must follow that exact layout. A value not listed here
	/// matches no case, and only its two header bytes are consumed.
	/// </summary>
	private enum eAsOperation {
		AoReturn				= 0,
		AoGoTo					= 1,
		AoRandomGoTo			= 2,
		AoLoopNumSet			= 3,
		AoLoopNumGoto			= 4,
		AoGoSub					= 5,
		AoSetElapsedTime		= 6,
		AoNop					= 7,
		AoDebug					= 8,
		AoSetAutoRecStartParam	= 9,
		AoSetAutoRecEndParam	= 10,
		AoSetAutoRecTimeParam	= 11,
		AoSetNoRiactionParam	= 12,
		AoSetSplitWordParam		= 13,
		AoSetPlayStartTime		= 14,
		AoReadWave				= 15,
		AoWriteWave				= 16,
		AoProcessWordOne		= 17,
		AoProcessWordAll		= 18,
		AoOverlapWave			= 19,
		AoJoinWave				= 20,
		AoPlaySpeed				= 21,
		AoPitch					= 22,
		AoPitchShift			= 23,
		AoRingModulation		= 24,
		AoStammering			= 25,
		AoTrollStart			= 26,
		AoTrollOne				= 27,
		AoTrollEnd				= 28,
		AoReverse				= 29,
		AoVocoder				= 30,
		AoGain					= 31,
		AoFadeIn				= 32,
		AoFadeOut				= 33,
		AoDelay					= 34,
		AoHardClipping			= 35,
		AoOverdrive				= 36,
		AoCompressor			= 37,
		AoTremolo				= 38,
		AoVibrato				= 39,
		AoChorus				= 40,
		AoPseudoStereo			= 41,
		AoNoiseGate				= 42,
		AoNoiseSuppressor		= 43,
		AoIIR_LPF				= 44,
		AoIIR_HPF				= 45,
		AoIIR_BPF				= 46,
		AoIIR_BEF				= 47,
		AoIIR_RESONATOR			= 48,
		AoIIR_NOTCH				= 49,
		AoIIR_LOW_SHELVING		= 50,
		AoIIR_HIGH_SHELVING		= 51,
		AoIIR_PEAKING			= 52,
		AoRiactionGoto			= 53,
		AoReSampling			= 54,
		AoMaximizer				= 55,
		AoChangeFrequencyCharacteristic = 56,
		AoReflectZeroFillJumpy	= 57,
	};

	/// <summary>
	/// Play returns at once while this is false; Start sets it and ForcedTermination clears it.
	/// </summary>
	private bool m_IsPlaying;                   // 再生中かどうか(false:停止中）
	/// <summary>
	/// Number of filled slots in m_StackTable; Push writes at this index and Pop reads one below
	/// it.
	/// </summary>
	private int m_StackCount;                   // スタック数
	private OFFSET[] m_StackTable;              // スタックテーブル
	/// <summary>
	/// Offset of the next instruction. Play resumes here on each call and stores the new offset
	/// only after an instruction has run, so an instruction that is still waiting is read again on
	/// the next frame.
	/// </summary>
	private int m_NowOffset;                    // 再生中オフセット
	/// <summary>
	/// Counter shared by AoLoopNumSet and AoLoopNumGoto. Push does not save it, so a subroutine
	/// that changes it also changes the caller's count.
	/// </summary>
	private int m_LoopNum;						// ループ回数
	private int m_PlayIndex;					// 再生中ファイル
	/// <summary>
	/// Script count read from the header. It stays 0 until Init finds a valid ID, which makes
	/// CanPlay and Play refuse every index.
	/// </summary>
	private int m_ScriptMax;					// 再生できる最大スクリプト数(ファイル数）

	/// <summary>
	/// A value of 0 means multi-byte values in the buffer are big-endian, and 1 means
	/// little-endian; CheckEndian reverses the bytes when this differs from the host order. Any
	/// other value is read in host order.
	/// </summary>
	private byte m_Endian;						// バイナリーエンディアン


	/// <summary>
	/// Expected first three bytes of the script buffer; each char is compared numerically with the
	/// byte at the same position.
	/// </summary>
	public static char[] ID = new char[] {
		'A', 'S', 'B',
	};

	//経過時間（スクリプト内で更新される）
	private float m_ElapsedTime;

	//フレーム時間
	private float m_OneFrameSec;				//１フレームの秒数(現状　1/60s）

	//アニメーションスピード
	private float m_AnimationSpeed;				//アニメーションスピード(現状　1.0）

	//ポーズ
	private bool m_IsPause;						//一時停止

	//バッファ
	private byte[] m_Buff;
	/// <summary>
	/// Multiplier on condition waits. With 1/60 s frames and speed 1.0, each unit of a condition
	/// byte lasts 2/60 s.
	/// </summary>
	private int m_Frame;

	/// <summary>
	/// With 0, operations act on every wave_data entry; with n above 0, they act only on
	/// wave_data[n-1]. Set by AoProcessWordOne and AoProcessWordAll.
	/// </summary>
	private int m_WordIndex;					//処理対象単語インデックス


	/// <summary> 初期化 </summary>
	/// <param name="buff">スクリプト</param>
	public void Init(byte[] buff) {

		//スタックテーブルの初期化
		m_StackTable = new OFFSET[c_StackMax];
		// Clears both return slots. Start and ForcedTermination reset only m_StackCount, so old
		// slot contents are always overwritten by Push before Pop reads them.
		for (int i = 0; i < c_StackMax; i++) {
			m_StackTable[i].now = 0;
			m_StackTable[i].time = 0;
		}


		m_Endian = 0;
		// Frame length and animation speed are used only to turn condition bytes into seconds;
		// AoSetElapsedTime uses m_OneFrameSec alone.
		m_OneFrameSec = 1.0f / 60.0f;
		m_AnimationSpeed = 1.0f;
		m_IsPause = false;

		m_ScriptMax = 0;

		m_Buff = buff;
		// Each condition unit spans two frames; see the wait in Play.
		m_Frame = 2;


		m_WordIndex = 0;


		// Header check: on a mismatch the method returns with m_ScriptMax still 0, so no script
		// can start.
		for (int i=0; i<ID.Length; i++) {
			if (ID[i]!=m_Buff[i]) {
				ForcedTermination();
				return;
			}
		}

		// The byte-order flag must be stored before the first multi-byte read below, because
		// CheckEndian consults it.
		m_Endian = m_Buff[3];

		// Header layout used here and in Start: bytes 0-2 hold the ID, byte 3 the order flag,
		// bytes 4-7 the script count, and from byte 8 on there is one 4-byte start offset per
		// script.
		m_ScriptMax = (int)CheckEndian(m_Buff, 4, typeof(int));

		//再生処理強制停止
		ForcedTermination();
	}

	/// <summary> 再生できる音声ファイル数を返す </summary>
	/// <returns>最大スクリプト数</returns>
	public int GetScriptMax() {

		// Returns 0 before Init and after a failed ID check.
		return m_ScriptMax;
	}

	/// <summary> 再生できる音声ファイルか判定する </summary>
	/// <returns>false:再生できない,true:再生できる</returns>
	/// <param name="index">PlayScriptManager.Startで指定するindexと同じものです</param>
	public bool CanPlay(int index = 0) {

		// Only the upper bound is checked: with m_ScriptMax 3, indexes 0, 1 and 2 return true and
		// 3 returns false.
		bool result = true;

		// 再生できる音声ファイル数が指定された音声ファイルと同じか大きければ再生できないと判定
		if (m_ScriptMax <= index) {
			result = false;
		}

		return result;
	}

	/// <summary> 音声を再生できるか判定する </summary>
	/// <returns>true:音声ファイル再生中,false:音声ファイル再生終了</returns>
	public bool IsPlaying() {

		// Becomes false whenever ForcedTermination runs, including when AoReturn pops an empty
		// stack.
		return m_IsPlaying;
	}

	/// <summary> 音声ファイルの再生を開始する </summary>
	/// <remarks>CanPlayで再生できる音声ファイルがある時のみ再生が始まる。</remarks>
	/// <param name="index">CanPlayと同じにして下さい</param>
	public bool Start(int index, ref SoundManager.WaveData[] wave_data) {

		//再生できるか判定
		if (CanPlay(index)==false) {
			//再生できない
			return false;
		}

		//再生中の判定
		if (m_IsPlaying==true) {
			//再生中は再生処理を中断
			ForcedTermination();
		}

		//再生フラグ
		m_IsPlaying = true;

		//スタック数
		m_StackCount = 0;
		//先頭オフセットの保存
		m_NowOffset = 0;
		//ループ回数のクリア
		m_LoopNum = 0;
		//再生中ファイル番号
		m_PlayIndex = index;

		//経過時間
		m_ElapsedTime = 0;

		// New runs start in all-words mode. The start offset then comes from the header table at 8
		// + index*4, so index 2 reads bytes 16-19. Play runs immediately, so the first
		// instructions execute during this call.
		m_WordIndex = 0;

		//実行中のインデックスデータから単語先頭位置を取り出す
		m_NowOffset = (int)CheckEndian(m_Buff, 8 + (m_PlayIndex*4), typeof(int));



		//ここから再生
		Play(ref wave_data);

		//正常終了
		return true;
	}

	/// <summary> 音声ファイル再生処理を中断する </summary>
	public void ForcedTermination() {

		//再生フラグ
		m_IsPlaying = false;

		//スタック数
		m_StackCount = 0;
		//先頭オフセットの保存
		m_NowOffset = 0;
		//ループ回数のクリア
		m_LoopNum = 0;
		//再生中ファイル番号
		m_PlayIndex = 0;

		//経過時間
		m_ElapsedTime = 0;

	}

	/// <summary> 再生処理を行います。Startを実行した後にフレーム単位で実行してください </summary>
	public void Play(ref SoundManager.WaveData[] wave_data) {

		//再生できるか判定
		if (CanPlay(0)==false) {
			//再生できない
			return;
		}

		//再生中かどうかの判定
		if (m_IsPlaying==false) {
			//再生していない
			return;
		}

		//オフセット作業レジスタに再生中オフセットを保存
		int workOffset = m_NowOffset;


		//コンディションとオペレーションを取得
		//RX25Nと同じなので、intやfloat型などは４バイトアライントにしておく

		//ここから実行
		bool breakFlag;
		// Each instruction begins with these two single bytes, read before any of its operands.
		byte condition;
		byte operation;


		// Runs instructions back to back. The call returns only when an instruction's condition is
		// still waiting or the offset becomes 0, so a script must reach one of these for Play to
		// return.
		while( true ) {

			//１バイト,0x00
			condition = m_Buff[workOffset++];
			//１バイト
			operation = m_Buff[workOffset++];


			//コンディションが実行なら時間が来ているかチェック
			breakFlag = false;
			// The condition is tested before the operation, so an instruction that is still
			// waiting has no effect this frame.
			switch ( condition ) {
				// 0 and the reserved values 251-255 go straight on to the operation.
				case ( byte )eAsCondition.AcExe:

					break;
				case ( byte )eAsCondition.Reserve1:

					break;
				case ( byte )eAsCondition.Reserve2:

					break;
				case ( byte )eAsCondition.Reserve3:

					break;
				case ( byte )eAsCondition.Reserve4:

					break;
				case ( byte )eAsCondition.Reserve5:

					break;
				// Values 1-250 are waits against m_ElapsedTime. Condition 30 gives 30 * (1/60) *
				// 1.0 * 2 = 1.0 s, so the instruction runs on the first call after one second has
				// built up since Start, the last AoSetElapsedTime, or the enclosing subroutine
				// call.
				default:
					{
						//時間のチェック
						float elapsedTime = condition * m_OneFrameSec * m_AnimationSpeed * m_Frame;
						if ( m_ElapsedTime < elapsedTime ) {
							//時間が来ていないので抜ける
							breakFlag = true;
						}
					}
					break;
			}

			//指定時間が経過したら抜ける
			if ( breakFlag == true ) {
				// m_NowOffset still points at this instruction, so the same condition is tested
				// again on the next call. After the loop, elapsed time grows by Time.deltaTime
				// unless paused.
				break;
			}
			
			//オペレーション
			switch ( operation ) {
				// Resumes at the offset saved by the matching AoGoSub and restores the caller's
				// elapsed time. With an empty stack, Pop stops playback and returns 0.
				case ( byte )eAsOperation.AoReturn:
					{
						//いったん保存したofち
						workOffset = Pop();
					}
					break;
				// The operand is a 2-byte absolute offset into the whole buffer, so targets above
				// 65535 cannot be reached.
				case ( byte )eAsOperation.AoGoTo:
					{
						//ローカルバッファからオフセットを取得
						workOffset = ( ushort )CheckEndian(m_Buff, workOffset, typeof( ushort ));
					}
					break;
				// Operands are a 1-byte threshold and then a 2-byte target. The jump is taken when
				// MathManager.Rand(0, 99) returns a value below the threshold; otherwise the
				// target bytes are skipped.
				case ( byte )eAsOperation.AoRandomGoTo:
					{
						//ローカルバッファからオフセットを取得
						byte cnt = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						if ( MathManager.Rand( 0 , 99 ) < cnt ) {
							//一定の確率で以下の割り込みを実行する
							workOffset = ( ushort )CheckEndian(m_Buff, workOffset, typeof( ushort ));
						} else {
							//実行しない場合はオフセットを読み飛ばす
							workOffset += 2;
						}
					}
					break;
				// Loads the shared loop counter from a signed 2-byte operand.
				case ( byte )eAsOperation.AoLoopNumSet:
					{
						//ループ回数を設定する
						m_LoopNum = ( short )CheckEndian(m_Buff, workOffset, typeof ( short ));
						workOffset += 2;
					}
					break;
				// Operands are a signed 2-byte count and a 2-byte target. Taking the jump leaves
				// m_LoopNum unchanged; falling through adds one to it.
				case ( byte )eAsOperation.AoLoopNumGoto:
					{
						//ループ回数が指定回数に足りない場合は以下の割り込みを実行し、以下の割り込みを実行したら指定回数を加算する
						bool nextFlag;							//次に行くかどうか

						// The value is widened from a signed 2-byte read, so counts run from
						// -32768 to 32767.
						int cnt = ( short )CheckEndian(m_Buff, workOffset, typeof ( short ));
						workOffset += 2;
						nextFlag = false;
						// Negative count: jump when the counter is a multiple of the count's
						// absolute value. With -2, counters 0, 2 and 4 jump, while 1 and 3 fall
						// through and are incremented.
						if ( cnt < 0 ) {

							//-1の場合は偶数回で以下の割り込みを実行し、１の場合は以下の割り込みを実行する
							cnt *= -1;
							// A counter of 0 satisfies any negative count, so right after
							// AoLoopNumSet 0 the jump is taken at once.
							if ( m_LoopNum % cnt == 0 ) {
								nextFlag = true;
							}
						} else {

							//指定回数まで以下の割り込みを実行する
							if ( m_LoopNum >= cnt ) {
								nextFlag = true;
							}
						}

						//割り込み判定
						if ( nextFlag == true ) {
							//ローカルバッファからオフセットを取得
							workOffset = ( ushort )CheckEndian(m_Buff, workOffset, typeof( ushort ));
						} else {
							//実行しない場合はカウントを１プラス
							m_LoopNum++;
							//オフセットは以下の処理も追加する
							workOffset += 2;
						}
					}
					break;
				// The operand is the 2-byte offset of the subroutine.
				case ( byte )eAsOperation.AoGoSub:
					{
						//割り込み先のオフセットから読み込みを続ける
						m_NowOffset = workOffset + 2;
						// Push stores the return offset and the current elapsed time in the next
						// slot, resets elapsed time to 0 and returns the target. The table has
						// c_StackMax slots, so subroutine calls can nest at most two deep.
						workOffset = Push(( ushort )CheckEndian(m_Buff, workOffset, typeof( ushort )));
					}
					break;
				// The operand is a frame count in 1/60 s units, without the m_Frame factor. A
				// value of 60 sets 1.0 s, which satisfies a condition byte of 30.
				case ( byte )eAsOperation.AoSetElapsedTime:
					{
						//経過時間を設定
						byte cnt = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						m_ElapsedTime = cnt * m_OneFrameSec;
					}
					break;
				case ( byte )eAsOperation.AoNop:
					{
						//Nopは何もしない
					}
					break;
				case ( byte )eAsOperation.AoDebug:
					{
						// The operand byte is consumed so the next instruction starts at the right
						// offset.
						byte cnt = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
					}
					break;
				// Operands are a dB level and a time, each a 4-byte float.
				case ( byte )eAsOperation.AoSetAutoRecStartParam:
					{
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						// A positive level is negated: 40 becomes -40, and -40 stays as it is.
						if( dB > 0.0f ){
							dB *= -1.0f;
						}

						// The targeting rule shared by the effect cases. With m_WordIndex 0, every
						// entry is changed; with m_WordIndex 3, only wave_data[2] is. An index
						// past the array end changes nothing. Operands are read before this check,
						// so a null wave_data still moves the offset correctly.
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].m_EnableAutoRecStartdB = dB;
									wave_data[l].m_EnableAutoRecStartTime = time;
								}
							} else if (m_WordIndex>0) {
								// Word numbers start at 1, so word n maps to array position n-1.
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_EnableAutoRecStartdB = dB;
									wave_data[tmpIndex].m_EnableAutoRecStartTime = time;
								}
							}
						}
					}
					break;
				// Same operand layout and sign rule as AoSetAutoRecStartParam, written to the
				// end-detection fields.
				case ( byte )eAsOperation.AoSetAutoRecEndParam:
					{
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if( dB > 0.0f ){
							dB *= -1.0f;
						}

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].m_EnableAutoRecEnddB = dB;
									wave_data[l].m_EnableAutoRecEndTime = time;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_EnableAutoRecEnddB = dB;
									wave_data[tmpIndex].m_EnableAutoRecEndTime = time;
								}
							}
						}
					}
					break;
				// Operands are a ratio and a time, both 4-byte floats.
				case ( byte )eAsOperation.AoSetAutoRecTimeParam:
					{
						float ratio = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									// The limit is the entry's m_MicFreqMax scaled and truncated:
									// 44100 * 0.5 gives 22050, and 100 * 0.333 gives 33.
									wave_data[l].m_AutoRecPosMax =  (int)((float)wave_data[l].m_MicFreqMax*ratio);
									wave_data[l].m_ReserveAutoRecTime = time;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_AutoRecPosMax =  (int)((float)wave_data[tmpIndex].m_MicFreqMax*ratio);
									wave_data[tmpIndex].m_ReserveAutoRecTime = time;
								}
							}
						}
					}
					break;
				// A single float operand, copied to m_AutoRecPlayStartTime.
				case ( byte )eAsOperation.AoSetPlayStartTime:
					{
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].m_AutoRecPlayStartTime = time;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_AutoRecPlayStartTime = time;
								}
							}
						}
					}
					break;
				// The operand is one byte that numbers the output file.
				case ( byte )eAsOperation.AoWriteWave:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						string name;
						// Number 7 formats as "_007.wav".
						name = string.Format("_{0:000}.wav", num);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									// Each entry's array position becomes a prefix: with number 7,
									// entry 1 writes "_1_007.wav".
									wave_data[l].WriteWave("_"+l.ToString()+name, false);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									// The prefix is the array position, not the word index:
									// m_WordIndex 3 writes "_2_007.wav".
									wave_data[tmpIndex].WriteWave("_"+tmpIndex.ToString()+name, false);
								}
							}
						}
					}
					break;
				// Operands are a file number byte, a layer byte and a gain float.
				case ( byte )eAsOperation.AoOverlapWave:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						byte layer = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						string name = null;
						// The name depends only on wave_data[0].m_IsFeMale: number 5 gives
						// "ko_voice_005_f.wav" or "ko_voice_005.wav".
						if (wave_data!=null && wave_data[0].m_IsFeMale) {
							name = string.Format("ko_voice_{0:000}_f.wav", num);
						} else {
							name = string.Format("ko_voice_{0:000}.wav", num);
						}

						if (wave_data!=null) {
							// One temporary wave is loaded, resampled and scaled by the gain
							// before mixing, so every target receives the same samples.
							SoundManager.WaveData tmpWave = new SoundManager.WaveData(0.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f, null);
							//リサンプリング・ゲイン込みで読み込む！
							tmpWave.ReadWave(name);
							// The sampling rate of wave_data[0] is used for every target.
							tmpWave.ReflectReSamplingRate(wave_data[0].m_SamplingRate);
							tmpWave.ReflectGain(gain);

							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									// Mixes the temporary samples into each entry at the given
									// layer, starting at position 0.
									wave_data[l].OverlapWave(ref tmpWave.m_Data, layer, 0);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].OverlapWave(ref tmpWave.m_Data, layer, 0);
								}
							}
						}
					}
					break;
				// Takes no operands.
				case ( byte )eAsOperation.AoReverse:
					{
 						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectReverse();
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectReverse();
								}
							}
						}
					}
					break;
				// Operands are a file number byte and a gain float; this name has no female
				// variant.
				case ( byte )eAsOperation.AoVocoder:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						string name;

						name = string.Format("ko_vocoder_{0:000}.wav", num);

						if (wave_data!=null) {
							SoundManager.WaveData tmpWave = new SoundManager.WaveData(0.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f, null);
							if (m_WordIndex==0) {
								// In all-words mode, the file is read, resampled and scaled again
								// for each entry before that entry's vocoder pass. Both modes
								// resample to the rate of wave_data[0] and use a fixed size of
								// 1024.
								for ( int l=0;l<wave_data.Length;l++ ) {
									//リサンプリング・ゲイン込みで読み込み！
									tmpWave.ReadWave(name);
									tmpWave.ReflectReSamplingRate(wave_data[0].m_SamplingRate);
									tmpWave.ReflectGain(gain);
									wave_data[l].ReflectVocoder(ref tmpWave, 1024);
								}
							} else if (m_WordIndex>0) {
								// Single-word path: the file is loaded once, still using the rate
								// of wave_data[0].
								tmpWave.ReadWave(name);
								tmpWave.ReflectReSamplingRate(wave_data[0].m_SamplingRate);
								tmpWave.ReflectGain(gain);
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectVocoder(ref tmpWave, 1024);
								}
							}
						}
					}
					break;
				// Operands are a file number byte and a gain float. Unlike AoOverlapWave and
				// AoJoinWave, the name never takes the female suffix.
				case ( byte )eAsOperation.AoReadWave:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						string name;
						name = string.Format("ko_voice_{0:000}.wav", num);

						if (wave_data!=null) {
							SoundManager.WaveData tmpWave = new SoundManager.WaveData(0.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f, null);
							//リサンプリング・ゲイン込みで読み込む！
							tmpWave.ReadWave(name);
							tmpWave.ReflectReSamplingRate(wave_data[0].m_SamplingRate);
							tmpWave.ReflectGain(gain);

							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									// Replaces each target's data with the loaded, resampled and
									// scaled wave.
									wave_data[l].OverWriteWave(ref tmpWave);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].OverWriteWave(ref tmpWave);
								}
							}
						}
					}
					break;
				// Operands are laid out as in AoOverlapWave.
				case ( byte )eAsOperation.AoJoinWave:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						byte layer = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						string name = null;
						if (wave_data!=null && wave_data[0].m_IsFeMale) {
							name = string.Format("ko_voice_{0:000}_f.wav", num);
						} else {
							name = string.Format("ko_voice_{0:000}.wav", num);
						}

						// With layer 0, nothing is loaded or joined; the operand bytes have
						// already been consumed.
						if (wave_data!=null && layer>0) {
							SoundManager.WaveData tmpWave = new SoundManager.WaveData(0.0f, 44100, 16, 1, 0.1f, 500.0f, 0.1f, null);
							//リサンプリング・ゲイン込みで読み込む！
							tmpWave.ReadWave(name);
							tmpWave.ReflectReSamplingRate(wave_data[0].m_SamplingRate);
							tmpWave.ReflectGain(gain);

							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].JoinWave(ref tmpWave, layer);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].JoinWave(ref tmpWave, layer);
								}
							}
						}
					}
					break;
				// A single float operand, passed straight to ReflectGain.
				case ( byte )eAsOperation.AoGain:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectGain(gain);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectGain(gain);
								}
							}
						}
					}
					break;
				// The operand is the fade length as a float.
				case ( byte )eAsOperation.AoFadeIn:
					{
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectFadeIn(time);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectFadeIn(time);
								}
							}
						}
					}
					break;
				// The operand is the fade length as a float, laid out as in AoFadeIn.
				case ( byte )eAsOperation.AoFadeOut:
					{
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectFadeOut(time);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectFadeOut(time);
								}
							}
						}
					}
					break;
				// The operand is the rate ratio; the other PCM_INFO arguments are fixed constants.
				case ( byte )eAsOperation.AoPlaySpeed:
					{
						float ar = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							// One PCM_INFO is built and passed by ref to each target in turn.
							SoundManager.WaveData.PCM_INFO pcmInfo = new SoundManager.WaveData.PCM_INFO(ar, 0.01f, 0.005f, 0.02f, 1.0f);
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectChangePlaySpeed(ref pcmInfo);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectChangePlaySpeed(ref pcmInfo);
								}
							}
						}
					}
					break;
				// The operand is the pitch ratio; the second argument 8 is fixed.
				case ( byte )eAsOperation.AoPitch:
					{
						float ar = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectChangePitch(ar, 8);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectChangePitch(ar, 8);
								}
							}
						}
					}
					break;
				// Combines a speed change by ar with a pitch change by 1/ar, in an order that
				// depends on ar. An ar of exactly 1.0 changes nothing.
				case ( byte )eAsOperation.AoPitchShift:
					{
						float ar = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							SoundManager.WaveData.PCM_INFO pcmInfo = new SoundManager.WaveData.PCM_INFO(ar, 0.01f, 0.005f, 0.02f, 1.0f);

							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									// With ar 0.5, the pitch call gets 2.0 first and then the
									// speed changes by 0.5. With ar 2.0, the speed changes first
									// and the pitch call then gets 0.5.
									if (ar<1.0f) {
										//波形を時間方向に伸ばしてからピッチを下げる
										//同じ
										wave_data[l].ReflectChangePitch(1.0f/ar, 8);
										wave_data[l].ReflectChangePlaySpeed(ref pcmInfo);
									} else if (ar>1.0f) {					//処理順に違いが出る
										//波形を時間方向に縮めてからピッチを上げる
										//違う
										wave_data[l].ReflectChangePlaySpeed(ref pcmInfo);
										wave_data[l].ReflectChangePitch(1.0f/ar, 8);
									}
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									if (ar<1.0f) {
										//波形を時間方向に伸ばしてからピッチを下げる
										//同じ
										wave_data[tmpIndex].ReflectChangePitch(1.0f/ar, 8);
										wave_data[tmpIndex].ReflectChangePlaySpeed(ref pcmInfo);
									} else if (ar>1.0f) {					//処理順に違いが出る
										//波形を時間方向に縮めてからピッチを上げる
										//違う
										wave_data[tmpIndex].ReflectChangePlaySpeed(ref pcmInfo);
										wave_data[tmpIndex].ReflectChangePitch(1.0f/ar, 8);
									}
								}
							}
						}
					}
					break;
				// Operands are a frequency and then a mix, both floats; the middle RM_INFO
				// argument is fixed at 1.0.
				case ( byte )eAsOperation.AoRingModulation:
					{
						float fhz = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float mix = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							SoundManager.WaveData.RM_INFO rmInfo = new SoundManager.WaveData.RM_INFO(fhz, 1.0f, mix);
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectRingModulation(ref rmInfo);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectRingModulation(ref rmInfo);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoDelay:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float delaytime = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						// The repeat count comes last as one byte, after the two floats.
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectDelay(gain, delaytime, num);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectDelay(gain, delaytime, num);
								}
							}
						}
					}
					break;
				// Operands are gain and band, both floats, passed in that order.
				case ( byte )eAsOperation.AoHardClipping:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float band = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectHardClipping(gain, band);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectHardClipping(gain, band);
								}
							}
						}
					}
					break;
				// Operands are gain and amount, both floats.
				case ( byte )eAsOperation.AoOverdrive:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float amount = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectOverdrive(gain, amount);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectOverdrive(gain, amount);
								}
							}
						}
					}
					break;
				// Operands are gain and threshold, both floats.
				case ( byte )eAsOperation.AoCompressor:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float thre = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectCompressor(gain, thre);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectCompressor(gain, thre);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoTremolo:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float delaytime = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectTremolo(gain, delaytime);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectTremolo(gain, delaytime);
								}
							}
						}
					}
					break;
				// Three float operands, read in the order gain, rota, delaytime.
				case ( byte )eAsOperation.AoVibrato:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float rota = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float delaytime = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectVibrato(gain, rota, delaytime);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectVibrato(gain, rota, delaytime);
								}
							}
						}
					}
					break;
				// Three float operands, read in the order gain, ar, delaytime.
				case ( byte )eAsOperation.AoChorus:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float ar = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float delaytime = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectChorus(gain, ar, delaytime);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectChorus(gain, ar, delaytime);
								}
							}
						}
					}
					break;
				// Takes no operands; the 0.005 value is fixed in code.
				case ( byte )eAsOperation.AoPseudoStereo:
					{
 						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectPseudoStereo(0.005f);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectPseudoStereo(0.005f);
								}
							}
						}
					}
					break;
				// A single float level, passed to ReflectNoiseGate without any sign change.
				case ( byte )eAsOperation.AoNoiseGate:
					{
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectNoiseGate(dB);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectNoiseGate(dB);
								}
							}
						}
					}
					break;
				// The operand is a float band; the size 1024 is fixed.
				case ( byte )eAsOperation.AoNoiseSuppressor:
					{
						float band = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectNoiseSuppressor(band, 1024);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectNoiseSuppressor(band, 1024);
								}
							}
						}
					}
					break;
				// The IIR cases from here on each read two or three floats and pass them on in the
				// same order.
				case ( byte )eAsOperation.AoIIR_LPF:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_LPF(f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_LPF(f0, q);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_HPF:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_HPF(f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_HPF(f0, q);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_BPF:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float bw = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_BPF(f0, bw);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_BPF(f0, bw);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_BEF:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float bw = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_BEF(f0, bw);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_BEF(f0, bw);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_RESONATOR:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_RESONATOR(f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_RESONATOR(f0, q);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_NOTCH:
					{
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_NOTCH(f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_NOTCH(f0, q);
								}
							}
						}
					}
					break;
				// The shelving and peaking cases read gain first, then f0 and q.
				case ( byte )eAsOperation.AoIIR_LOW_SHELVING:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_LOW_SHELVING(gain, f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_LOW_SHELVING(gain, f0, q);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_HIGH_SHELVING:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_HIGH_SHELVING(gain, f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_HIGH_SHELVING(gain, f0, q);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoIIR_PEAKING:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float f0 = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float q = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].IIR_PEAKING(gain, f0, q);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].IIR_PEAKING(gain, f0, q);
								}
							}
						}
					}
					break;
				// Operands are a count byte and then a frequency float; the third argument 10.0 is
				// fixed.
				case ( byte )eAsOperation.AoStammering:
					{
						byte num = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float fhz = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectStammering(num, fhz, 10.0f);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectStammering(num, fhz, 10.0f);
								}
							}
						}
					}
					break;
				// Operands are a dB float, a time float, a file number byte and a gain float.
				case ( byte )eAsOperation.AoSetNoRiactionParam:
					{
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float time = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						byte voca = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						string name = null;

						// File number 0 leaves the name null; 12 gives "ko_voice_012.wav".
						if (voca>0) {
							name = string.Format("ko_voice_{0:000}.wav", voca);
						}						

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].m_EnableReactiondB = dB;
									wave_data[l].m_EnableReactionStartTime = time;
									// Arms the reaction state and clears its timer. AoRiactionGoto
									// later tests m_IsNoReactionPlay on wave_data[0].
									wave_data[l].m_IsNoReactionPlay = true;
									wave_data[l].m_NoReactionWaveFileName = name;
									wave_data[l].m_NoReactionGain = gain;
									wave_data[l].m_ReactionTime = 0.0f;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_EnableReactiondB = dB;
									wave_data[tmpIndex].m_EnableReactionStartTime = time;
									wave_data[tmpIndex].m_IsNoReactionPlay = true;
									wave_data[tmpIndex].m_NoReactionWaveFileName = name;
									wave_data[tmpIndex].m_NoReactionGain = gain;
									wave_data[tmpIndex].m_ReactionTime = 0.0f;
								}
							}
						}
					}
					break;
				// Operands are a word count byte, a dB float, a start time float and a one-byte
				// flag; all are consumed even when nothing is applied.
				case ( byte )eAsOperation.AoSetSplitWordParam:
					{
						byte cnt = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float stime = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						byte voca = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));

						// Needs at least two words. The arrays hold one entry per boundary between
						// words, so a count of 3 gives arrays of length 2.
						if (wave_data!=null&&cnt>1) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].m_WordSplitNum = 0;
									wave_data[l].m_WordSplitMax = cnt;
									wave_data[l].m_EnableSilencedB = dB;
									wave_data[l].m_EnableSilenceStartTime = stime;
									wave_data[l].m_IsWordReplace = false;
									// Any non-zero flag byte turns word replacement on.
									if (voca>0) {
										wave_data[l].m_IsWordReplace = true;
									}
									
									wave_data[l].m_SilenceTime = 0.0f;
									wave_data[l].m_WordSplitTime = null;
									// New arrays replace the earlier ones, so boundaries from a
									// previous split are no longer reachable through these fields.
									wave_data[l].m_WordSplitTime = new float[wave_data[l].m_WordSplitMax-1];
									Array.Clear(wave_data[l].m_WordSplitTime, 0, wave_data[l].m_WordSplitMax-1);
									wave_data[l].m_WordSoundLessStartTime = null;
									wave_data[l].m_WordSoundLessStartTime = new float[wave_data[l].m_WordSplitMax-1];
									Array.Clear(wave_data[l].m_WordSoundLessStartTime, 0, wave_data[l].m_WordSplitMax-1);
									wave_data[l].m_WordSoundLessEndTime = null;
									wave_data[l].m_WordSoundLessEndTime = new float[wave_data[l].m_WordSplitMax-1];
									Array.Clear(wave_data[l].m_WordSoundLessEndTime, 0, wave_data[l].m_WordSplitMax-1);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].m_WordSplitNum = 0;
									wave_data[tmpIndex].m_WordSplitMax = cnt;
									wave_data[tmpIndex].m_EnableSilencedB = dB;
									wave_data[tmpIndex].m_EnableSilenceStartTime = stime;
									wave_data[tmpIndex].m_IsWordReplace = false;
									if (voca>0) {
										wave_data[tmpIndex].m_IsWordReplace = true;
									}

									wave_data[tmpIndex].m_SilenceTime = 0.0f;
									wave_data[tmpIndex].m_WordSplitTime = null;
									wave_data[tmpIndex].m_WordSplitTime = new float[wave_data[tmpIndex].m_WordSplitMax-1];
									Array.Clear(wave_data[tmpIndex].m_WordSplitTime, 0, wave_data[tmpIndex].m_WordSplitMax-1);
									wave_data[tmpIndex].m_WordSoundLessStartTime = null;
									wave_data[tmpIndex].m_WordSoundLessStartTime = new float[wave_data[tmpIndex].m_WordSplitMax-1];
									Array.Clear(wave_data[tmpIndex].m_WordSoundLessStartTime, 0, wave_data[tmpIndex].m_WordSplitMax-1);
									wave_data[tmpIndex].m_WordSoundLessEndTime = null;
									wave_data[tmpIndex].m_WordSoundLessEndTime = new float[wave_data[tmpIndex].m_WordSplitMax-1];
									Array.Clear(wave_data[tmpIndex].m_WordSoundLessEndTime, 0, wave_data[tmpIndex].m_WordSplitMax-1);
								}
							}
						}
					}
					break;
				// Selects a single target for later effect cases: byte 1 picks wave_data[0], and 0
				// behaves like AoProcessWordAll.
				case ( byte )eAsOperation.AoProcessWordOne:
					{
						byte index = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						// The byte is stored as is. An index beyond the array length makes the
						// effect cases change nothing until the index is set again.
						m_WordIndex = index;
					}
					break;
				case ( byte )eAsOperation.AoProcessWordAll:
					{
						// Returns to all-entries mode; takes no operands.
						m_WordIndex = 0;
					}
					break;
				// The operand is one byte, passed to MakeTrollData.
				case ( byte )eAsOperation.AoTrollStart:
					{
						byte gain = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].MakeTrollData(gain);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].MakeTrollData(gain);
								}
							}
						}
					}
					break;
				// Operands are three floats. mix is passed to SynthesizeTrollData and is also
				// stored as m_TrollStartTime.
				case ( byte )eAsOperation.AoTrollEnd:
					{
						float mix = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float max = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						float band = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						int size = 0;
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									size = wave_data[l].m_Troll.Length;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									size = wave_data[tmpIndex].m_Troll.Length;
								}
							}
						}

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].SynthesizeTrollData(mix, max, band);
									wave_data[l].m_TrollStartTime = mix;
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].SynthesizeTrollData(mix, max, band);
									wave_data[tmpIndex].m_TrollStartTime = mix;
								}
							}										
						}						
					}
					break;
				// The one-byte operand is passed to SetProcessTrollData.
				case ( byte )eAsOperation.AoTrollOne:
					{
						byte binner = ( byte )CheckEndian(m_Buff, workOffset++, typeof( byte ));
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for (int l=0;l<wave_data.Length;l++) {
									wave_data[l].SetProcessTrollData(binner);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].SetProcessTrollData(binner);
								}
							}
						}
					}
					break;
				// The operand is a 2-byte target.
				case ( byte )eAsOperation.AoRiactionGoto:
					{
						//リアクション発声があったらジャンプ
						bool jumpFlag;
						jumpFlag = false;
						if (wave_data!=null) {
							// Only wave_data[0] is checked, whatever m_WordIndex is. The jump is
							// taken once its m_IsNoReactionPlay is false, and never when wave_data
							// is null.
							if (!wave_data[0].m_IsNoReactionPlay) {
								jumpFlag = true;
							}
						}

						//割り込み判定
						if ( jumpFlag == true ) {
							//ローカルバッファからオフセットを取得
							workOffset = ( ushort )CheckEndian(m_Buff, workOffset, typeof( ushort ));
						} else {
							//オフセットは以下の処理も追加する
							workOffset += 2;
						}
					}
					break;
				// The operand is a 4-byte int rate.
				case ( byte )eAsOperation.AoReSampling:
					{
						int rs = (int)CheckEndian(m_Buff, workOffset, typeof( int ));workOffset+=sizeof(int);
						if (wave_data!=null) {
							// Applied to every entry regardless of m_WordIndex.
							for (int l=0;l<wave_data.Length;l++) {
								wave_data[l].ReflectReSamplingRate(rs);
							}
						}
					}
					break;
				// A single float operand, passed to ReflectMaximizer.
				case ( byte )eAsOperation.AoMaximizer:
					{
						float dB = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);

						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectMaximizer(dB);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectMaximizer(dB);
								}
							}
						}
					}
					break;
				case ( byte )eAsOperation.AoChangeFrequencyCharacteristic:
					{
						// The operand is 2 bytes, unlike the 4-byte floats used elsewhere; the
						// size 1024 is fixed.
						short filterOrder = (short)CheckEndian(m_Buff, workOffset, typeof( short ));workOffset+=sizeof(short);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectChangeFrequencyCharacteristic(filterOrder, 1024);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectChangeFrequencyCharacteristic(filterOrder, 1024);
								}
							}
						}
					}
					break;
				// A single float operand, passed to ReflectZeroFillJumpy.
				case ( byte )eAsOperation.AoReflectZeroFillJumpy:
					{
						float gain = (float)CheckEndian(m_Buff, workOffset, typeof( float ));workOffset+=sizeof(float);
						if (wave_data!=null) {
							if (m_WordIndex==0) {
								for ( int l=0;l<wave_data.Length;l++ ) {
									wave_data[l].ReflectZeroFillJumpy(gain);
								}
							} else if (m_WordIndex>0) {
								int tmpIndex = m_WordIndex-1;
								if (tmpIndex<wave_data.Length) {
									wave_data[tmpIndex].ReflectZeroFillJumpy(gain);
								}
							}
						}
					}
					break;
			}

			//再生中オフセットの保存
			m_NowOffset = workOffset;

			//強制終了された場合は抜ける
			if ( m_NowOffset == 0 ) {
				// An offset of 0 ends this call without adding to the elapsed time. It happens
				// when AoReturn pops an empty stack, which also clears m_IsPlaying so later calls
				// return at once, or when a jump targets offset 0.
				return;
			}			
		}

		//ポーズ中は経過時間のカウントをしない
		if ( m_IsPause == false ) {
			//経過時間のカウント
			m_ElapsedTime += Time.deltaTime;
		}
	}

	/// <summary> アドレスをスタックに保存して、プッシュしたアドレスに移動する </summary>
	/// <returns>プッシュしたアドレス</returns>
	/// <param name="offset">サブルーチンの開始アドレス</param>
	int Push( int offset ) {

		//呼び出し元へ戻るオフセット
		m_StackTable[m_StackCount].now = m_NowOffset;
		//経過時間
		m_StackTable[m_StackCount].time = m_ElapsedTime;

		//スタック数
		m_StackCount++;
		
		//サブルーチンのオフセット
		m_NowOffset = offset;
		//経過時間
		m_ElapsedTime = 0;

		//再生中オフセットを返す
		return m_NowOffset;
	}

	/// <summary> ポップされたアドレスを取得する </summary>
	int Pop() {

		//スタックにオフセットが保存されているか判定する
		if ( m_StackCount > 0 ) {

			//ポップする
			m_NowOffset = m_StackTable[--m_StackCount].now;
			// The pre-decrement above moves m_StackCount back first, so both fields come from the
			// slot Push last filled.
			m_ElapsedTime = m_StackTable[m_StackCount].time;
		} else {
			//不正な値が指定された場合は強制終了
			ForcedTermination();
			// A return value of 0 tells Play to stop this call.
			m_NowOffset = 0;
		}


		return m_NowOffset;
	}

	/// <summary>
	/// Reads one value at offset and returns it boxed as the requested type, so callers must unbox
	/// with that same type. For example, casting to (int) a result requested as short throws
	/// InvalidCastException.
	/// </summary>
	private object CheckEndian(byte[] buff, int offset, Type type) {

		//サーバーと実行する環境のエンディアンが、異なるか

		bool flag = false;

		//バイト型だけのとき
		object dst = buff[offset];
		// A single byte needs no reordering and is returned boxed as byte.
		if (type==typeof(byte)) {
			return dst;
		}

		// The bytes are reversed when buffer and host order differ: a little-endian host with flag
		// 0, or a big-endian host with flag 1.
		if ( BitConverter.IsLittleEndian == true ) {
			if ( m_Endian == 0 ) {
				flag = true;
			}
		} else {
			if ( m_Endian == 1 ) {
				flag = true;
			}
		}

		byte[] bytes;
		// Marshal.SizeOf reports the marshalled size of char as 1, so sizeof(char), which is 2, is
		// used instead. int, uint and float take 4 bytes; short and ushort take 2.
		int size = (type == typeof(char)) ? sizeof(char) : Marshal.SizeOf(type);


		bytes = new byte[size];
		Buffer.BlockCopy(buff, offset, bytes, 0, size);
		// Example: with flag 0 on a little-endian host, bytes 00 00 00 03 become 03 00 00 00 and
		// read as int 3.
		if (flag) {
			Array.Reverse(bytes, 0, size);
		}


		// A type outside this list keeps the single byte read at the top and returns it boxed as
		// byte.
		if (type==typeof(char)) {
			dst = BitConverter.ToChar(bytes, 0);
		} else if (type==typeof(int)) {
			dst = BitConverter.ToInt32(bytes, 0);
		} else if (type==typeof(uint)) {
			dst = BitConverter.ToUInt32(bytes, 0);
		} else if (type==typeof(short)) {
			dst = BitConverter.ToInt16(bytes, 0);
		} else if (type==typeof(ushort)) {
			dst = BitConverter.ToUInt16(bytes, 0);
		} else if (type==typeof(float)) {
			dst = BitConverter.ToSingle(bytes, 0);
		}



		return dst;
	}
}
