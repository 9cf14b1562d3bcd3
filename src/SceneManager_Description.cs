/*
 * Builds the shop's item lists from item definitions and save data, and runs the explanation
 * screen as a state machine keyed on the sub-state of m_StateManager. MakeShopUI works only
 * through SceneManager.Instance. It fills m_ShopBonsaiGoods and m_ShopConsumableGoods with item
 * indices shifted by one, negated for items shown as not purchasable, and uses the two IndexMax
 * fields as fill counts. Description builds the UI, text and BGM in sub-state 0, handles volume
 * bar drags in 100 and drives wallpaper saving through m_WallPaperSaveKind in 200. In 9999 it
 * switches the main state to m_NextScene and deletes the objects it created.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Layers;
using TouchScript.Hit;
using TouchScript.Pointers;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	/**
	 * @brief ショップUI作成関係
	 * @param is_bonsai_goods 決済するもの
	 */
	public static void MakeShopUI( bool is_bonsai_goods = true )
	{
		//決済する商品選択
		if( is_bonsai_goods == true ){
			//盆栽コーナー
			CheckItemUnlockCondition();

			// The first pass counts category 1 and category 2 entries that have a positive m_Buy,
			// so the two result arrays can be allocated; entries in any other category are
			// ignored.
			int bonsai_goods = 0;
			int consumable_goods = 0;
			int i;
			//商品の個数を取得して配列に保存する
			for( i=0; i<SceneManager.Instance.m_ItemMax; i++ ){
				if( SceneManager.Instance.m_ItemInfo[i].m_Category == 1 ){
					//鉢と花の個数を数えて
					if( SceneManager.Instance.m_ItemInfo[i].m_Buy > 0 ){
						bonsai_goods += 1;
					}					
				}
				else if( SceneManager.Instance.m_ItemInfo[i].m_Category == 2 ){
					//消費アイテムの個数を数える
					if( SceneManager.Instance.m_ItemInfo[i].m_Buy > 0 ){
						consumable_goods += 1;
					}
				}
			}			
			// The arrays are sized from the first pass, but the second pass filters further, so
			// the IndexMax fields hold how many slots were actually filled and readers must stop
			// there rather than at Length. Indices are stored shifted by one so that index 0 still
			// has a distinct negative form: item index 4 is stored as 5 when buyable and as -5
			// when only shown.
			SceneManager.Instance.m_ShopBonsaiGoods = new int[bonsai_goods];
			SceneManager.Instance.m_ShopConsumableGoods = new int[consumable_goods];
			SceneManager.Instance.m_ShopBonsaiIndexMax = 0;
			SceneManager.Instance.m_ShopConsumableIndexMax = 0;

			bool bonsai_is = false;

			// The second pass walks the first exist_item_num entries of m_ItemInfo, whereas the
			// counting pass walks m_ItemMax entries.
			for( i=0; i<SceneManager.Instance.m_SaveData.exist_item_num; i++ ){
				if( SceneManager.Instance.m_ItemInfo[i].m_Category == 1 ){
					////////////////////
					//鉢と花のカテゴリのもの
					////////////////////
					bonsai_is = false;

					//購入が可能な商品以外はスルーする
					if( SceneManager.Instance.m_ItemInfo[i].m_Buy != 0 ){
						// m_UnlockItem_ID is 1-based, hence the -1 when indexing get_item_num; an
						// unlock ID of 3 reads get_item_num[2].
						if( SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID > 0 ){
							//解禁条件がアイテムの時
							bool check = false;	//確認する？
							// When an item names itself as its unlock item, the test inverts: the
							// item qualifies while that count is zero, instead of requiring it to
							// be owned.
							if( SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID == SceneManager.Instance.m_ItemInfo[i].m_Item_ID ){
								//アイテムIDが一緒なのは"水"くらいだが・・・
								//そういうのを念のため対応しておく
								if( SceneManager.Instance.m_SaveData.get_item_num[SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID - 1] == 0 ){
									check = true;
								}
							}
							else{
								// In the normal case the item qualifies once the player owns at
								// least one of the unlock item.
								if( SceneManager.Instance.m_SaveData.get_item_num[SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID - 1] > 0 ){
									check = true;
								}
							}

							if( check == true ){
								//持っていない場合は解禁条件を満たしていないので表示しない
								//開けるのでは無く持っているかどうかなのが注意。
								//場合でわ、アイテムを持っていなくても解禁できる可能性があるので注意！
								if( SceneManager.Instance.m_SaveData.get_item_num[i] == 0 ){
									//持っていない時表示する
									//でも、新規判定がある時には非表示
									if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
										(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
										//売りに出す
										//マイナスは購入不可能の表示アイテムと判定するため
										SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = -(i+1);
										bonsai_is = true;
									}
									else{
										//売りに出す
										SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = i+1;
										bonsai_is = true;
									}
								}
							}
						}
						else if( SceneManager.Instance.m_ItemInfo[i].m_NextItem_ID > 0 ){
							//次に買うことが出来るアイテムの時
							if( SceneManager.Instance.m_SaveData.get_item_num[SceneManager.Instance.m_ItemInfo[i].m_NextItem_ID - 1] == 0 &&
								SceneManager.Instance.m_SaveData.get_item_num[i] == 0 ){
								// This branch is reached only when neither the next item nor this
								// item is owned. An entry is stored negated while it has an
								// m_UnlockId1 whose bit 1 in enable_item[i] is still clear, or an
								// m_UnlockId2 whose bit 2 is clear. With UnlockId1=3 and
								// UnlockId2=0, enable_item=2 gives -(i+1), and enable_item=1 or 3
								// gives i+1.
								if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
									(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
									//売りに出す
									SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = -(i+1);
									bonsai_is = true;
								}
								else{
									//売りに出す
									SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = i+1;
									bonsai_is = true;
								}
							}
						}
						else{
							//解禁条件がなく新規判定のある時
							if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
								(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
								//売りに出す
								SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = -(i+1);
								bonsai_is = true;
							}
							else{
								//売りに出す
								SceneManager.Instance.m_ShopBonsaiGoods[SceneManager.Instance.m_ShopBonsaiIndexMax++] = i+1;
								bonsai_is = true;
							}
						}
					}
				}
				else if( SceneManager.Instance.m_ItemInfo[i].m_Category == 2 ){
					////////////////////
					//消費アイテムのカテゴリのもの
					////////////////////
					//とりあえず売りに出す(新規判定の場合は判断する)
					bonsai_is = false;

					//購入が可能な商品以外はスルーする
					if( SceneManager.Instance.m_ItemInfo[i].m_Buy != 0 ){
						// Consumables follow the bonsai rules, except that the self-unlock case
						// gets no special handling here: the item needs the unlock item to be
						// owned and itself to be unowned.
						if( SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID > 0 ){
							//解禁条件がアイテムの時
							//今は盆栽にしかアイテム条件は適用しないので、基本的にはここに来ない
							if( SceneManager.Instance.m_SaveData.get_item_num[SceneManager.Instance.m_ItemInfo[i].m_UnlockItem_ID - 1] > 0 &&
								SceneManager.Instance.m_SaveData.get_item_num[i] == 0 ){
								//持っていない時表示する
								//でも、新規判定がある時には非表示
								if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
									(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
									//売りに出す
									//マイナスは購入不可能の表示アイテムと判定するため
									SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = -(i+1);
									bonsai_is = true;
								}
								else{
									//売りに出す
									SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = i+1;
									bonsai_is = true;
								}
							}
						}
						else if( SceneManager.Instance.m_ItemInfo[i].m_NextItem_ID > 0 ){
							//次に買うことが出来るアイテムの時
							if( SceneManager.Instance.m_SaveData.get_item_num[SceneManager.Instance.m_ItemInfo[i].m_NextItem_ID - 1] == 0 &&
								SceneManager.Instance.m_SaveData.get_item_num[i] == 0 ){
								// As in the bonsai branch, the item is offered only while neither
								// the m_NextItem_ID item nor this item is owned, and is negated by
								// the same enable_item bit test.
								if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
									(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
									//売りに出す
									SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = -(i+1);
									bonsai_is = true;
								}
								else{
									//売りに出す
									SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = i+1;
									bonsai_is = true;
								}
							}
						}
						else{
							//解禁条件がなく新規判定のある時
							if( (SceneManager.Instance.m_ItemInfo[i].m_UnlockId1 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 1) == 0) ||
								(SceneManager.Instance.m_ItemInfo[i].m_UnlockId2 > 0 && (SceneManager.Instance.m_SaveData.enable_item[i] & 2) == 0) ){
								//売りに出す
								SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = -(i+1);
								bonsai_is = true;
							}
							else{
								//売りに出す
								SceneManager.Instance.m_ShopConsumableGoods[SceneManager.Instance.m_ShopConsumableIndexMax++] = i+1;
								bonsai_is = true;
							}
						}
					}
				}
			}			
		}
	}

	/**
	 * @brief 解説画面
	 */
	private void Description()
	{
		//タッチを取る
		TapManager.TOUCH tap = TapManager.GetTouch( false );

		//キャンセル確認
		if( UnityEngine.Input.GetKeyUp(KeyCode.Escape) ){
			// Escape is checked before the sub-state switch, so it hands control to
			// NextSceneCultivate from any sub-state, and no sub-state work runs on that call.
			NextSceneCultivate();
		}
		else{
			// Case 0 runs the one-time screen build and advances the sub-state; the other cases
			// are handlers for states selected through m_StateManager.
			switch( m_StateManager.GetSubState() ){
			case 0:
				NativePlugin.setAudioPlay();

				//UIボタン作成
				MakeUIButton( eSceneState.Description );

				//NEW表示
				MakeNewIcon( eSceneState.Description );

				//説明分表示
				MakeDescriptionScreen();

				SoundManager.PlayBGM( SoundManager.eBGMLine.LINE_0, SoundManager.eBGM.KO_TITLE, true, 1f, true );
				SoundManager.SetEnableBGMLine( SoundManager.eBGMLine.LINE_0 );

				//壁紙ダウンロード用の初期化
				m_WallPaperSaveKind = 0;
				// The wallpaper save starts idle at kind 0 with its wait timer cleared, so case
				// 200 does nothing until m_WallPaperSaveKind is set to 1.
				m_WallPaperSaveWaitTime = 0f;

				//広告用カウント増やし
				InterstitialCnt();

				m_StateManager.NextSubState();
				break;
			// In the idle state MakeNewIcon is repeated on every call, not only during setup.
			case 1:
				//NEW表示
				MakeNewIcon( eSceneState.Description );
				break;
			// Sub-state 101 does nothing, not even the NEW icon refresh of sub-state 1.
			case 101:
				break;
			// On every call in this sub-state, the album access result is passed straight into
			// NextDescriptionOfEnjoyment.
			case 102:
				NextDescriptionOfEnjoyment( NativePlugin.IsAlbumAccess() );
				break;
			// Teardown: the main state is switched to m_NextScene first. Then the shop background,
			// both footers, large buttons 0 to 5, NEW icons 2000 to 2005 and the description texts
			// are deleted, and DeleteGUIObjAll runs last.
			case 9999:
				m_StateManager.SetMainState( (int)m_NextScene );

				UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0002_SHOPBG, 0 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0001_FOOTER, 0 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0001_FOOTER, 1 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 0 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 1 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 2 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 3 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 4 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 5 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2000 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2001 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2002 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2003 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2004 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, 2005 );

				//テキスト削除
				TextManager.DeleteTextObj( "DESCRIPTION_SHOP" );
				TextManager.DeleteTextObj( "DESCRIPTION_CULTIVATE" );
				TextManager.DeleteTextObj( "DESCRIPTION_BOOK" );
				TextManager.DeleteTextObj( "DESCRIPTION_SOUND" );
				TextManager.DeleteTextObj( "DESCRIPTION_ABOUTMIC" );
				TextManager.DeleteTextObj( "DESCRIPTION_ENJOYMENT" );

 				UIManager.DeleteGUIObjAll();
				break;
			// Volume bar drag: the horizontal touch delta is turned into a 0..1 level for
			// whichever bar flag is set.
			case 100:
				//スロバー移動
				bool move = false;
				// Because rateH scales m_FixHeight by the screen height, vx reduces to m_FixWidth
				// / Screen.height, and vy comes out the same before CalcScreenRate adjusts them.
				// With m_FixWidth 640 on a 1136-pixel-high screen, both are about 0.563.
				float rateH = (float)m_FixHeight * (float)Screen.height / m_FixWidth;

				float vx = 1.0f / (rateH / m_FixHeight);

				float vy = 1.0f / ((float)Screen.height / (float)m_FixWidth);
				
				CalcScreenRate( ref vx, ref vy );
				
				// Only one bar moves per call, checked in the order SE, BGM, master; none of these
				// flags is set in this method.
				if( m_IsOnBarSoundSE == true ){
					// With vx at 0.563, a 100-pixel drag adds 100 × 0.0035 × 0.563 ≈ 0.197 to the
					// level.
					float inc = tap.info[0].deltaPosition.x * 0.0035f * vx;

					float inc_rate = SceneManager.Instance.m_SaveData.se_output_level + inc;
					// The level is clamped to 0..1, so dragging past either end of the bar pins it
					// at that end.
					if( inc_rate < 0.0f ){
						inc_rate = 0.0f;
					}
					if( inc_rate > 1.0f ){
						inc_rate = 1.0f;
					}
					// The level is written straight into m_SaveData, with no local copy kept.
					SceneManager.Instance.m_SaveData.se_output_level = inc_rate;

					move = true;
				}
				else if( m_IsOnBarSoundBGM == true ){
					// Same conversion and clamp as the SE bar, applied to bgm_output_level.
					float inc = tap.info[0].deltaPosition.x * 0.0035f * vx;

					float inc_rate = SceneManager.Instance.m_SaveData.bgm_output_level + inc;
					if( inc_rate < 0.0f ){
						inc_rate = 0.0f;
					}
					if( inc_rate > 1.0f ){
						inc_rate = 1.0f;
					}
					SceneManager.Instance.m_SaveData.bgm_output_level = inc_rate;

					move = true;
				}else if( m_IsOnBarSoundMaster == true ){
					// Same conversion and clamp again, applied to master_output_level.
					float inc = tap.info[0].deltaPosition.x * 0.0035f * vx;

					float inc_rate = SceneManager.Instance.m_SaveData.master_output_level + inc;
					if( inc_rate < 0.0f ){
						inc_rate = 0.0f;
					}
					if( inc_rate > 1.0f ){
						inc_rate = 1.0f;
					}
					SceneManager.Instance.m_SaveData.master_output_level = inc_rate;
					
					move = true;
				}
				
				// Releasing the first touch ends any bar drag by clearing all three flags at once.
				if( tap.num >= 1 ){
					if( tap.info[0].phase == TouchPhase.Ended ){
						m_IsOnBarSoundSE = false;
						m_IsOnBarSoundBGM = false;//サウンドのバー処理
						m_IsOnBarSoundMaster = false;					

						//処理が走ったらタッチデータはクリア
						if( move == true ){
							// Touch data is wiped only when a bar flag was active on this call, so
							// a tap that ends without a bar held keeps its touch data.
							TapManager.ClearTouch();
							TapManager.ClearTouchTime();
						}
					}
				}
				break;
				/*
				 * おまけ処理
				 */
			case 200:
				// Wallpaper save: m_WallPaperSaveKind 1 starts the save, 2 polls until it finishes
				// and 3 holds the result, while kinds 0 and 3 do nothing here. mes_id only picks
				// which message entry supplies the text layout.
				StringManager.eMesID mes_id = StringManager.eMesID.M000_00;
				if( m_WallPaperSaveKind == 1 ){
					// SaveWallPaper is started at once, with no confirmation step. A true result
					// moves to polling state 2, and a false one goes straight to state 3 with the
					// failure message.
					string bmp_file_name = string.Empty;

					//壁紙保存開始か確認せずに直ちに保存を開始
					if( FileManager.SaveWallPaper( SceneManager.Instance.m_DownLoadWallPaperNo, ref bmp_file_name ) == true ){
						//壁紙を保存開始したとき
						m_WallPaperSaveKind = 2;
						// While the save runs, M060_00 is shown, the process state is Non and all
						// three dialog buttons are hidden, so no button is offered until polling
						// ends.
						TextManager.SetMessage( "DESCRIPTION_IMAGE", GetMessage( StringManager.eMesID.M060_00, 0 ) );

						//フッターの位置を決定する
						mes_id = StringManager.eMesID.M060_00;
						// The text is laid out from item 0 of the chosen message entry at z -200,
						// rotated 180 degrees about Y, and each branch repeats these same five
						// calls.
						TextManager.SetPosition( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200f );
						TextManager.SetRotation( "DESCRIPTION_IMAGE", 0f, 180f, 0f );
						TextManager.SetScale( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0f );
						TextManager.SetTextAnchor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_Anchor );
						TextManager.SetColor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1.0f );		

						UIManager.SetProcessState( UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.Non, 0 );

						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false );
						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false );
						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", false );
					}
					else{
						//壁紙を保存できなかった時
						m_WallPaperSaveKind = 3;
						// If the save cannot start, only the OK button is shown and the process
						// state becomes EndDownloadWallPaper, the same end state used after
						// polling.
						TextManager.SetMessage( "DESCRIPTION_IMAGE", GetMessage( StringManager.eMesID.M060_02, 0 ) );

						//フッターの位置を決定する
						mes_id = StringManager.eMesID.M060_02;
						TextManager.SetPosition( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200f );
						TextManager.SetRotation( "DESCRIPTION_IMAGE", 0f, 180f, 0f );
						TextManager.SetScale( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0f );
						TextManager.SetTextAnchor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_Anchor );
						TextManager.SetColor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1.0f );					

						UIManager.SetProcessState( UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.EndDownloadWallPaper, 0 );

						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false );
						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false );
						UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true );
					}
				}
				else if( m_WallPaperSaveKind == 2 ){//実際に壁紙を保存する状態
					string bmp_file_name = string.Empty;

					//ふっとばしが入っているため処理に間を持たせる
					if( m_WallPaperSaveWaitTime < 0.5f ){
						// The first 0.5 seconds in state 2 only add up Time.deltaTime, which
						// delays the first CheckSaveWallPaper poll.
						m_WallPaperSaveWaitTime += Time.deltaTime;
					}
					else{
						// CheckSaveWallPaper is polled once per call. Result 1 takes the success
						// path and 2 the failure path, and any other value keeps state 2 so the
						// next call polls again.
						int res = FileManager.CheckSaveWallPaper( SceneManager.Instance.m_DownLoadWallPaperNo, ref bmp_file_name );
						if( res == 1 ){
							m_WallPaperSaveKind = 3;
							TextManager.SetMessage( "DESCRIPTION_IMAGE", GetMessage( StringManager.eMesID.M060_01, 0 ) );

							//フッターの位置を決定する
							mes_id = StringManager.eMesID.M060_01;
							TextManager.SetPosition( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200f );
							TextManager.SetRotation( "DESCRIPTION_IMAGE", 0f, 180f, 0f );
							TextManager.SetScale( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0f );
							TextManager.SetTextAnchor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_Anchor );
							TextManager.SetColor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1.0f );		
						
							UIManager.SetProcessState( UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.EndDownloadWallPaper, 0 );

							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false );
							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false );
							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true );

							// OnDownLoadWallPaper is called only on this success path, after the
							// result dialog has been set up.
							OnDownLoadWallPaper( SceneManager.Instance.m_DownLoadWallPaperNo );
						}
						else if( res == 2 ){
							// Result 2 ends the same way as a failed start: message M060_02 with
							// only the OK button.
							m_WallPaperSaveKind = 3;
							TextManager.SetMessage( "DESCRIPTION_IMAGE", GetMessage( StringManager.eMesID.M060_02, 0 ) );

							//フッターの位置を決定する
							mes_id = StringManager.eMesID.M060_02;
							TextManager.SetPosition( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200f );
							TextManager.SetRotation( "DESCRIPTION_IMAGE", 0f, 180f, 0f );
							TextManager.SetScale( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0f );
							TextManager.SetTextAnchor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_Anchor );
							TextManager.SetColor( "DESCRIPTION_IMAGE", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1.0f );
						
							UIManager.SetProcessState( UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.EndDownloadWallPaper, 0 );

							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false );
							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false );
							UIManager.SetDisp( UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true );
						}
					}
				}
				break;
			default:
				// An unknown sub-state is reported together with the current main state.
				StateError( m_StateManager.GetMainState(), m_StateManager.GetSubState() );
				break;
			}
		}
	}
}
