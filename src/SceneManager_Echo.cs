// =====================================================================
// File : SceneManager.cs

using UnityEngine;

// =====================================================================
// 	SceneEcho
// =====================================================================

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{

	/// <summary>
	/// Runs one frame of the Echo scene, branching on m_StateManager's sub-state. Sub-state 0
	/// counts an interstitial. Sub-state 1 builds the scene. Sub-state 2 runs the interactive
	/// record-and-playback loop. Sub-states 1000 and 1100 swap creatures behind an escape
	/// animation, and 2000 shows the first creature picked when none was selected. Sub-state 3000
	/// runs tutorial steps 8 to 12, and 9999 and 10000 tear everything down before switching the
	/// main state to m_NextScene.
	/// </summary>
	private void Echo()
	{
		// mes only carries text for the GALVIRO_VOICE_INFO marquee and stays empty unless the
		// no-microphone message is shown.
		string mes = string.Empty;

		// BACKキー
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape is tested before the sub-state switch, so it leaves through
			// NextSceneCultivate from any sub-state, even mid-recording or during the tutorial;
			// the return skips all other work this frame.
			NextSceneCultivate();
			return;
		}

		// Sub-states not listed below fall to default, which reports the main and sub-state pair
		// through StateError.
		switch (m_StateManager.GetSubState())
		{
		case 0:
			// Runs once per entry to the scene, because sub-state 0 advances to 1 in the same
			// frame.
			InterstitialCnt(); // Admob コンティニュー・テスト用(Viewerシーンに入るたびに呼ぶ)
			m_StateManager.NextSubState();
			break;

		case 1:
			// 初期化
			m_ListGalviroPositionX = 0.0f;
			// eCharaID.Max is this method's marker for nothing selected. On entry with no
			// selection, the saved play_galviro_id is restored only if get_galviro_num for it is
			// above zero. Otherwise the selection stays Max and the scene opens with no creature
			// or book info.
			if (m_SelectGalviroId == CharacterManager.eCharaID.Max)
			{
				if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.play_galviro_id] > 0)
				{
					// Both ids are set together here. Elsewhere m_SelectGalviroId can run ahead of
					// m_PlayGalviroId until sub-state 1100 or 2000 adopts it.
					m_SelectGalviroId = (CharacterManager.eCharaID)SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.play_galviro_id;
					m_PlayGalviroId = m_SelectGalviroId;
				}
			}
			m_IsOpenEchoBook = false;

			// メッセージ
			MarqueeManager.MakeMarquee("GALVIRO_VOICE_INFO", string.Empty);
			// The marquee is created with an empty message; text is written into it only when no
			// microphone is connected.
			MarqueeManager.SetPosition("GALVIRO_VOICE_INFO", 0.0f, -19.5f, -100.0f);

			// フッター
			UIManager.MakeUI(UIManager.eUIID.UI04LY0001_FOOTER, 0, true);
			UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1.0f, -0.5f, 0.0f, 0);
			UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, 0.0f, 0.25f, 0.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non, 0);
			// The footer is built as two instances. Instance 0 is flattened with a y scale of
			// -0.5, and instance 1 is raised and stretched to a y scale of 1.4 when IsDownBanner
			// reports a bottom banner.
			UIManager.MakeUI(UIManager.eUIID.UI04LY0001_FOOTER, 1, true);
			if (SceneManager.IsDownBanner())
			{
				UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, 0.0f, 0.1f, 0.0f, 1);
				UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1.0f, 1.4f, 0.0f, 1);
			}
			else
			{
				UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, 0.0f, 0.0f, 0.0f, 1);
				UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1.0f, 1.0f, 0.0f, 1);
			}
			UIManager.SetPositionZ(UIManager.eUIID.UI04LY0001_FOOTER, -5.0f, 1);
			UIManager.SetProcessState(UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non, 1);

			// キャラ用横断幕
			UIManager.MakeUI(UIManager.eUIID.UI06LY0004_CHARABG, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI06LY0004_CHARABG, 0.0f, -0.245f, 0.0f, 0);
			UIManager.SetScale(UIManager.eUIID.UI06LY0004_CHARABG, 1.0f, 0.75f, 0.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI06LY0004_CHARABG, UIManager.eProcessState.Non, 0);
			UIManager.SetPositionZ(UIManager.eUIID.UI06LY0004_CHARABG, 1.0f, 0);

			// チュートリアルおわりのこだま図鑑解禁
			if (IsTutorial() && SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 8)
			{
				// At tutorial step 8 this opens slot 0 of galviro_book_state and clears entry 3 of
				// enable_item and item_state. These are save-data writes that reach storage only
				// when SaveSaveData runs later.
				SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[0] = 1;
				SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[3] = 0;
				SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[3] = 0;
			}

			// 図鑑
			if (m_SelectGalviroId != CharacterManager.eCharaID.Max)
			{
				// Book info is made only when a creature is already selected; the no-selection
				// path creates it in sub-state 2000 instead.
				UIManager.MakeUI(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, true);
				UIManager.SetPosition(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0.0f, 0.365f, 0.0f, 0);
				UIManager.SetProcessState(UIManager.eUIID.UI06LY0003_ZUKANINFO, UIManager.eProcessState.EchoBook, 0);
				UIManager.SetStretchTex(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, false);
				UIManager.SetStretchPos(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, false);
				SetZukanInfo((int)SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId);

				// The creature is shown at half its m_BookScale; for example, an m_BookScale of
				// 2.0 gives a uniform scale of 1.0. The showcased creature always uses index 1,
				// and sub-states 1100 and 2000 repeat this same setup block, so a change here
				// needs matching changes there.
				float galviro_scl = m_GalviroInfo[(int)m_PlayGalviroId].m_BookScale * 0.5f;
				CharacterManager.MakeCharacter(m_PlayGalviroId, 1, true);
				CharacterManager.SetVolume(m_PlayGalviroId, 1, 0);		// 会話SEなしで。
				CharacterManager.SetPosition(m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
				CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop(), true);
				CharacterManager.SetScale(m_PlayGalviroId, 1, galviro_scl, galviro_scl, galviro_scl, true);
				CharacterManager.SetBillBoard(m_PlayGalviroId, 1, true);
			}

			// UI
			SoundManager.SetEnableBGMLine(SoundManager.eBGMLine.Max);
			// Builds the creature list whose horizontal offset is driven each frame in sub-state 2
			// by m_NowA through MoveEchoGalviroList.
			MakeEchoGalviroList();

			// PER
			UIManager.MakeUI(UIManager.eUIID.UI06LY0001_PER, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI06LY0001_PER, -0.04f, -0.335f, 0.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI06LY0001_PER, UIManager.eProcessState.Per, 0);

			// カメラ
			CharacterManager.SetViewerMode(true);
			// Viewer mode stays on for the whole scene and is switched back off only in sub-state
			// 10000.
			SetCameraParameter(SceneManager.eCameraState.Echo);

			m_GetGalviroPoint = 0;
			// m_RecState drives the record-and-playback loop in sub-state 2, and 0 makes that loop
			// start from its first step.
			m_RecState = 0;
			SoundManager.EnableExecute();
			MakeEchoMic();
			MakeEchoRoom();
			MakeUIButton(SceneManager.eSceneState.Echo);
			MakeNewIcon(SceneManager.eSceneState.Echo);

			// The A values drive the list scroll: m_NowA is passed with m_TargetA and m_ChangeA to
			// ConvergenceValue every frame in sub-state 2.
			m_NowA = 0.0f; m_TargetA = 0.0f; m_ChangeA = 0.0f;
			m_NowB = 0.0f; m_TargetB = 0.0f; m_ChangeB = 0.0f;
			// m_EchoSearchMode 0 means a release selects or flicks, and 1 means a drag is
			// scrolling the list.
			m_EchoSearchMode = 0;

			// ことだまライブラリーBGM鳴らす
			PlayLoadFromBin();

			// Moves on to sub-state 2. In the tutorial, SetSubState(3000) below overrides this in
			// the same frame.
			m_StateManager.NextSubState();


			if (IsTutorial())
			{
				// In the tutorial, all four header buttons get process state Non and are tinted
				// half-transparent dark grey (0.25, alpha 0.5).
				UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
				UIManager.SetColor(UIManager.eUIID.UI01LY0000_BTNSHOP, 0, new Color(0.25f, 0.25f, 0.25f, 0.50f));
				UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
				UIManager.SetColor(UIManager.eUIID.UI01LY0001_BTNFARM, 0, new Color(0.25f, 0.25f, 0.25f, 0.50f));
				UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
				UIManager.SetColor(UIManager.eUIID.UI01LY0002_BTNBOOK, 0, new Color(0.25f, 0.25f, 0.25f, 0.50f));
				UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);
				UIManager.SetColor(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0, new Color(0.25f, 0.25f, 0.25f, 0.50f));

				// Uses the same M009_01 no-microphone marquee setup as sub-state 2. It is applied
				// here once at build time because the tutorial path skips sub-state 2 until the
				// tutorial ends.
				if (SoundManager.IsConnectedMic() == false)
				{
					mes = GetMessage(StringManager.eMesID.M009_01);
					MarqueeManager.SetInfoState("GALVIRO_VOICE_INFO", 1);
					MarqueeManager.SetMessage("GALVIRO_VOICE_INFO", mes);
					// 色
					MarqueeManager.SetTextColor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_ColR, GetMessageItem(StringManager.eMesID.M009_01).m_ColG, GetMessageItem(StringManager.eMesID.M009_01).m_ColB, GetMessageItem(StringManager.eMesID.M009_01).m_ColA);
					MarqueeManager.SetBoardColor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_BColR, GetMessageItem(StringManager.eMesID.M009_01).m_BColG, GetMessageItem(StringManager.eMesID.M009_01).m_BColB, GetMessageItem(StringManager.eMesID.M009_01).m_BColA);
					// 速度
					MarqueeManager.SetScrollSpeed("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_Scroll);
					// アンカー
					MarqueeManager.SetTextAnchor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_Anchor);
					// スケール
					MarqueeManager.SetScale("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_SclX, GetMessageItem(StringManager.eMesID.M009_01).m_SclY, 1.0f);
					// テキスト
					float fText = 2.0f;
					// TextManager is addressed with the marquee's key and set to double scale and
					// opaque yellow (R 1, G 1, B 0).
					TextManager.SetScale("GALVIRO_VOICE_INFO", fText, fText, 0.0f);
					TextManager.SetColor("GALVIRO_VOICE_INFO", 1.0f, 1.0f, 0.0f, 1.0f);
				}

				// The tutorial goes straight to sub-state 3000 and bypasses the interactive loop
				// in sub-state 2.
				m_StateManager.SetSubState(3000);
			}

			// チュートリアル管理
			m_TutorialSubStep = 0;
			m_NextTutorialSubStep = 0;
			m_TutorialWaitTime = 0.0f;

			m_EchoTalkAnimationIndex = 0;

			break;

		case 2:

			TapManager.TOUCH touch;
			// The touch is read once per frame and shared by the recording loop, the scroll and
			// flick handling, and the raycast selection below.
			touch = TapManager.GetTouch(false);

			// ボイスをこだまに吐かせる
			if (m_SelectGalviroId != CharacterManager.eCharaID.Max)
			{
				// The two NP04 ids never enter the recording loop; sub-states 1100 and 2000 mark
				// them as played as soon as they appear.
				if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU)
				{
					// 無効
				}
				else if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU2)
				{
					// 無効
				}
				else if (SoundManager.IsConnectedMic() == false)
				{
					// With no microphone, the message and its styling are applied again every
					// frame, and the creature is held in TAIKI while it is Live.
					mes = GetMessage(StringManager.eMesID.M009_01);
					MarqueeManager.SetInfoState("GALVIRO_VOICE_INFO", 1);
					MarqueeManager.SetMessage("GALVIRO_VOICE_INFO", mes);
					// Checking the current animation keeps TAIKI from restarting every frame.
					if (CharacterManager.GetState(m_PlayGalviroId, 1) == CharacterManager.eState.Live && CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.TAIKI)
					{
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
					}

					// 色
					MarqueeManager.SetTextColor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_ColR, GetMessageItem(StringManager.eMesID.M009_01).m_ColG, GetMessageItem(StringManager.eMesID.M009_01).m_ColB, GetMessageItem(StringManager.eMesID.M009_01).m_ColA);
					MarqueeManager.SetBoardColor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_BColR, GetMessageItem(StringManager.eMesID.M009_01).m_BColG, GetMessageItem(StringManager.eMesID.M009_01).m_BColB, GetMessageItem(StringManager.eMesID.M009_01).m_BColA);
					// 速度
					MarqueeManager.SetScrollSpeed("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_Scroll);
					// アンカー
					MarqueeManager.SetTextAnchor("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_Anchor);
					// スケール
					MarqueeManager.SetScale("GALVIRO_VOICE_INFO", GetMessageItem(StringManager.eMesID.M009_01).m_SclX, GetMessageItem(StringManager.eMesID.M009_01).m_SclY, 1.0f);
					// テキスト
					float fText = 2.0f;
					TextManager.SetScale("GALVIRO_VOICE_INFO", fText, fText, 0.0f);
					TextManager.SetColor("GALVIRO_VOICE_INFO", 1.0f, 1.0f, 0.0f, 1.0f);
				}
				else
				{
					// m_RecState advances 0, 1000, 2000, 3000, 4000, 5000, 6000 and then returns
					// to 1000, moving one step each time its condition is met. 9000 is the end
					// state after the review prompt, and touch handling below runs only while
					// m_RecState is under 9000.
					switch (m_RecState)
					{
					case 0:
						// こだま演技
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
						// スクリプト演技
						SoundManager.EnablePlayScript(m_EchoID);
						// EnablePlayScript with m_EchoID, followed by PlayWaveControl(0), starts
						// the scripted performance for the current echo id before listening
						// begins.
						SoundManager.PlayWaveControl(0);

						// State 0 runs once per creature; later loops re-enter at 1000.
						m_RecState = 1000;
						break;

					case 1000:
						// こだま演技
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
						// マイクUI
						UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "stay", true);
						// m_RegFloat[1] is cleared each time the waiting mic icon is shown; state
						// 2000 also clears it while the list is being dragged.
						m_RegFloat[1] = 0.0f;

						m_RecState = 2000;
						break;

					case 2000:
						// Waits for automatic recording to trigger. Until then, the stay icon is
						// hidden while the list is in search mode and shown otherwise.
						if (SoundManager.IsAutoRecWaveControl())
						{
							// こだまが驚くモーション
							if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.LISTEN)
							{
								CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.LISTEN, GetUVAnimScriptDataTop());
							}
							// 耳のエクス
							ItemManager.MakeItem(ItemManager.eItemID.EF04_EXICON, 1, true);
							ItemManager.SetPosition(ItemManager.eItemID.EF04_EXICON, 1, 5.0f, 20.0f, 0.0f);
							ItemManager.SetScale(ItemManager.eItemID.EF04_EXICON, 1, 0.25f, 0.25f, 1.0f);
							ItemManager.SetBillBoard(ItemManager.eItemID.EF04_EXICON, 1, true);
							// マイクUI
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "stay", false);
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);

							// The EF04 icon made here is deleted in state 3000 once recording
							// ends.
							m_RecState = 3000;
						}
						else
						{
							if (IsEchoSearchMode() == true)
							{
								UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "stay", false);
								m_RegFloat[1] = 0.0f;
							}
							else
							{
								UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "stay", true);
							}
						}
						break;

					case 3000:
						// Keeps the eye icon on until IsEndRecording reports true. The play icon
						// then appears at 0.2 alpha and becomes fully opaque in state 4000 once
						// playback is reported.
						if (SoundManager.IsEndRecording() == true)
						{
							// こだま演技
							CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
							// 耳のエクス
							ItemManager.DeleteItemObj(ItemManager.eItemID.EF04_EXICON, 1);
							// マイクUI
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", false);
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "play", true);
							UIManager.SetAlpha(UIManager.eUIID.UI06LY0006_MIC, 0, "play", 0.2f);

							m_RecState = 4000;
						}
						else
						{
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", true);
						}
						break;

					case 4000:
						// プレイ表示中にループしてるという通知
						if (SoundManager.IsPlayWaveControl() == true)
						{
							UIManager.SetAlpha(UIManager.eUIID.UI06LY0006_MIC, 0, "play", 1.0f);

							// Aモーション
							if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.TALK_A)
							{
								CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TALK_A, GetUVAnimScriptDataTop());
							}

							// m_EchoTalkAnimationIndex counts completed TALK_A, TALK_B, TALK_C
							// cycles for NP07 in state 5000, so it starts each playback at zero.
							m_EchoTalkAnimationIndex = 0;

							m_RecState = 5000;
						}
						break;

					case 5000:
						// When playback stops, the play icon is hidden and the creature plays its
						// reaction (SPECIAL_C for NP20, PANIC for all others). Points are then
						// awarded once per level, the new mark is cleared, and the play count goes
						// up.
						if (SoundManager.IsPlayWaveControl() == false)
						{
							// マイクui
							UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "play", false);
							m_EchoTalkAnimationIndex = 0;
							// 演技＆こだまーす追加
							if (m_PlayGalviroId == CharacterManager.eCharaID.NP20_MATORYOSIKA)
							{
								if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.SPECIAL_C)
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.SPECIAL_C, GetUVAnimScriptDataTop());
								}
							}
							else
							{
								if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) != CharacterManager.eAnimID.PANIC)
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.PANIC, GetUVAnimScriptDataTop());
								}
							}
							// get_galviro_point totals the points passed to GetOnpuUIMake. It
							// stays 0 when this level's bit is already set or when the table value
							// for the level is not positive.
							int get_galviro_point = 0;
							// Points are paid once per creature per level.
							// add_galviro_point_play_num holds one bit per level. For example, at
							// level 2 the mask is 1 << 2 = 4, and the award runs only while that
							// bit is clear.
							if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.add_galviro_point_play_num[(int)m_PlayGalviroId] & (1 << GetGalviroLevel((int)m_PlayGalviroId))) == 0)
							{
								// Levels outside 0 to 3 leave galviro_add_point at 0. Because the
								// bit is set below regardless of the amount, a level that pays
								// nothing is still marked as paid.
								int galviro_add_point = 0;
								switch (GetGalviroLevel((int)m_PlayGalviroId))
								{
								case 0:	galviro_add_point = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum0; break;
								case 1:	galviro_add_point = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum1; break;
								case 2:	galviro_add_point = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum2; break;
								case 3:	galviro_add_point = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int)m_PlayGalviroId].m_GalviroPointAddNum3; break;
								}
								if (galviro_add_point > 0)
								{
									AddGalviroPoint(galviro_add_point, false);
									get_galviro_point += galviro_add_point;
								}
								SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.add_galviro_point_play_num[(int)m_PlayGalviroId] |= (byte)(1 << GetGalviroLevel((int)m_PlayGalviroId));
							}
							else
							{
							}
							if (get_galviro_point > 0)
							{
								GetOnpuUIMake(get_galviro_point);
							}
							 
							// GalviroPlayNew, together with deleting EF02_NEW at the collider id
							// of the creature's index-0 instance, clears this creature's new mark
							// after each full playback.
							GalviroPlayNew((int)m_PlayGalviroId);
							ItemManager.DeleteItemObj(ItemManager.eItemID.EF02_NEW, CharacterManager.GetColID(m_PlayGalviroId, 0));
							// galviro_play_num is capped at 999: a count of 998 becomes 999, and a
							// count of 999 stays there.
							if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num[(int)m_PlayGalviroId] < (int)999)
							{
								SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num[(int)m_PlayGalviroId]++;
							}

							// m_RegFloat[0] restarts here as the one-second timer for state 6000.
							m_RegFloat[0] = 0.0f;

							m_RecState = 6000;
						}
						else
						{
							// While playback runs, NP07 cycles TALK_A, TALK_B, TALK_C on a 0.3 s
							// beat. With cycle index n, A switches to B at 0.9n+0.3 s, B to C at
							// 0.9n+0.6 s, and C back to A at 0.9n+0.9 s, after which n goes up.
							// For example, at n=1 the switches happen at 1.2 s, 1.5 s and 1.8 s.
							if (m_PlayGalviroId == CharacterManager.eCharaID.NP07_KODAMARENJAR)
							{
								float bend = 0.3f;
								if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) == CharacterManager.eAnimID.TALK_A && SoundManager.GetPlayWaveControlTime() >= (bend * 3.0f) * (float)(m_EchoTalkAnimationIndex) + (bend * 1.0f))
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TALK_B, GetUVAnimScriptDataTop());
								}
								else if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) == CharacterManager.eAnimID.TALK_B && SoundManager.GetPlayWaveControlTime() >= (bend * 3.0f) * (float)(m_EchoTalkAnimationIndex) + (bend * 2.0f))
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TALK_C, GetUVAnimScriptDataTop());
								}
								else if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) == CharacterManager.eAnimID.TALK_C && SoundManager.GetPlayWaveControlTime() >= (bend * 3.0f) * (float)(m_EchoTalkAnimationIndex) + (bend * 3.0f))
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TALK_A, GetUVAnimScriptDataTop());

									m_EchoTalkAnimationIndex++;
								}
							}
							else if (m_PlayGalviroId == CharacterManager.eCharaID.NP20_MATORYOSIKA)
							{
								// NP20 switches TALK_A to SPECIAL_A once playback time reaches 0.7
								// times GetTrollWaveControlStartTime, and TALK_B to SPECIAL_B at
								// 1.7 times; a start time of 2.0 s gives 1.4 s and 3.4 s. All
								// other creatures keep TALK_A for the whole playback.
								if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) == CharacterManager.eAnimID.TALK_A && SoundManager.GetPlayWaveControlTime() >= (SoundManager.GetTrollWaveControlStartTime() * 0.7f))
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.SPECIAL_A, GetUVAnimScriptDataTop());
								}
								else if (CharacterManager.GetAnimId(m_PlayGalviroId, 1) == CharacterManager.eAnimID.TALK_B && SoundManager.GetPlayWaveControlTime() >= (SoundManager.GetTrollWaveControlStartTime() * 1.7f))
								{
									CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.SPECIAL_B, GetUVAnimScriptDataTop());
								}
							}
						}
						break;

					case 6000:
						// 演技終了してから1秒後にループ再開
						m_RegFloat[0] += Time.deltaTime;
						// After one second the loop returns to state 1000. If IsReviewCheck is
						// true, the header is disabled, the scene objects are removed, DispReview
						// runs and m_RecState becomes 9000, so the check that follows skips the
						// restart.
						if (m_RegFloat[0] >= 1.0f)
						{
							m_RecState = 1000;
							if(IsReviewCheck((int)m_PlayGalviroId) == true)
							{
								UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
								UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
								UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
								UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);
								SoundManager.StopWaveControl();
								MarqueeManager.DeleteMarqueeObj("GALVIRO_VOICE_INFO");
								ItemManager.DeleteItemObjAll();
								CharacterManager.DeleteCharaObjAll(false);
								TextManager.DeleteTextObj("GALVIRO_INFO_A");
								TextManager.DeleteTextObj("GALVIRO_INFO_B");
								
								DispReview();
								m_RecState = 9000;
							}
							if (m_RecState == 1000)
							{
								// When MakeEchoID returns true, the current wave is stopped before
								// the script is enabled again and played from position 0.
								if (MakeEchoID(m_EchoID, m_EchoID) == true)
								{
									SoundManager.StopWaveControl();
									// スクリプト演技
									SoundManager.EnablePlayScript(m_EchoID);
									SoundManager.PlayWaveControl(0);
								}
							}
						}
						break;
					// Nothing in this switch moves on from 9000, and the touch block below
					// requires m_RecState under 9000, so selection and scrolling stay off.
					case 9000:
						// レビュー有効？呼ばれっぱなし
						break;
					}
				}
			}


			// タッチで操作(ドラッグ後静かに左右に移動)
			if (m_RecState < 9000)
			{
				// 強制解像度による画面歪み取得
				// キャンバー幅に合わせて横幅が1024で縮小したと仮定して、比率を取る
				float conv_width = ((float)m_FixHeight * (float)Screen.height) / (float)m_FixWidth;
				// This works out to wh_ratio = m_FixWidth / Screen.height, and wideratio below
				// comes to the same value. For example, m_FixWidth 1000 on a 2000-pixel-high
				// screen gives 0.5 for both before CalcScreenRate adjusts them by ref. The ratios
				// scale raw pixel deltas so the 1, 10 and 20 thresholds below compare on a common
				// scale.
				float wh_ratio = 1.0F / (conv_width / (float)m_FixHeight);

				// 1ドット当たりへの移動量を画像の大きさに合わせる
				float wideratio = 1.0f / ((float)Screen.height / (float)m_FixWidth);
				CalcScreenRate(ref wh_ratio, ref wideratio);


				// タッチで検索
				if (m_EchoSearchMode == 0)
				{
					// sw becomes true only when the first touch lies inside the allowed vertical
					// band.
					bool sw = false;

					// ライセンス対応でタップが有効な範囲は下から35%まで。ただしifdefの時は外す
					if (SceneManager.IsDownBanner())
					{
						// ロゴマークを戻るボタンを含めたバナー分を開けます。
						float fMinArea = 0.0f;
						float fMaxArea = 0.0f;
						// With a bottom banner, the band runs from Screen.height times
						// 300/m_FixWidth up to times 430/m_FixWidth; m_FixWidth 1000 on a
						// 2000-pixel screen gives y from 600 to 860. fMinArea holds the upper edge
						// and fMaxArea the lower. Without a banner the band is the bottom 35%,
						// which is y under 700 on the same screen.
						fMinArea = 430.0f / (float)(m_FixWidth);
						fMaxArea = 300.0f / (float)(m_FixWidth);
						if (touch.info[0].position.y <= ((float)Screen.height * fMinArea) &&
							touch.info[0].position.y >= ((float)Screen.height * fMaxArea))
						{
							sw = true;
						}
					}
					else
					{
						float fValue = 0.0f;
						fValue = 0.35f;
						if (touch.info[0].position.y < ((float)Screen.height * fValue))
						{
							sw = true;
						}
					}

					if (sw == true && touch.num == 1)
					{
						// A single touch in the band enters scroll mode either by being held 0.5 s
						// or by moving at least 10 scaled units in one frame. With both ratios at
						// 0.5, a raw delta of (16, 12) scales to (8, 6), whose magnitude of 10
						// qualifies.
						if (touch.info[0].touch_time >= 0.5f)
						{
							m_EchoSearchMode = 1;
						}
						Vector2 dist = new Vector2((float)touch.info[0].deltaPosition.x, (float)touch.info[0].deltaPosition.y);
						dist.x *= wh_ratio;
						dist.y *= wideratio;
						if (dist.magnitude >= 10.0f)	// PCやタブレットの場合
						{
							m_EchoSearchMode = 1;
						}
					}
				}

				// タッチで左右に移動
				if (m_EchoSearchMode > 0)
				{
					if (m_EchoSearchMode == 1)
					{
						// In scroll mode, each frame whose horizontal delta exceeds wh_ratio sets
						// m_NowA to 0.4 times the delta times wh_ratio. m_ChangeA becomes a
						// sixteenth of the gap to m_TargetA 0, and that is the step given to
						// ConvergenceValue; a delta of 50 with a ratio of 0.5 gives m_NowA 10 and
						// m_ChangeA 0.625.
						if (Mathf.Abs(touch.info[0].deltaPosition.x) > (1.0f * wh_ratio))
						{
							m_NowA = ((float)touch.info[0].deltaPosition.x * 0.4f) * wh_ratio;
							m_TargetA = 0.0f;
							m_ChangeA = ((m_NowA - m_TargetA) / 16.0f);
						}
					}
				}
				// タッチして画面から離した瞬間に
				else if (touch.num >= 1)
				{
					// Release handling runs only when not in scroll mode, so ending a drag does
					// not also flick or select.
					if (touch.info[0].phase == TouchPhase.Ended)
					{
						// フリックして図鑑を拡大縮小する
						float elm_y = (float)touch.info[0].position.y - (float)touch.info[0].position_1st.y;
						if (Mathf.Abs(elm_y) > (20.0f * wideratio))
						{
							if (elm_y > 0.0f)
							{
								UIManager.FlickCloseZukanInfo(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0);
								TapManager.ClearTouch();	// タップ状態が残らないように
							}
							else if (elm_y < 0.0f)
							{
								UIManager.FlickOpenZukanInfo(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0);
								TapManager.ClearTouch();	// タップ状態が残らないように
							}
						}

						// 2D座標を3D座標に変換
						// タッチした座標から3D空間にレイを伸ばして、そのレイと物体が当たったら、そのオブジェクトのスクリプトを参照したりなんだり
						Ray ray = TextCameraManager.CalcRay(touch.info[0].position.x, touch.info[0].position.y, 0.0f);
						RaycastHit rayHit = new RaycastHit();
						if (Physics.Raycast(ray.origin, ray.direction, out rayHit))
						{
							int hit_chara_id = -1;
							int hit_chara_scr_id = -1;
							// Both ids start at -1 and are filled by FoundCharactor from the hit
							// collider's instance id.
							bool is_hit = CharacterManager.FoundCharactor(rayHit.collider.GetInstanceID(), ref hit_chara_id, ref hit_chara_scr_id);
							// こだま
							if (GetGalviroBookState(hit_chara_id) > 0)
							{
								// Only hits reported with scr id 0 are handled; other ids do
								// nothing.
								if (hit_chara_scr_id == 0)
								{
									// A selection is accepted when nothing is selected yet or when
									// the hit creature differs from the one playing; tapping the
									// current creature plays NG instead.
									if (m_SelectGalviroId == CharacterManager.eCharaID.Max || (m_SelectGalviroId != CharacterManager.eCharaID.Max && (int)m_PlayGalviroId != hit_chara_id))
									{
										UIManager.SetDisp(UIManager.eUIID.UI06LY0006_MIC, 0, "eye", false);
										SoundManager.StopWaveControl();
										SoundManager.PlaySE(SoundManager.eSE.KO_GALVIRO_SELECT, 0, 1.0f, 0.0f, true);
										if (m_SelectGalviroId == CharacterManager.eCharaID.Max)
										{
											// A first selection goes to 2000, which shows the
											// creature at once, while a change goes to 1000, which
											// plays ESCAPE on the old creature first. Either way
											// the choice is written to play_galviro_id, which
											// sub-state 1 restores on the next entry.
											m_SelectGalviroId = (CharacterManager.eCharaID)hit_chara_id;
											m_StateManager.SetSubState(2000);
										}
										else
										{
											m_SelectGalviroId = (CharacterManager.eCharaID)hit_chara_id;
											m_StateManager.SetSubState(1000);
										}
										SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.play_galviro_id = (int)m_SelectGalviroId;
									}
									else
									{
										SoundManager.PlaySE(SoundManager.eSE.KO_SYSTEM_NG, 0, 1.0f, 0.0f, true);
									}
								}
								else
								{
									// 無効
								}
							}
							else
							{
								if (hit_chara_scr_id == 0)
								{
									SoundManager.PlaySE(SoundManager.eSE.KO_SYSTEM_NG, 0, 1.0f, 0.0f, true);
								}
							}
						}
					}
				}
			}

			// 移動させる
			MathManager.ConvergenceValue(ref m_NowA, m_TargetA, m_ChangeA);
			// Runs every frame in sub-state 2, including while m_RecState is 9000, so the list
			// keeps converging.
			MoveEchoGalviroList();

			// タッチを離せば検索モード終了
			if(touch.num >= 1){
				// Ending a touch in scroll mode returns to tap mode and clears both the touch and
				// its held time, so the 0.5 s hold test starts over on the next press.
				if(touch.info[0].phase == TouchPhase.Ended && m_EchoSearchMode > 0){
					m_EchoSearchMode = 0;
					TapManager.ClearTouch();
					TapManager.ClearTouchTime();
				}
			}

			// Called every frame here, in addition to the call made at build time.
			MakeNewIcon(SceneManager.eSceneState.Echo);
			break;

		case 1000:
			// Plays ESCAPE on the outgoing creature and arms the one-second countdown in
			// m_RegFloat[0] that sub-state 1100 runs down.
			CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.ESCAPE, GetUVAnimScriptDataTop());
			m_RegFloat[0] = 1.0f;
			m_StateManager.SetSubState(1100);
			break;

		case 1100:
			// The timer is clamped at 0, so the swap in the else branch happens on the frame after
			// it expires; at 60 fps that is about 61 frames after 1000.
			if (m_RegFloat[0] > 0.0f)
			{
				m_RegFloat[0] -= Time.deltaTime;
				if (m_RegFloat[0] <= 0.0f)
				{
					m_RegFloat[0] = 0.0f;
				}
			}
			else
			{
				// The old creature, done escaping, leaves slot 1; then the new id is adopted.
				CharacterManager.DeleteCharaObj(m_PlayGalviroId, 1);
				// The old creature is deleted from index 1 before its id is replaced. After this
				// both ids match again, and sub-state 2 restarts the loop from m_RecState 0.
				m_PlayGalviroId = m_SelectGalviroId;
				BackGroundManager.DeleteBgObjAll();
				LightManager.DeleteLightSettingAll();
				// 図鑑
				SetZukanInfo((int)SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId);

				float galviro_scl = m_GalviroInfo[(int)m_PlayGalviroId].m_BookScale * 0.5f;
				CharacterManager.MakeCharacter(m_PlayGalviroId, 1, true);
				CharacterManager.SetVolume(m_PlayGalviroId, 1, 0);		// 会話SEなしで。
				CharacterManager.SetPosition(m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
				CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop(), true);
				CharacterManager.SetScale(m_PlayGalviroId, 1, galviro_scl, galviro_scl, galviro_scl, true);
				CharacterManager.SetBillBoard(m_PlayGalviroId, 1, true);
				m_GetGalviroPoint = 0;
				m_RecState = 0;
				SoundManager.EnableExecute();
				// The mic UI is deleted before MakeEchoMic so it is created fresh for the new
				// creature.
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0006_MIC, 0);
				MakeEchoMic();
				MakeEchoRoom();

				// The NP04 ids never reach the reward path in state 5000, so their new mark is
				// cleared as soon as they appear.
				if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU)
				{
					GalviroPlayNew((int)m_PlayGalviroId);
					ItemManager.DeleteItemObj(ItemManager.eItemID.EF02_NEW, CharacterManager.GetColID(m_PlayGalviroId, 0));
				}
				else if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU2)
				{
					GalviroPlayNew((int)m_PlayGalviroId);
					ItemManager.DeleteItemObj(ItemManager.eItemID.EF02_NEW, CharacterManager.GetColID(m_PlayGalviroId, 0));
				}

				m_StateManager.SetSubState(2);
			}
			break;

		case 2000:
			// The first-selection path has no old creature to dismiss. It creates here the book
			// info UI that sub-state 1 skipped when nothing was selected.
			m_PlayGalviroId = m_SelectGalviroId;
			UIManager.MakeUI(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, true);
			UIManager.SetPosition(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0.0f, 0.365f, 0.0f, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI06LY0003_ZUKANINFO, UIManager.eProcessState.EchoBook, 0);
			UIManager.SetStretchTex(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, false);
			UIManager.SetStretchPos(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, false);
			SetZukanInfo((int)SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId);

			float open_galviro_scl = m_GalviroInfo[(int)m_PlayGalviroId].m_BookScale * 0.5f;
			CharacterManager.MakeCharacter(m_PlayGalviroId, 1, true);
			CharacterManager.SetVolume(m_PlayGalviroId, 1, 0);		// 会話SEなしで。
			CharacterManager.SetPosition(m_PlayGalviroId, 1, 0.0f, 11.0f, 0.0f);
			CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop(), true);
			CharacterManager.SetScale(m_PlayGalviroId, 1, open_galviro_scl, open_galviro_scl, open_galviro_scl, true);
			CharacterManager.SetBillBoard(m_PlayGalviroId, 1, true);
			m_GetGalviroPoint = 0;
			m_RecState = 0;
			SoundManager.EnableExecute();
			UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0006_MIC, 0);
			// 背景
			BackGroundManager.DeleteBgObjAll();
			LightManager.DeleteLightSettingAll();
			if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU)
			{
				GalviroPlayNew((int)m_PlayGalviroId);
				ItemManager.DeleteItemObj(ItemManager.eItemID.EF02_NEW, CharacterManager.GetColID(m_PlayGalviroId, 0));
			}
			else if (m_PlayGalviroId == CharacterManager.eCharaID.NP04_KODAMANJU2)
			{
				GalviroPlayNew((int)m_PlayGalviroId);
				ItemManager.DeleteItemObj(ItemManager.eItemID.EF02_NEW, CharacterManager.GetColID(m_PlayGalviroId, 0));
			}
			MakeEchoMic();
			MakeEchoRoom();

			m_StateManager.SetSubState(2);
			break;

		case 3000:
			// is_tutorial_talk records that the intro wait has run out or that a tap has ended
			// this frame.
			bool is_tutorial_talk = false;
			touch = TapManager.GetTouch(false);
			// Steps 8, 11 and 12 do nothing here. Steps 9 and 10 step through m_TutorialSubStep: 0
			// waits for the creature to be Live, and 1000 waits 1 s in step 9 or 0.5 s in step 10,
			// or for a tap. It then opens a window chosen by whether a microphone is connected and
			// parks at 9000.
			switch (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step)
			{
			case 8:
				break;
			case 9:
				if (m_TutorialSubStep == 0)
				{
					if (CharacterManager.GetState(m_PlayGalviroId, 1) == CharacterManager.eState.Live)
					{
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
						m_TutorialSubStep = 1000;
						m_NextTutorialSubStep = 0;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if (m_TutorialSubStep == 1000)
				{
					is_tutorial_talk = false;
					m_TutorialWaitTime += Time.deltaTime;
					if (m_TutorialWaitTime > 1.0f)
					{
						is_tutorial_talk = true;
					}
					if (touch.num == 1)
					{
						if (touch.info[0].phase == TouchPhase.Ended)
						{
							is_tutorial_talk = true;
						}
					}
					if (is_tutorial_talk == true)
					{
						TextManager.DeleteTextObj("GALVIRO_INFO_A");
						TextManager.DeleteTextObj("GALVIRO_INFO_B");

						if (SoundManager.IsConnectedMic() == true)
						{
							MakeTutorialWindow(StringManager.eMesID.M021_06);
						}
						else
						{
							MakeTutorialWindow(StringManager.eMesID.M021_07);
						}
						// Sub-step 9000 does nothing in this method; m_NextTutorialSubStep records
						// 2000 as the step to continue from.
						m_TutorialSubStep = 9000;
						m_NextTutorialSubStep = 2000;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if (m_TutorialSubStep == 2000)
				{
					if (IsOpenEchoBook() == true)
					{
						DispGalviroDiscription();
					}
					// With a microphone, step 9 moves to 3000, which calls TutorialEcho(false)
					// every frame. Without one it moves to 9999, which finishes step 9.
					if (SoundManager.IsConnectedMic() == true)
					{
						m_TutorialSubStep = 3000;
						m_NextTutorialSubStep = 0;
						m_TutorialWaitTime = 0.0f;
					}
					else
					{
						m_TutorialSubStep = 9999;
						m_NextTutorialSubStep = 0;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if (m_TutorialSubStep == 3000)
				{
					TutorialEcho(false);
				}
				else if (m_TutorialSubStep == 9000)
				{
				}
				else if (m_TutorialSubStep == 9999)
				{
					// Step 9 finishes by writing tutorial_step 10 and saving. The sub-state stays
					// 3000, so step 10 starts on the next frame at sub-step 0.
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 10;
					m_TutorialSubStep = 0;
					m_NextTutorialSubStep = 0;
					m_TutorialWaitTime = 0.0f;
					m_RecState = 0;
					m_RegFloat[0] = 0.0f;
					SaveSaveData();
				}
				break;
			case 10:
				if (m_TutorialSubStep == 0)
				{
					if (CharacterManager.GetState(m_PlayGalviroId, 1) == CharacterManager.eState.Live)
					{
						CharacterManager.PlayAnimation(m_PlayGalviroId, 1, CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop());
						m_TutorialSubStep = 1000;
						m_NextTutorialSubStep = 0;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if (m_TutorialSubStep == 1000)
				{
					is_tutorial_talk = false;
					m_TutorialWaitTime += Time.deltaTime;
					if (m_TutorialWaitTime > 0.5f)
					{
						is_tutorial_talk = true;
					}
					if (touch.num == 1)
					{
						if (touch.info[0].phase == TouchPhase.Ended)
						{
							is_tutorial_talk = true;
						}
					}
					if (is_tutorial_talk == true)
					{
						TextManager.DeleteTextObj("GALVIRO_INFO_A");
						TextManager.DeleteTextObj("GALVIRO_INFO_B");

						if (SoundManager.IsConnectedMic() == true)
						{
							MakeTutorialWindow(StringManager.eMesID.M021_08);
						}
						else
						{
							MakeTutorialWindow(StringManager.eMesID.M021_09);
						}
						m_TutorialSubStep = 9000;
						// Unlike step 9, step 10 records 9999 rather than 2000 as its follow-up.
						m_NextTutorialSubStep = 9999;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if (m_TutorialSubStep == 2000)
				{
					if (IsOpenEchoBook() == true)
					{
						DispGalviroDiscription();
					}

					// ボタン誘導
					ItemManager.MakeItem(ItemManager.eItemID.EF09_ARROWB, 0, true);
					ItemManager.ChangeLayer(ItemManager.eItemID.EF09_ARROWB, 0, 0, 10);
					if (SceneManager.IsDownBanner())
					{
						ItemManager.SetPosition(ItemManager.eItemID.EF09_ARROWB, 0, 26.0f, -120.0f, 0.0f);
					}
					else
					{
						ItemManager.SetPosition(ItemManager.eItemID.EF09_ARROWB, 0, 26.0f, -130.0f, 0.0f);
					}
					ItemManager.SetScale(ItemManager.eItemID.EF09_ARROWB, 0, 1.5f, 1.5f, 1.0f);
					ItemManager.SetBillBoard(ItemManager.eItemID.EF09_ARROWB, 0, true);

					// ボタン非表示
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.ButtonShop, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0000_BTNSHOP, 0, new Color(0.5f, 0.5f, 0.5f, 0.50f));
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);

					// 次のステップ
					m_TutorialSubStep = 3000;
					m_NextTutorialSubStep = 0;
					m_TutorialWaitTime = 0.0f;
				}
				else if (m_TutorialSubStep == 3000)
				{
					if (SoundManager.IsConnectedMic() == true)
					{
						// TutorialEcho(true) runs only while a microphone is connected; otherwise
						// this sub-step waits.
						TutorialEcho(true);
					}
				}
				else if (m_TutorialSubStep == 9000)
				{
				}
				else if (m_TutorialSubStep == 9999)
				{
					// Ends the tutorial block. It writes tutorial_step, saves, and gives the shop,
					// farm and tutorial buttons their active states while book stays Non. It then
					// returns to sub-state 2 with the recording loop reset.
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = c_LayerMarquee;
					m_TutorialSubStep = 0;
					m_NextTutorialSubStep = 0;
					m_TutorialWaitTime = 0.0f;
					SaveSaveData();

					UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.ButtonShop, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0000_BTNSHOP, 0, new Color(0.5f, 0.5f, 0.5f, 0.50f));
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0001_BTNFARM, 0, new Color(0.5f, 0.5f, 0.5f, 0.50f));
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0002_BTNBOOK, 0, new Color(0.5f, 0.5f, 0.5f, 0.50f));
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.ButtonTutorial, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0, new Color(0.5f, 0.5f, 0.5f, 0.50f));

					m_StateManager.SetSubState(2);
					m_RecState = 0;
					m_RegFloat[0] = 0.0f;
				}
				break;
			case 11:
				break;
			case 12:
				break;
			}
			break;

// ---------------------------------
// 終了
// ---------------------------------
		case 9999:
			// Teardown first disables all four header buttons. Playback is stopped and search mode
			// reset only when a creature was selected.
			UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
			UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);
			if (m_SelectGalviroId != CharacterManager.eCharaID.Max)
			{
				SoundManager.StopWaveControl();
				m_EchoSearchMode = 0;
				m_RegFloat[0] = 0.0f;
			}
			else
			{
				// m_RegFloat[0] is zero on both paths, so the wait in sub-state 10000 is already
				// over when it is reached from here.
				m_RegFloat[0] = 0.0f;
			}

			m_StateManager.NextSubState();
			break;

		// Counts m_RegFloat[0] down to 0 and then releases everything the scene built, in one
		// frame.
		case 10000:
			// 消えるまち
			if (m_RegFloat[0] > 0)
			{
				m_RegFloat[0] -= Time.deltaTime;
				if (m_RegFloat[0] <= 0.0f)
				{
					m_RegFloat[0] = 0.0f;
				}
			}
			else
			{
				MarqueeManager.DeleteMarqueeObj("GALVIRO_VOICE_INFO");
				BackGroundManager.DeleteBgObjAll();
				LightManager.DeleteLightSettingAll();
				LightManager.DestroyLightComponent();
				// The header is rebuilt for m_NextScene before the main state changes.
				MakeUIButton(SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene);
				ItemManager.DeleteItemObjAll();
				CharacterManager.SetViewerMode(false);
				CharacterManager.DeleteCharaObjAll(false);
				UIManager.DeleteGUIObjAll();
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0004_CHARABG, 0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0001_FOOTER, 0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0001_FOOTER, 1);
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0001_PER, 0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0006_MIC, 0);
				TextManager.DeleteTextObj("GALVIRO_INFO_A");
				TextManager.DeleteTextObj("GALVIRO_INFO_B");
				m_IsOpenEchoBook = false;
				SoundManager.SetSEMute(false);
				SoundManager.SetBGMVolume(SoundManager.eBGMLine.LINE_0, 1.0f);
				// The main state is switched only after every Echo object has been deleted.
				m_StateManager.SetMainState((int)m_NextScene);
			}
			break;

		default:
			StateError(m_StateManager.GetMainState(), m_StateManager.GetSubState());
			break;
		}
	}
}
