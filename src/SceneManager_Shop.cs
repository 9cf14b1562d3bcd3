/*
 * Runs the shop scene one frame at a time, chosen by the sub-state in m_StateManager. Sub-state 0
 * builds the screen and lists, 1 handles drag scrolling of the bonsai and goods rows, 3 and 4 wait
 * on a store purchase and its result message, 100 to 102 play a galviro level-up display, 1000
 * handles the tutorial's closing step, and 9999 tears everything down and switches the main state
 * to m_NextScene. Scroll speed lives in the m_NowA/B, m_TargetA/B and m_ChangeA/B fields, and
 * m_ShopSearchMode records which row a drag belongs to.
 */
using UnityEngine;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	private void Shop()
	{
		// Touch state is read once per frame and shared by the scroll and tutorial branches.
		TapManager.TOUCH tp = TapManager.GetTouch();

		// Escape is Unity's Android back key. It is checked before the sub-state switch, so it
		// leaves for the cultivate scene from any sub-state, including a pending purchase.
		if (Input.GetKeyUp( KeyCode.Escape) == true)
		{
			NextSceneCultivate();
			return;
		}

		switch (m_StateManager.GetSubState())
		{
			// 初期化
		case 0:
			
			// ボタン配置
			MakeUIButton(eSceneState.Shop);
			MakeNewIcon(eSceneState.Shop);

			NativePlugin.setAudioPlay();
			// UI配置
			{
				// The background sits at Z -10; the bonsai row panel is at Y 0.2 and the goods
				// panel at Y -0.1.
				UIManager.MakeUI(UIManager.eUIID.UI04LY0002_SHOPBG, (int)0, true);
				UIManager.SetPosition(UIManager.eUIID.UI04LY0002_SHOPBG, (float)0, (float)(0), (float)0, (int)0);
				UIManager.SetPositionZ(UIManager.eUIID.UI04LY0002_SHOPBG, -10f, (int)0);
				UIManager.SetProcessState(UIManager.eUIID.UI04LY0002_SHOPBG, UIManager.eProcessState.Non, (int)0);

				UIManager.MakeUI(UIManager.eUIID.UI04LY0003_SHOPBONSAI, (int)0, true);
				UIManager.SetPosition(UIManager.eUIID.UI04LY0003_SHOPBONSAI, (float)0, (float)(0.2f), (float)0, (int)0);
				UIManager.SetProcessState(UIManager.eUIID.UI04LY0003_SHOPBONSAI, UIManager.eProcessState.Non, (int)0);
				UIManager.SetStretchTex(UIManager.eUIID.UI04LY0003_SHOPBONSAI, (int)0, (bool)false);
				
				UIManager.MakeUI(UIManager.eUIID.UI04LY0004_SHOPSHOMOHIN, (int)0, true);
				UIManager.SetPosition(UIManager.eUIID.UI04LY0004_SHOPSHOMOHIN, (float)0, (float)(-0.1f), (float)0, (int)0);
				UIManager.SetProcessState(UIManager.eUIID.UI04LY0004_SHOPSHOMOHIN, UIManager.eProcessState.Non, (int)0);
				UIManager.SetStretchTex(UIManager.eUIID.UI04LY0004_SHOPSHOMOHIN, (int)0, (bool)false);
				
				// Footer 0 is mirrored at half height at the top, as on the description screen.
				// Footer 1 is stretched to 1.45 and raised to 0.12 when the banner is at the
				// bottom; otherwise it keeps natural size at 0.
				UIManager.MakeUI(UIManager.eUIID.UI04LY0001_FOOTER, 0, true);
				UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1f, -0.5f, 0f, 0);
				UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, (float)0, 0.25f, (float)0, (int)0);
				UIManager.SetProcessState(UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non, (int)0);

				UIManager.MakeUI(UIManager.eUIID.UI04LY0001_FOOTER, 1, true);
				if (IsDownBanner() == true)
				{
					UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, (float)1,
					                   1.45f,
					                   (float)0,
					                   (int)1);
					UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, (float)0,
					                      0.12f,
					                      (float)0, (int)1);
				}
				else
				{
					UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, (float)1, (float)1f, (float)0, (int)1);
					UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, (float)0, (float)(0), (float)0, (int)1);
				}
				
				UIManager.SetPositionZ(UIManager.eUIID.UI04LY0001_FOOTER, -5.0f, (int)1);
				UIManager.SetProcessState(UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non, (int)1);
			}

			// Indices and goods arrays are cleared before MakeShopUI and the list builders fill
			// them. Sub-state 9999 relies on m_ShopBonsaiGoods and m_ShopConsumableGoods and their
			// IndexMax counts for teardown.
			m_ShopBonsaiIndex = 0;
			m_ShopBonsaiIndexMax = 0;
			m_ShopBonsaiGoods = null;
			m_ShopConsumableIndex = 0;
			m_ShopConsumableIndexMax = 0;
			m_ShopConsumableGoods = null;
			
			m_ListShopBonsaiPositionX = 0;
			m_ListShopGoodsPositionX = 0;
			
			// 商品リスト作成
			MakeShopUI(true);
			MakeShopBonsaiList();
			MakeShopGoodsList();

			// Both scroll speeds start at zero, so the first Move calls lay the rows out at rest.
			m_NowA = 0;
			m_TargetA = 0;
			m_ChangeA = 0;
			
			m_NowB = 0;
			m_TargetB = 0;
			m_ChangeB = 0;
			
			MoveShopBonsaiList(ref m_NowB);
			MoveShopGoodsList(m_NowA);

			SoundManager.PlayBGM
				(
					SoundManager.eBGMLine.LINE_2,
					SoundManager.eBGM.KO_BGM_SHOP,
					true, 1.0f, true
					);
			SoundManager.SetEnableBGMLine(SoundManager.eBGMLine.LINE_2);
			
			m_ShopSearchMode = 0;
			// Moves to sub-state 1, which the unlock check below may override with 2.
			m_StateManager.NextSubState();
			
			CheckItemUnlockCondition();
			// CheckDispItemUnlock returns a 1-based item number, with 0 meaning none, and
			// DispItemUnlock takes it 0-based. InterstitialCnt runs only when no unlock is shown.
			int itemNo = CheckDispItemUnlock();
			if (itemNo > 0)
			{
				DispItemUnlock(itemNo - 1, UIManager.eProcessState.UnlockShop, true);
				SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true, 1f);
				m_StateManager.SetSubState(2);
			}
			else
			{
				InterstitialCnt();
			}
			break;

			// 通常処理
		case 1:
			
			{
				// Unlocks are checked again every frame, and a hit pauses the shop in sub-state 2.
				CheckItemUnlockCondition();
				int unlockItemNo = CheckDispItemUnlock();
				if (unlockItemNo > 0)
				{
					DispItemUnlock(unlockItemNo - 1, UIManager.eProcessState.UnlockShop, true);
					SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true, 1f);
					m_StateManager.SetSubState(2);
				}
				else
				{
					
					// コイン効果切れチェック
					CheckItemEffectTicks();
					
					// x and y both reduce to m_FixWidth / Screen.height and turn screen pixels
					// into fixed layout units; for example, a screen twice as tall as m_FixWidth
					// gives 0.5.
					float ScreenHeight = ((float)m_FixHeight * (float)Screen.height / (float)m_FixWidth);
					float x = 1f / (ScreenHeight / (float)m_FixHeight);
					float y = 1f / ((float)Screen.height / (float)m_FixWidth);
					
					if (m_ShopSearchMode == 0)
					{
						bool isTouchBonsai = false;
						bool isTouchShohin = false;
						
						// Touch Y is measured from the bottom of the screen. With the bottom
						// banner, the bonsai row answers between Screen.height × 690/m_FixWidth
						// and × 960/m_FixWidth, and the goods row between × 380 and × 650, so the
						// gap between them starts nothing. Without the banner the screen splits at
						// 54 percent.
						if (IsDownBanner() == true)
						{
							float offset = 0;
							float size = 0;

							// 盆栽
							offset = 960f / m_FixWidth;
							size = 690f / m_FixWidth;
							if ((tp.info[0].position.y <= Screen.height * offset) &&
							    (tp.info[0].position.y >= Screen.height * size))
							{
								isTouchBonsai = true;
							}
							
							// 商品
							offset = 650f / m_FixWidth;
							size = 380f / m_FixWidth;
							if ((tp.info[0].position.y <= Screen.height * offset) &&
							    (tp.info[0].position.y >= Screen.height * size))
							{
								isTouchShohin = true;
							}
						}
						else
						{
							float offset = 0f;

							offset = 0.54f;
							if (tp.info[0].position.y >= Screen.height * offset)
							{
								isTouchBonsai = true;
							}
							else
							{
								isTouchShohin = true;
							}
						}
						
						// A single finger in a row starts a drag on it after a 0.5 s hold or a
						// scaled move of 10 or more. The mode then stays fixed until the finger
						// lifts, because this check runs only while the mode is 0.
						if ((isTouchBonsai == true) &&
						    (tp.num == 1))
						{
							if (tp.info[0].touch_time >= 0.5f)
							{
								m_ShopSearchMode = 1;
							}
							
							Vector2 v = new Vector2(tp.info[0].deltaPosition.x * x,
							                        tp.info[0].deltaPosition.y * y);
							if (v.magnitude >= 10.0f)
							{
								m_ShopSearchMode = 1;
							}
						}
						
						if ((isTouchShohin == true) &&
						    (tp.num == 1))
						{
							if (tp.info[0].touch_time >= 0.5f)
							{
								m_ShopSearchMode = 2;
							}
							
							Vector2 v = new Vector2(tp.info[0].deltaPosition.x * x,
							                        tp.info[0].deltaPosition.y * y);
							if (v.magnitude >= 10.0f)
							{
								m_ShopSearchMode = 2;
							}
						}
					}
					
					if (m_ShopSearchMode > 0)
					{
						
						// 盆栽
						if (m_ShopSearchMode == 1)
						{
							// Each frame with sideways movement over x pixels resets the row speed
							// to deltaX × 0.004 × x, with target 0 and a step of one 32nd of that
							// speed. For example, a delta of 50 at x 0.5 gives 0.1 with a step of
							// 0.003125.
							if (Mathf.Abs(tp.info[0].deltaPosition.x) > 1f * x)
							{
								m_NowB = (tp.info[0].deltaPosition.x * 0.004f) * x;
								m_TargetB = 0;
								m_ChangeB = (m_NowB - m_TargetB) / 32;
							}
						}
						else if (m_ShopSearchMode == 2)
						{
							if (Mathf.Abs(tp.info[0].deltaPosition.x) > 1f * x)
							{
								m_NowA = (tp.info[0].deltaPosition.x * 0.004f) * x;
								m_TargetA = 0;
								m_ChangeA = (m_NowA - m_TargetA) / 32;
							}
						}
					}
					
					// スクロール
					MathManager.ConvergenceValue(ref m_NowB, m_TargetB, m_ChangeB);
					// Speeds keep converging after release, so the rows coast. The bonsai mover
					// takes m_NowB by ref and may change it; the goods mover receives m_NowA by
					// value.
					MoveShopBonsaiList(ref m_NowB);
					MathManager.ConvergenceValue(ref m_NowA, m_TargetA, m_ChangeA);
					MoveShopGoodsList(m_NowA);
					
					// 指離す
					if (tp.num >= 1)
					{
						// Only the end of the first touch ends a drag. Clearing the touch and its
						// hold time keeps the next touch from inheriting a long touch_time.
						if ((tp.info[0].phase == TouchPhase.Ended) && (m_ShopSearchMode > 0))
						{
							m_ShopSearchMode = 0;
							TapManager.ClearTouch();
							TapManager.ClearTouchTime();
						}
					}
					
					// NEWアイコン
					MakeNewIcon(eSceneState.Shop);
				}
			}
			break;

		// Nothing is done per frame while the unlock display from sub-state 0 or 1 is shown.
		case 2:
			break;

		// The result is read only once StoreManager.IsPurchase reports false, and Purchase is
		// called again for each comparison.
		case 3:
			// 課金待機
			if (StoreManager.IsPurchase() == false)
			{
				if (StoreManager.Purchase() == StoreManager.PURCHASE)
				{
					// 購入成功
					UnityEngine.Debug.Log("item buy");
					// On success the reserved item's count rises by one. For every item except
					// index 12, its m_ParamA is also added as galviro points.
					AddItemNum(SceneManager.Instance.m_ReservedItem, 1);
					if (SceneManager.Instance.m_ReservedItem != 12)
					{
						AddGalviroPoint(SceneManager.Instance.m_ItemInfo[SceneManager.Instance.m_ReservedItem].m_ParamA);
					}
					
					BackShop();
				}
				else if (StoreManager.Purchase() == StoreManager.CANCEL)
				{
					// 購入キャンセル
					MesWindow.SetMessage("キャンセル", "キャンセル");
					// Cancel and failure both show a message and wait in sub-state 4 before
					// returning to the shop.
					m_StateManager.SetSubState(4);
				}
				else if (StoreManager.Purchase() == StoreManager.FAILED)
				{
					// 購入に失敗した事をユーザに通知する
					MesWindow.SetMessage("エラー", "エラー");
					m_StateManager.SetSubState(4);
				}
			}
			break;

		case 4:
			// エラーメッセージ表示中
			if (MesWindow.CheckMessageEnd() != 0)
			{
				// A non-zero CheckMessageEnd means the message was dismissed.
				MesWindow.MessageClr();
				
				BackShop();
			}
			break;

		case 100:
				
			// Touch stays disabled through the whole level-up sequence until sub-state 102 turns
			// it back on.
			UIManager.TouchDisable();
			
			BackShop();
			
			{
				// UI配置
				UIManager.MakeUI(UIManager.eUIID.UI00LY0006_BLACK, 0, true);
				// The black overlay sits at Z 20, and the level-up panel and window at Z 30.
				UIManager.SetPosition(UIManager.eUIID.UI00LY0006_BLACK, (float)0, (float)(0), 20f, (int)0);
				UIManager.SetProcessState(UIManager.eUIID.UI00LY0006_BLACK, UIManager.eProcessState.Non, (int)0);
				UIManager.SetStretchTex(UIManager.eUIID.UI00LY0006_BLACK, (int)0, (bool)true);
				
				// コダマゲットポイント数
				int nowLv = GetGalviroLevel(m_SetyouzaiLv);
				
				// UI配置
				UIManager.MakeUI(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (bool)true);
				// The panel shows nowLv + 1. m_SetyouzaiLv serves as the character ID, the
				// get_galviro_num index, the m_GalviroInfo index and the book name and number.
				UIManager.SetPosition(UIManager.eUIID.UI11LY0000_KLVUP, (float)0, (float)(0), 30f, (int)0);
				UIManager.SetStretchTex(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (bool)false);
				UIManager.SetStretchPos(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (bool)false);
				
				// コダマレベル
				UIManager.SetGalviroLv(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (int)(nowLv + 1));
				
				// コダマ初取得
				UIManager.SetGalviroFirst(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (bool)true);
				
				// ゲット数
				UIManager.SetGalviroGetNum(UIManager.eUIID.UI11LY0000_KLVUP, (int)0,
				                          m_SaveData.get_galviro_num[m_SetyouzaiLv],
				                          CharacterManager.GetAllNoteGalviroPoint((CharacterManager.eCharaID)m_SetyouzaiLv, false));
				
				// テキスト
				StringManager.eMesID message = StringManager.eMesID.M100_01;
				// Message M100_01 is formatted with two values: the note points up to level nowLv
				// - 1 and the total note points.
				string str = string.Format(GetMessage(message, 0), CharacterManager.GetAllNoteGalviroPoint((CharacterManager.eCharaID)m_SetyouzaiLv, false, nowLv - 1), CharacterManager.GetAllNoteGalviroPoint((CharacterManager.eCharaID)m_SetyouzaiLv, false));
				UIManager.SetDisp(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (string)"nameCLOSE", (bool)false);
				UIManager.SetBookName(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (int)m_SetyouzaiLv);
				UIManager.SetBookNumber(UIManager.eUIID.UI11LY0000_KLVUP, (int)0, (int)m_SetyouzaiLv);
				TextManager.MakeText("GALVIRO_CATCH",
				                     str, eFont.FT01, true);
				TextManager.SetPosition("GALVIRO_CATCH",
				                        GetMessageItem(message, 0).m_PosX,
				                        GetMessageItem(message, 0).m_PosY,
				                        -200f);
				TextManager.SetRotation("GALVIRO_CATCH",
				                        0f,
				                        180f,
				                        0f);
				TextManager.SetScale("GALVIRO_CATCH",
				                     GetMessageItem(message, 0).m_SclX,
				                     GetMessageItem(message, 0).m_SclY,
				                     0f);
				TextManager.SetTextAnchor("GALVIRO_CATCH", GetMessageItem(message, 0).m_Anchor);
				TextManager.SetColor("GALVIRO_CATCH",
				                     GetMessageItem(message, 0).m_ColR,
				                     GetMessageItem(message, 0).m_ColG,
				                     GetMessageItem(message, 0).m_ColB,
				                     1f);

				// UI配置
				UIManager.MakeUI(UIManager.eUIID.UI11LY0001_WINDOW, 0, true);
				UIManager.SetPosition(UIManager.eUIID.UI11LY0001_WINDOW, (float)0, (float)(0), 30f, (int)0);
				UIManager.SetStretchTex(UIManager.eUIID.UI11LY0001_WINDOW, (int)0, (bool)false);
			}
			
			// キャラクタ配置
			float position_y = -40f;
			float rate_scl = 1.5f;
			if (IsDownBanner() == true)
			{
				// The character is placed at Y -40, or at -20 with the bottom banner, at 1.5 times
				// its book scale.
				position_y += 20f;
			}

			CharacterManager.MakeCharacter((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0, (bool)true);
			CharacterManager.ChangeLayer((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0, (int)0, (int)10);
			CharacterManager.SetPosition((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0,
			                             0,
			                             position_y,
			                             0);
			CharacterManager.SetRotation((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0, (float)(0), (float)(0), (float)(0));
			float scl = m_GalviroInfo[m_SetyouzaiLv].m_BookScale * rate_scl;
			CharacterManager.SetScale((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0, scl, scl, scl, (bool)false);
			CharacterManager.SetState((CharacterManager.eCharaID)m_SetyouzaiLv,
			                          (int)0, CharacterManager.eState.Capture);
			
			CharacterManager.PlayAnimation((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0,
			                               CharacterManager.eAnimID.TOUJOU,
			                               GetUVAnimScriptDataTop(), false);
			// The entry animation plays first, and 101 waits for it to finish.
			m_StateManager.SetSubState(101);

			break;

		case 101:
			// When TOUJOU ends, ESCAPE starts and 102 waits for it to finish.
			if (CharacterManager.IsPlayingAnim((CharacterManager.eCharaID)m_SetyouzaiLv, 0) == false)
			{
				CharacterManager.PlayAnimation((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0,
				                               CharacterManager.eAnimID.ESCAPE,
				                               GetUVAnimScriptDataTop(), false);
				m_StateManager.SetSubState(102);
			}
			break;

		case 102:
			
			// (愛情度)コダマ帰還
			if (CharacterManager.IsPlayingAnim((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0) == false)
			{
				// Removes everything made in sub-state 100, returns to the shop and turns touch
				// back on, pairing with the TouchDisable in 100.
				CharacterManager.DeleteCharaObj((CharacterManager.eCharaID)m_SetyouzaiLv, (int)0);
				
				// UI破棄
				UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0006_BLACK, (int)0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI11LY0000_KLVUP, (int)0);
				UIManager.DeleteUIObj(UIManager.eUIID.UI11LY0001_WINDOW, (int)0);
				
				TextManager.DeleteTextObj("GALVIRO_CATCH");

				BackShop();
				UIManager.TouchEnable();
			}
			break;

			// チュートリアル
		case 1000:
			bool next_flag = false;

			// Only tutorial step 11 does anything here; steps 2 to 10 pass straight through.
			switch (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step)
			{
			case 2:
				break;

			case 3:
				break;

			case 4:
				break;

			case 5:
				break;

			case 6:
				break;
				
			case 7:
				break;
				
			case 8:
				break;

			case 9:
				break;

			case 10:
				break;

			case 11:
				// 説明してくれた子供を帰す
				if (m_TutorialSubStep == 0)
				{
					
					next_flag = false;
					
					// 0.5秒
					m_TutorialWaitTime += Time.deltaTime;
					// Moves on after 0.5 s or after a finished single tap, whichever comes first.
					if (m_TutorialWaitTime > 0.5f)
					{
						next_flag = true;
					}
					if ((tp.num == 1) && (tp.info[0].phase == TouchPhase.Ended))
					{
						next_flag = true;
					}
					
					if (next_flag == true)
					{
						// Shows the closing tutorial window and waits in sub-step 9000;
						// m_NextTutorialSubStep holds 9999 as the step that follows.
						MakeTutorialWindow(StringManager.eMesID.M021_10);
						
						m_TutorialSubStep = 9000;
						m_NextTutorialSubStep = 9999;
						m_TutorialWaitTime = 0f;
					}
				}
				else if (m_TutorialSubStep == 9000)
				{
					// メッセージ表示中
				}
				else if (m_TutorialSubStep == 9999)
				{
					// Tutorial step 12 is saved right away, so a restart does not repeat this
					// step.
					SceneManager.Instance.m_SaveData.tutorial_step = 12;
					
					m_TutorialSubStep = 0;
					m_NextTutorialSubStep = 0;
					m_TutorialWaitTime = 0f;

					// セーブ
					SaveSaveData();
					
					// ボタンタッチ復帰
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP,
					                          UIManager.eProcessState.Non, 0);
					// The shop button gets no action, while the farm, book and tutorial buttons
					// get their handlers back. All four are tinted half grey.
					UIManager.SetColor(UIManager.eUIID.UI01LY0000_BTNSHOP, 0,
					                   new Color(0.5f, 0.5f, 0.5f, 0.5f),
					                   string.Empty);
					
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM,
					                          UIManager.eProcessState.ButtonFarm, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0001_BTNFARM, 0,
					                   new Color(0.5f, 0.5f, 0.5f, 0.5f),
					                   string.Empty);
					
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK,
					                          UIManager.eProcessState.ButtonBook, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0002_BTNBOOK, 0,
					                   new Color(0.5f, 0.5f, 0.5f, 0.5f),
					                   string.Empty);
					
					UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL,
					                          UIManager.eProcessState.ButtonTutorial, 0);
					UIManager.SetColor(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0,
					                   new Color(0.5f, 0.5f, 0.5f, 0.5f),
					                   string.Empty);

					m_StateManager.SetSubState(1);
				}
				break;
			}

			break;
			
			// 終了
		case 9999:
			// UI破棄
			UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0002_SHOPBG, (int)0);
			// The static panels and both footers are deleted, along with the SOLD marker at
			// instance 1000.
			UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0003_SHOPBONSAI, (int)0);
			UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0004_SHOPSHOMOHIN, (int)0);
			UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0001_FOOTER, (int)0);
			UIManager.DeleteUIObj(UIManager.eUIID.UI04LY0001_FOOTER, (int)1);
			UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD, (int)1000);
			
			// For each bonsai shop slot from 1 to 21, the first of items 0 to 29 with that
			// m_ShopNumber is found. If it is in m_ShopBonsaiGoods, its icon, lock, NEW and price
			// objects, keyed by item ID, are deleted.
			for (int j = 0; j < 21; j++)
			{
				for (int i = 0; i < 30; i++)
				{
					if (SceneManager.Instance.m_ItemInfo[i].m_ShopNumber == (j + 1))
					{
						for (int k = 0; k < SceneManager.Instance.m_ShopBonsaiIndexMax; k++)
						{
							if (SceneManager.Instance.m_ItemInfo[i].m_Item_ID == GetItemID(SceneManager.Instance.m_ShopBonsaiGoods[k]))
							{
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID);
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID);
								// NEW!!
								UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID);
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0002_PRICE,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID);
								break;
							}
						}
						// Only the first item with a matching shop number is handled per slot.
						break;
					}
				}
			}

			// Consumable slots use shop numbers 101 to 110 and instance keys of item ID + 100,
			// which keeps them apart from the bonsai keys; their SOLD marker is deleted too. After
			// both loops, the main state switches to m_NextScene.
			for (int j = 0; j < 10; j++)
			{
				for (int i = 0; i < 30; i++)
				{
					if (SceneManager.Instance.m_ItemInfo[i].m_ShopNumber == (j + 101))
					{
						for (int k = 0; k < SceneManager.Instance.m_ShopConsumableIndexMax; k++)
						{
							if (SceneManager.Instance.m_ItemInfo[i].m_Item_ID == GetItemID(SceneManager.Instance.m_ShopConsumableGoods[k]))
							{
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID + 100);
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID + 100);
								// NEW!!
								UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID + 100);
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0002_PRICE,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID + 100);
								UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD,
								                      SceneManager.Instance.m_ItemInfo[i].m_Item_ID + 100);
								break;
							}
						}
						break;
					}
				}
			}
			
			// シーン遷移
			m_StateManager.SetMainState((int)m_NextScene);
		
			break;

		default:
			// Unknown sub-states go to StateError, which does nothing.
			StateError(m_StateManager.GetMainState(), m_StateManager.GetSubState());

			break;
		}

		return;
	}
}
