/*
 * Interprets a bytecode script held in a byte array to change a model's texture offsets and play
 * clips on it. Init checks the 'A','S','B' ID, reads the endian flag at byte 3 and the script
 * count at byte 4. Start looks up a script's start offset in the table that begins at byte 8.
 * Play, called once per frame, then runs instructions until one whose wait has not yet elapsed,
 * and keeps the position in m_NowOffset for the next call. Each instruction is a condition byte,
 * an operation byte and its operands. A two-entry stack lets subroutines return.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

internal class UVAnimManager
{
	//バトル画面でしか使用しないので、モデルをキャッシュしていません。質素なつくりです
	private	const string c_ClassName = "UVAnimManager";
	private const int	c_StackMax = 2;

	public static char[]	ID = new char[]{'A', 'S', 'B'};
	public static string[]	m_ObjectName = new string[]{
										"np03_gaichu",
										"np01_galviro",
										"np02_kodamayoru",
										"np03_yamikodama",
										"np04_kodamanju",
										"np05_kodamaskat",
										"np06_kodaman100",
										"np07_kodamarenjar",
										"np08_akudama",
										"np09_huransu",
										"np10_kodamaglay",
										"np11_kodamasan",
										"np12_jijidama",
										"np13_babadama",
										"np14_obake",
										"np15_hiyayakko",
										"np16_oyadama",
										"np17_rappa",
										"np18_kodamasin",
										"np19_kame",
										"np20_matoryosika",
										"np21_shachihoko",
										"np22_majime",
										"np23_star",
										"np24_maccho",
										"np25_gyaru",
										"np26_samurai",
										"np27_neko",
										"np28_tuchinoko",
										"np29_tokei",
										"np30_urekko",
									};

	public static string[] m_SubObjectName = new string[]{
											"None",
											"ga00",
											"ga01",
											"ga02",
											"ga03",
											"galviro",
											"galviro_yami",
											"kuchi",
											"n100",
											"galviro_red",
											"galviro_green",
											"galviro_pink",
											"isu",
											"kosi",
											"galviro_rappa",
											"majime",
											"maccho",
											"urekko"
										};

	public static string[] m_MaterialName = new string[]{
											"gaichu",
											"galviro01-3",
											"galviro03_body",
											"galviro03_kuchi",
											"np06_kodaman100",
											"np07_renjar_red",
											"np07_renjar_green",
											"np07_renjar_pink",
											"np08_akudama",
											"np09_huransu",
											"np09_hurasu_kuchi",
											"np09_huransu-isu",
											"glay-body",
											"np11_kodamasan",
											"np12_jijidama",
											"np17_rappa",
											"np22_majime-2",
											"np24_maccho",
											"np30_urekko"
										};

	/// <summary>
	/// Saved return point for a subroutine: the offset to resume at and the elapsed time to
	/// restore.
	/// </summary>
	public struct OFFSET
	{
		public int			now;
		public float		time;
	}

	/// <summary>
	/// Condition byte: 0 and 0xfb to 0xff run the instruction at once, and any other value is a
	/// frame count to wait for.
	/// </summary>
	enum eAsCondition
	{
		AcExe = 0,
		Reserve1 = 0xff,
		Reserve2 = 0xfe,
		Reserve3 = 0xfd,
		Reserve4 = 0xfc,
		Reserve5 = 0xfb,
	};

	/// <summary>
	/// The order of these entries fixes the numeric operation codes read from the script.
	/// </summary>
	enum eAsOperation
	{
		AoReturn = 0x00,
		AoGoTo,
		AoRandomGoTo,
		AoLoopNumSet,
		AoLoopNumGoto,
		AoGoSub,
		AoSetElapsedTime,
		AoDebug,
		AoSetAnimationSpeed,
		AoPauseMotion,
		AoResumeMotion,
		AoSetUV,
		AoSetU,			//未設定
		AoSetV,			//未設定
		AoPlayAnimation,//敵モデル専用
	};

	private bool		m_IsPlaying;
	private int			m_StackCount;
	private OFFSET[]	m_StackTable;
	private int			m_NowOffset;
	private int			m_LoopNum;
	private int			m_PlayIndex;			//モーション番号
	private int			m_ScriptMax;			//モーション数
	private byte		m_Endian;				//エンディアン

	private float		m_ElapsedTime;			//経過時間
	private float		m_OneFrameSec;			//1フレームあたりの秒数
	private float		m_AnimationSpeed;		//モーション速度
	private bool		m_IsPause;

	private GameObject	m_Obj;
	private byte[]		m_Buff;

	//1/60プログラム上の経過時間をモーションスクリプトのframeで書いている為
	private int m_Frame;

	/// <summary>
	/// On an ID mismatch m_ScriptMax stays 0, so CanPlay and Play refuse everything. m_Endian is
	/// set before the script count is read because CheckEndian depends on it.
	/// </summary>
	public void Init(GameObject game_obj, byte[] buff)
	{
		//初期化
		m_StackTable = new OFFSET[c_StackMax];
		for (int i = 0; i < c_StackMax; i++)
		{
			m_StackTable[i].now = 0;
			m_StackTable[i].time = 0;
		}

		m_Endian = 0;
		m_OneFrameSec = 1.0f / 60.0f;//モーションスクリプトの基準(フレーム秒)
		m_AnimationSpeed = 1.0f;//再生速度
		m_IsPause = false;

		m_ScriptMax = 0;

		m_Obj = game_obj;
		m_Buff = buff;
		m_Frame = 2;

		//ヘッダ取得
		for (int i = 0; i < ID.Length; i++)
		{
			if (ID[i] != m_Buff[i])
			{
				// 何もしない
				ForcedTermination();
				return;
			}
		}
		m_Endian = m_Buff[3];
		m_ScriptMax = (int)CheckEndian(m_Buff, 4, typeof(int));

		// 停止
		ForcedTermination();
	}

	//モーション数
	public int GetScriptMax()
	{
		return m_ScriptMax;
	}

	//モーション再生可能か
	public bool CanPlay(int index = 0)
	{
		// Valid indexes run from 0 to m_ScriptMax - 1. With the default index this only checks
		// that some script exists.
		bool can_play = true;

		if (m_ScriptMax <= index)
		{
			can_play = false;
		}

		return can_play;
	}

	//再生中か?
	public bool IsPlaying()
	{
		return m_IsPlaying;
	}
	
	//再生
	public bool Start(int index)
	{
		// If a script is already playing, it is stopped first. The 4-byte start offset is then
		// read at 8 + index*4, so index 2 reads bytes 16 to 19. Speed and pause are not reset, so
		// they carry over from the previous run.
		if (!CanPlay(index))
		{
			return false;
		}

		if (m_IsPlaying)
		{
			ForcedTermination();
		}

		m_IsPlaying = true;
		m_StackCount = 0;
		m_NowOffset = 0;//モーションオフセット
		m_LoopNum = 0;
		m_PlayIndex = index;
		m_ElapsedTime = 0;

		//オフセット位置参照
		m_NowOffset = (int)CheckEndian(m_Buff, 8 + (m_PlayIndex*4), typeof(int));
		
		return true;
	}

	//強制停止
	public void ForcedTermination()
	{
		m_IsPlaying = false;
		m_StackCount = 0;
		m_NowOffset = 0;
		m_LoopNum = 0;
		m_PlayIndex = 0;
		m_ElapsedTime = 0;
	}

	//実行
	public void Play()
	{
		// Must be called every frame after Start. Elapsed time grows by deltaTime only when the
		// loop stops on an unmet wait and the script is not paused.
		if (!CanPlay())
		{
			return;
		}

		if (!m_IsPlaying)
		{
			return;
		}

		int i, j;
		bool break_flag;
		byte con, operator_byte, rand, u;
		int loop;
		bool enable;
		float fTemp;

		//今処理する箇所を設定
		int index = m_NowOffset;

		while (true)
		{
			//条件式
			con = m_Buff[index++];
			operator_byte = m_Buff[index++];
			break_flag = false;

			// 条件判定
			switch (con)
			{
			case (byte)eAsCondition.AcExe:
				break;
			case (byte)eAsCondition.Reserve1:
			case (byte)eAsCondition.Reserve2:
			case (byte)eAsCondition.Reserve3:
			case (byte)eAsCondition.Reserve4:
			case (byte)eAsCondition.Reserve5:
				break;
			// ここから無条件評価
			default:
				// Wait threshold in seconds: con 30, speed 1.0 and m_Frame 2 give 30 × 1/60 × 1 ×
				// 2 = 1.0 s. Speed multiplies the threshold, so speed 1.5 makes the same wait last
				// 1.5 s.
				fTemp = (float)con * m_OneFrameSec * m_AnimationSpeed * m_Frame;
				if (m_ElapsedTime < fTemp)
				{
					break_flag = true;
				}
				break;
			}

			// 評価不成立→中断
			if (break_flag)
			{
				break;
			}

			//演算
			switch (operator_byte)
			{
			case (byte)eAsOperation.AoReturn:
				index = Pop();
				break;
			case (byte)eAsOperation.AoGoTo:
				// The target is an absolute 2-byte offset into the whole buffer.
				index = (ushort)CheckEndian(m_Buff, index, typeof(ushort));
				break;
			case (byte)eAsOperation.AoRandomGoTo:

				// Jumps when MathManager.Rand(0, 99) is below the 1-byte operand; otherwise it
				// steps over the 2-byte target.
				rand = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				if (MathManager.Rand(0, 99) < rand)
				{
					index = (ushort)CheckEndian(m_Buff, index, typeof(ushort));
				}
				else
				{
					index += 2;
				}

				break;
			case (byte)eAsOperation.AoLoopNumSet:
				m_LoopNum = (short)CheckEndian(m_Buff, index, typeof(short));
				index += 2;
				break;
			case (byte)eAsOperation.AoLoopNumGoto:

				// A negative count jumps when m_LoopNum is a multiple of it, so a first pass with
				// m_LoopNum at 0 jumps at once. With a positive count of 3, the script falls
				// through while m_LoopNum is 0, 1 and 2, adding one each time, and jumps once it
				// reaches 3.
				loop = (short)CheckEndian(m_Buff, index, typeof(short));
				index += 2;
				enable = false;
				if (loop < 0)
				{
					loop *= -1;
					if (m_LoopNum % loop == 0)
					{
						enable = true;
					}
				}
				else
				{
					if (m_LoopNum >= loop)
					{
						enable = true;
					}
				}

				if (enable)
				{
					index = (ushort)CheckEndian(m_Buff, index, typeof(ushort));
				}
				else
				{
					m_LoopNum++;
					index += 2;
				}

				break;
			case (byte)eAsOperation.AoGoSub:
				// The return address is the byte after the 2-byte target. Calls may nest at most
				// c_StackMax (2) deep, the size of m_StackTable.
				m_NowOffset = index + 2;
				index = Push((ushort)CheckEndian(m_Buff, index, typeof(ushort)));
				break;
			case (byte)eAsOperation.AoSetElapsedTime:
				rand = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				// Converts frames at 1/60 s without the speed or m_Frame factors, so 30 gives 0.5
				// s.
				m_ElapsedTime = (float)rand * m_OneFrameSec;
				break;
			case (byte)eAsOperation.AoDebug:
				rand = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				break;
			case (byte)eAsOperation.AoSetAnimationSpeed:
				m_AnimationSpeed = (float)((short)CheckEndian(m_Buff, index, typeof(short))) / 100.0f;
				index += 2;
				break;
			case (byte)eAsOperation.AoPauseMotion:
				m_IsPause = true;
				break;
			case (byte)eAsOperation.AoResumeMotion:
				m_IsPause = false;
				break;
			// Operands are a child index into m_SubObjectName, a material index into
			// m_MaterialName, then U and V in hundredths subtracted from 1, so 25 gives an offset
			// of 0.75.
			case (byte)eAsOperation.AoSetUV:
				rand = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				u = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				float fu = 1.0f - ((float)((short)CheckEndian(m_Buff, index, typeof(short))) / 100.0f);
				index += 2;
				float fv = 1.0f - ((float)((short)CheckEndian(m_Buff, index, typeof(short))) / 100.0f);
				index += 2;
				Transform child = m_Obj.transform.FindChild(m_SubObjectName[rand]);
				GameObject obj = (child != null) ? child.gameObject : null;
				if (obj != null)
				{
					//メッシュ
					MeshRenderer[] renderers = obj.GetComponentsInChildren<MeshRenderer>();
					//不器用なやり方
					for (i = 0; i < renderers.Length; i++)
					{
						for (j = 0; j < renderers[i].materials.Length; j++)
						{
							// Only the first space-separated word is compared, so a runtime name
							// such as "x (Instance)" matches "x".
							string[] mat_name = renderers[i].materials[j].name.Split(' ');
							if (mat_name[0] == m_MaterialName[u])
							{
								renderers[i].materials[j].mainTextureOffset = new Vector2(fu, fv);
							}
						}
					}
					// Skinned meshes are searched only when the child has no MeshRenderer at all.
					if (renderers.Length == 0)
					{
						//スキンメッシュ
						SkinnedMeshRenderer[] renderers2 = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
						//不器用なやり方
						for (i = 0; i < renderers2.Length; i++)
						{
							for (j = 0; j < renderers2[i].materials.Length; j++)
							{
								string[] mat_name = renderers2[i].materials[j].name.Split(' ');
								if (mat_name[0] == m_MaterialName[u])
								{
									renderers2[i].materials[j].mainTextureOffset = new Vector2(fu, fv);
								}
							}
						}
					}
				}
				break;
			case (byte)eAsOperation.AoSetU:
				break;
			case (byte)eAsOperation.AoSetV:
				break;
			case (byte)eAsOperation.AoPlayAnimation:

				rand = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				u = (byte)CheckEndian(m_Buff, index++, typeof(byte));
				// An existing Animation component is replaced with a new one, so that the clip is
				// empty; nothing happens if the object has none. The operands are the clip number
				// for SceneManager.GetAnimationClip and a repeat flag, where 1 means loop.
				Animation anim = m_Obj.GetComponent<Animation>();
				if (anim != null)
				{
					GameObject.DestroyImmediate(anim);
					anim = m_Obj.AddComponent<Animation>();
					if (anim.clip == null)
					{
						anim.AddClip(SceneManager.GetAnimationClip(rand), "anim");
						anim.Play("anim");

						//リピート設定
						if (u == 1)
						{
							anim.wrapMode = WrapMode.Loop;
						}
						else
						{
							anim.wrapMode = WrapMode.Once;
						}
					}
				}

				break;
			}

			m_NowOffset = index;

			// Offset 0 marks the end of the script, reached through a Return on an empty stack or
			// a jump to 0. Play then returns without advancing time.
			if (m_NowOffset == 0)
			{
				return;
			}
		}

		if (!m_IsPause)
		{
			m_ElapsedTime += UnityEngine.Time.deltaTime;
		}
	}

	//呼び出し元に戻るようスタックに保存
	private int Push(int offset)
	{
		// Saves the caller's offset and elapsed time, then restarts elapsed time at 0 so that
		// waits inside the subroutine count from the call.
		m_StackTable[m_StackCount].now = m_NowOffset;
		m_StackTable[m_StackCount].time = m_ElapsedTime;
		m_StackCount++;

		//呼び出し元から参照先へ

		m_NowOffset = offset;
		m_ElapsedTime = 0;//呼び出し数フレームは更新処理されない
		
		return m_NowOffset;
	}

	//呼び出し元へ戻る
	private int Pop()
	{
		// Restores the caller's offset and elapsed time, so later waits continue the caller's
		// timing. On an empty stack it stops playback and returns 0.
		if (m_StackCount > 0)
		{
			m_NowOffset = m_StackTable[--m_StackCount].now;
			m_ElapsedTime = m_StackTable[m_StackCount].time;
		}
		else
		{
			ForcedTermination();
			m_NowOffset = 0;
		}

		return m_NowOffset;
	}

	// エンディアン判定 → 内部で判定式→ エンディアン反転→　エンディアン可変中継処理　→返却
	private object CheckEndian(byte[] buff, int offset, Type type)
	{
        // Bytes are reversed when a little-endian host sees flag 0 or a big-endian host sees flag
        // 1, so 0 marks big-endian data. A byte is returned as is. For example, big-endian 00 0A
        // read as ushort on a little-endian host gives 10.
        bool enable = false;
		object ret = buff[offset];

		// byte系なら高速リターン
		if (type == typeof(byte))
		{
			return ret;
		}

        if (BitConverter.IsLittleEndian)
        {
            if (m_Endian == 0)
            {
                enable = true;
            }
        }
		else
        {
			if (m_Endian == 1)
			{
				enable = true;
			}
		}

		// エンディアン可変中継処理
        byte[] t;
		// char is sized with sizeof(char), which is 2 bytes, because Marshal.SizeOf reports 1 for
		// char.
		int size = (type == typeof(char)) ? sizeof(char) : Marshal.SizeOf(type);
		t = new byte[size];
		Buffer.BlockCopy(buff, offset, t, 0, size);

		// エンディアン反転
		if (enable)
		{
			Array.Reverse(t, 0, size);
		}

		// 可変で呼び出したタイプに戻して渡す
		if (type == typeof(char))
		{
			ret = BitConverter.ToChar(t, 0);
		}
		else if (type == typeof(int))
		{
			ret = BitConverter.ToInt32(t, 0);
		}
		else if (type == typeof(uint))
		{
			ret = BitConverter.ToUInt32(t, 0);
		}
		else if (type == typeof(short))
		{
			ret = BitConverter.ToInt16(t, 0);
		}
		else if (type == typeof(ushort))
		{
			ret = BitConverter.ToUInt16(t, 0);
		}
		else if (type == typeof(float))
		{
			ret = BitConverter.ToSingle(t, 0);
		}

		return ret;
	}
}
