/*
 * Runs the echo scene, where the player's recorded voice is played back through a chosen creature.
 * TutorialEcho is a state machine over m_RecState (0, then 1000 to 6000) that is called repeatedly
 * and moves at most one state per call, with m_RegFloat slots used as timers. The other methods
 * prepare the scene. MakeEchoRoom builds the room and its light, MakeEchoMic builds the mic UI
 * and, when allowed, calls MakeEchoID to set m_EchoID. SetZukanInfo refreshes the book info panel
 * and the "new" badge from save-data bit flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


// ゲーム管理のスーパークラス
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	/// <summary>
	/// With is_loop false, one pass through playback stops wave control and ends the tutorial
	/// sub-step. With is_loop true, the machine returns to 1000 and repeats.
	/// </summary>
	private void TutorialEcho(bool is_loop = false)
	{
		switch (m_RecState)
		{
			// State 0 is entered only once, because later cycles go back to 1000.
			case 0:		// 音声再生開始
				SoundManager.EnablePlayScript((int)m_PlayGalviroId);
				SoundManager.PlayWaveControl(0);
				m_RecState = 1000;
				break;

			case 1000:	// 録音中演出開始
				CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
				UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);
				// Resets the blink timer used while waiting in state 2000.
				m_RegFloat[1] = 0.0f;
				m_RecState = 2000;
				break;

			case 2000:	// 録音開始待ち
				// Stays in state 2000 until auto recording reports active, blinking the "eye"
				// element until then.
				if (SoundManager.IsAutoRecWaveControl())
				{
					// 演出開始
					if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.LISTEN)
					{
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.LISTEN, GetUVAnimScriptDataTop(), false);
					}
					ItemManager.MakeItem(ItemManager.eItemID.EF04_EXICON, 1);
					ItemManager.SetPosition(ItemManager.eItemID.EF04_EXICON, 1, 5.0f, 20.0f, 0.0f);
					ItemManager.SetScale(ItemManager.eItemID.EF04_EXICON, 1, 0.25f, 0.25f, 1.0f);
					ItemManager.SetBillBoard(ItemManager.eItemID.EF04_EXICON, 1, true);

					UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);
					m_RecState = 3000;
				}
				else
				{
					// タイミングバー点滅
					m_RegFloat[1] += Time.deltaTime;
					// Each 0.1 s the element flips, so one full on-off blink takes 0.2 s. The
					// timer is reset to zero, so any time past 0.1 s is dropped.
					if (m_RegFloat[1] >= 0.1f)
					{
						if (!UIManager.GetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye"))
						{
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);
						}
						else
						{
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", false);
						}
						m_RegFloat[1] = 0.0f;
					}
				}
				break;

			case 3000:	// 録音終了待ち
				// Recording has finished once auto recording reports inactive.
				if (!SoundManager.IsAutoRecWaveControl())
				{
					CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
					ItemManager.DeleteItemObj(ItemManager.eItemID.EF04_EXICON, 1);
					UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", false);
					m_RecState = 4000;
				}
				else
				{
					UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);
				}
				break;

			case 4000:	// 再生開始待ち
				// Waits for playback of the recording to begin.
				if (SoundManager.IsPlayWaveControl())
				{
					UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "play", true);
					if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.TALK_A)
					{
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TALK_A, GetUVAnimScriptDataTop(), false);
					}
					m_RecState = 5000;
				}
				break;

			case 5000:	// 再生終了待ち
				// Playback has ended, so rewards and counters are applied once for this cycle.
				if (!SoundManager.IsPlayWaveControl())
				{
					UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "play", false);

					// ティアからの再生リクエストによる場合は再生終了も通知してあげる
					if (!is_loop)
					{
						SoundManager.StopWaveControl();
					}

					if (m_PlayGalviroId == CharacterManager.eCharaID.NP20_MATORYOSIKA)
					{
						if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.TALK_C)
						{
							CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.SPECIAL_C, GetUVAnimScriptDataTop(), false);
						}
					}
					else
					{
						if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.PANIC)
						{
							CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.PANIC, GetUVAnimScriptDataTop(), false);
						}
					}

					// Each creature has a byte of flags, one bit per level, marking levels that
					// have already paid points. For level 2 the mask is 1<<2 = 4. A byte of 0x01
					// gives 0x01 & 4 = 0, so points are paid and the byte becomes 0x05.
					if ((m_SaveData.add_galviro_point_play_num[(int)m_PlayGalviroId] & (1 << GetGalviroLevel((int)m_PlayGalviroId))) == 0)
					{
						int add_point = 0;

						switch (GetGalviroLevel((int)m_PlayGalviroId))
						{
							case 0:
								add_point = m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum0;
								break;
							case 1:
								add_point = m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum1;
								break;
							case 2:
								add_point = m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum2;
								break;
							case 3:
								add_point = m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum3;
								break;
							// For a level outside 0 to 3 no points are added, but the bit for that
							// level is still set below.
							default:
								break;
						}

						if (add_point > 0)
						{
							AddGalviroPoint(add_point,false);
						}

						m_SaveData.add_galviro_point_play_num[(int)m_PlayGalviroId] |= (byte)(1 << GetGalviroLevel((int)m_PlayGalviroId));
					}

					GalviroPlayNew((int)m_PlayGalviroId);

					// The play count stops at 999.
					if (m_SaveData.galviro_play_num[(int)m_PlayGalviroId] < 999)
					{
						++m_SaveData.galviro_play_num[(int)m_PlayGalviroId];
					}
					// Starts a one-second timer for the pause after playback.
					m_RegFloat[0] = 0.0f;
					m_RecState = 6000;
				}
				break;

			case 6000:	// 再生終了後の間を取る
				m_RegFloat[0] += Time.deltaTime;
				// The next cycle starts only after a full second of pause has passed.
				if (m_RegFloat[0] >= 1.0f)
				{
					m_RecState = 1000;
					m_RegFloat[0] = 0.0f;

					// ティアからの再生リクエストによる場合は再生チュートリアル終了を通知してあげる
					if (!is_loop)
					{
						Debug.Log("TutoEchoEnd");
						// Sets sub-step 9999 with a zero wait time to hand control back to the
						// tutorial flow.
						m_TutorialSubStep = 9999;
						m_NextTutorialSubStep = 0;
						m_TutorialWaitTime = 0;
					}
					else
					{
						m_RecState = 1000;
					}
				}
				break;

			default:
				break;
		}
	}

	private void SetZukanInfo(int galviro_id)
	{
		// At level 2 or above, the 0x01 and 0x04 flags are set for this creature.
		if (GetGalviroLevel(galviro_id) > 1)
		{
			m_SaveData.galviro_book_state[galviro_id] |= 0x01;
			m_SaveData.galviro_book_state[galviro_id] |= 0x04;
		}

		// The info panel is only updated for a creature obtained at least once.
		if (m_SaveData.get_galviro_num[galviro_id] > 0)
		{
			UIManager.SetDisp(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, "nameCLOSE", false);
			UIManager.SetBookName(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, galviro_id);
			// The level is shown to the player starting at 1, not 0.
			UIManager.SetGalviroLv(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, GetGalviroLevel(galviro_id) + 1);

			// エコーブックを開いている場合はディスクリプションを更新する
			if (IsOpenEchoBook())
			{
				SetOpenEchoBook(true);
				DispGalviroDiscription();
			}

			// This reads the book-state byte of entry 0, not galviro_id. Its 0x80 bit decides
			// whether the info panel opens or closes.
			if ((m_SaveData.galviro_book_state[0] & 0x80) == 0)
			{
				UIManager.StartOpenZukanInfo(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0);
			}
			else
			{
				UIManager.StartCloseZukanInfo(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0);
			}
		}

		// The badge shows when 0x01 is set without 0x02, or 0x04 is set without 0x08. For example,
		// state 0x05 shows it and state 0x0F does not.
		bool new_flg = false;

		if ((GetGalviroBookState(galviro_id) & 0x01) != 0)
		{
			if ((GetGalviroBookState(galviro_id) & 0x02) == 0)
			{
				new_flg = true;
			}
		}

		if ((GetGalviroBookState(galviro_id) & 0x04) != 0)
		{
			if ((GetGalviroBookState(galviro_id) & 0x08) == 0)
			{
				new_flg = true;
			}
		}

		if (new_flg)
		{
			// The badge uses UI instance index 2000. It is deleted in the else branch when there
			// is nothing new.
			UIManager.MakeUI(UIManager.eUIID.UI06LY0005_NEW, 2000);
			UIManager.SetPosition(UIManager.eUIID.UI06LY0005_NEW, 0.370f, 0.265f, -2.0f, 2000);
			UIManager.SetScale(UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0.0f, 2000);
			UIManager.SetProcessState(UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, 2000);
			UIManager.SetStretchTex(UIManager.eUIID.UI06LY0005_NEW, 2000, false);
			UIManager.SetStretchPos(UIManager.eUIID.UI06LY0005_NEW, 2000, false);
		}
		else
		{
			UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
		}
	}

	public static bool IsEchoSearchMode()
	{
		// Reads the singleton Instance, so it can be called from static code.
		if (SceneManager.Instance.m_EchoSearchMode > 0)
		{
			return true;
		}
		return false;
	}

	private void MakeEchoMic()
	{
		UIManager.MakeUI(UIManager.eUIID.UI06LY0006_MIC, 0);
		UIManager.SetPosition(UIManager.eUIID.UI06LY0006_MIC, -0.2f, -0.233f, 0.0f, 0);
		UIManager.SetScale(UIManager.eUIID.UI06LY0006_MIC, 0.75f, 0.75f, 0.0f, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI06LY0006_MIC, UIManager.eProcessState.Non, 0);
		UIManager.SetStretchTex(UIManager.eUIID.UI06LY0006_MIC, 0, false);
		UIManager.SetStretchPos(UIManager.eUIID.UI06LY0006_MIC, 0, false);
		UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", false);
		UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "play", false);
		UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "stay", false);
		// For both NP04 variants the "x" element is shown and no echo ID is chosen.
		if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU || m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU2)
		{
			UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "x", true);
		}
		else
		{
			// With no mic connected, the "x" element is left as set and MakeEchoID is not called,
			// so m_EchoID keeps its earlier value.
			if (SoundManager.IsConnectedMic())
			{
				UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "x", false);

				MakeEchoID();
			}
		}
	}

	/// <summary>
	/// Returns true only when the NP23_STAR draw gives an ID different from before_echo_id. It
	/// returns false for an empty pool, a repeat draw, any other creature, or an m_SelectGalviroId
	/// of Max.
	/// </summary>
	private bool MakeEchoID(int before_echo_id = -1, int reject_echo_id = -1)
	{
		if (m_SelectGalviroId != CharacterManager.eCharaID.Max)
		{
			if (m_PlayGalviroId == CharacterManager.eCharaID.NP23_STAR)
			{
				// The pool scans info entries 0 to 29 and stores the indices that qualify.
				int[] enable_id = new int[30];
				int enable_num = 0;
				for (int i = 0; i < 30; ++i)
				{
					// Entries whose m_Galviro_ID - 1 is 22, 3, 30 or reject_echo_id are excluded.
					// So are entries with no book number and creatures the player has not
					// obtained.
					if (m_GalviroInfo[i].m_Galviro_ID - 1 == 22 || m_GalviroInfo[i].m_Galviro_ID - 1 == 3 || m_GalviroInfo[i].m_Galviro_ID - 1 == 30 || m_GalviroInfo[i].m_Galviro_ID - 1 == reject_echo_id)
					{
						continue;
					}

					if (m_GalviroInfo[i].m_BookNumber == 0)
					{
						continue;
					}

					if (m_SaveData.get_galviro_num[i] == 0)
					{
						continue;
					}

					enable_id[enable_num++] = i;
				}

				if (enable_num == 0)
				{
					// With nothing to draw, m_EchoID falls back to 0 and the call returns false.
					m_EchoID = 0;
				}
				else
				{
					// Picks one stored index from the pool at random.
					m_EchoID = enable_id[MathManager.Rand(enable_num)];
					// 同じコダマが抽選されたらもう一度ランダムに抽選をし直すだよ。
					if (m_EchoID != before_echo_id)
					{
						// For example, with before_echo_id 5 a draw of 5 returns false, so the
						// caller has to call again to redraw.
						return true;
					}
				}
			}
			else
			{
				// Other creatures echo with their own ID, and the call still returns false.
				m_EchoID = (int)m_PlayGalviroId;
			}
		}
		return false;
	}

	private void MakeEchoRoom()
	{
		int time_zone = m_SaveData.time_zone;
		if (IsTutorial())
		{
			// The tutorial always uses time zone 0, whatever the saved value is.
			time_zone = 0;
		}

		if (m_SelectGalviroId != CharacterManager.eCharaID.Max)
		{
			// The room uses the played creature's level only when a creature is selected.
			// Otherwise it uses level 0.
			MakeRoom(time_zone, GetGalviroLevel((int)m_PlayGalviroId));
		}
		else
		{
			MakeRoom(time_zone, 0);
		}

		// 部屋ライト作成
		LightManager.MakeLight(LightManager.eLightID.ROOM, 0);
		// The room light is created and enabled after the room is built.
		LightManager.SetEnable(LightManager.eLightID.ROOM, 0, true);
	}
}
