/*
 * Handles two kinds of scene upkeep on the shared SceneManager instance and its save data.
 * BackShop either starts the item-unlock presentation and returns at once, or clears the shop's
 * popups and item widgets, rebuilds the shop lists, resets both scroll positions to zero and puts
 * the shop sub state back to Idle. ReMoveGalviro and ReMoveInsectPest first rebuild the generation
 * point table from the bonsai level and then walk the parallel grow_ and wait_ creature arrays.
 * ReMoveGalviro draws a new free point for each non-pest creature, while ReMoveInsectPest only
 * drops pests. Both compact out entries marked -1, clear fall_num, may close the pest period and
 * restart the spray timer. EnableTrimoti checks whether the current time falls inside a saved tick
 * window.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

// シーン管理
public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {

#region Public Member Function

	// 商店画面に戻る
	public static void BackShop() {

		// アイテム解放条件チェック
		CheckItemUnlockCondition();

		// アイテム解放演出中チェック
		int unlock_type = CheckDispItemUnlock();
		// Any value above zero starts the unlock presentation instead of the normal return, and
		// DispItemUnlock gets the value minus one, so a result of 1 is passed as 0. On this path
		// the buttons, lists, scroll values and sub state are left unchanged.
		if (unlock_type > 0) {
			// アイテム解放条件演出
			TextManager.DeleteTextObj("SHOP_NOTICE");
			TextManager.DeleteTextObj("SHOP_CONFIRM");
			DispItemUnlock(unlock_type-1, UIManager.eProcessState.UnlockShop, true);
			
			SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true);
			return;
		}
		
		// 選択ボタンの動作を戻す
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
		// The shop button gets state Non, while the farm, book and tutorial buttons get their own
		// process states back.
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.ButtonBook, 0);
		UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.ButtonTutorial, 0);
		
		// セーブデータの書き換え(解放条件演出の解除)
		int reserved = Instance.m_ReservedItem;
		// m_ReservedItem is used as an index into item_state only when it is in 0 to 29, and any
		// other value, such as a negative one, skips the update. NewRelease is added only to an
		// item that still carries New, and New itself stays set.
		if (reserved >= 0 && reserved < 30) {
			if ((Instance.m_SaveData.item_state[reserved] & (int)StateManager.eItemState.New) != 0) {
				Instance.m_SaveData.item_state[reserved] |= (int)StateManager.eItemState.NewRelease;
			}
		}
		
		// テキストポップアップ削除
		TextManager.DeleteTextObj("SHOP_NOTICE");
		TextManager.DeleteTextObj("SHOP_CONFIRM");
		
		// アイテム解放演出
		UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);

		// 解放条件演出用アイテム削除
		UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 9999);
		// Key 9999 is used for the widgets of the unlock presentation. The SOLD widget is also
		// deleted under key 1000.
		UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK, 9999);
		UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 9999);
		UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD, 9999);
		UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD, 1000);

		
		// 盆栽アイテム削除
		int kind, j;
		// Bonsai shop slots use m_ShopNumber values 1 to 21. For each slot, the first of the 30
		// item infos with that number is taken, and its widgets are deleted only if its ID matches
		// GetItemID of one of the first m_ShopBonsaiIndexMax entries of m_ShopBonsaiGoods.
		for (kind = 0; kind < 21; kind++) {
			for (j = 0; j < 30; j++) {
				if (Instance.m_ItemInfo[j].m_ShopNumber == kind+1) {
					int k;
					for (k = 0; k < Instance.m_ShopBonsaiIndexMax; k++) {
						if (Instance.m_ItemInfo[j].m_Item_ID == GetItemID(Instance.m_ShopBonsaiGoods[k])) {
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, Instance.m_ItemInfo[j].m_Item_ID);
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK, Instance.m_ItemInfo[j].m_Item_ID);
							UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, Instance.m_ItemInfo[j].m_Item_ID);
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0002_PRICE, Instance.m_ItemInfo[j].m_Item_ID);
							break;
						}
					}
					// This break stops the search over item infos as soon as one carries the slot
					// number, whether or not it was in the goods list, so a second item with the
					// same shop number is never checked.
					break;
				}
			}
		}
		
		
		// 消耗品アイテム削除
		for (kind = 0; kind < 10; kind++) {
			// Consumable slots use m_ShopNumber values 101 to 110, and their widgets are keyed by
			// item ID plus 100, so a consumable with ID 5 is found under key 105 instead of bonsai
			// key 5. Unlike the bonsai pass, this pass also deletes the SOLD widget.
			for (j = 0; j < 30; j++) {
				if (Instance.m_ItemInfo[j].m_ShopNumber == kind+101) {
					int k;
					for (k = 0; k < Instance.m_ShopConsumableIndexMax; k++) {
						if (Instance.m_ItemInfo[j].m_Item_ID == GetItemID(Instance.m_ShopConsumableGoods[k])) {
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, Instance.m_ItemInfo[j].m_Item_ID + 100);
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK, Instance.m_ItemInfo[j].m_Item_ID + 100);
							UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, Instance.m_ItemInfo[j].m_Item_ID + 100);
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0002_PRICE, Instance.m_ItemInfo[j].m_Item_ID + 100);
							UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD, Instance.m_ItemInfo[j].m_Item_ID + 100);
							break;
						}
					}
					break;
				}
			}
		}


		// Rebuilding comes after all the deletes above, so none of the widgets created here are
		// removed by them.
		SceneManager.MakeShopUI(true);
		
		SceneManager.MakeShopBonsaiList();
		SceneManager.MakeShopGoodsList();
		
		// 表示項目初期時点
		Instance.m_NowA = 0.0f;
		// Zeroing the current, target and change values of both A and B leaves no scroll motion
		// pending, and the two Move calls below then place the goods list (A) and the bonsai list
		// (B) at position zero.
		Instance.m_TargetA = 0.0f;
		Instance.m_ChangeA = 0.0f;

		Instance.m_NowB = 0.0f;
		Instance.m_TargetB = 0.0f;
		Instance.m_ChangeB = 0.0f;
		
		// MoveShopBonsaiList takes m_NowB by reference, so it can change the stored value, while
		// the goods list gets m_NowA by value.
		SceneManager.MoveShopBonsaiList(ref Instance.m_NowB);
		SceneManager.MoveShopGoodsList(Instance.m_NowA);
		
		// 商店モードの時
		if (Instance.m_ShopSearchMode > 0) {
			// Leaving search mode also clears touch and touch-time data, so no touch state from
			// search mode is kept.
			Instance.m_ShopSearchMode = 0;			// 商店モード解除
			TapManager.ClearTouch();				// タッチ情報のクリア
			TapManager.ClearTouchTime();			// タッチ時間情報のクリア
		}


		// サブステートを戻す
		Instance.m_StateManager.SetSubState((int)SceneShop.eAction.Idle);
	}
	
	// 周りのこだまを移動させる座標位置の再計算をする（再起動時の対策用）
	public static void ReMoveGalviro() {
		// The generation points are rebuilt from the saved bonsai level before any point index is
		// chosen, because the indices saved below point into m_GenPointData.
		MakeGenerateData(Instance.m_SaveData.bonsai_level);				// 発生データの更新
		
		// こだまの移動に関わる座標位置の再計算
		int j, i, z, d;
		int gen_max, move_type, gen_key_num;
		int[] gen_key;
			
		// Growing creatures are placed in order, and each may take a point only if no earlier
		// growing entry (index below j) holds it. Pests get -1 and are removed by the compaction
		// further down.
		for (j = 0; j < Instance.m_SaveData.grow_galviro_num; j++) {
			// 害虫は再抽選（フィールド内の繁殖にしか使用しないため）
			if (Instance.m_SaveData.grow_galviro_id[j] == (int)CharacterManager.eCharaID.NP03_GAICHU) {
				Instance.m_SaveData.grow_galviro_point_index[j] = -1;	// 再抽選
				continue;
			}

			
			// こだまの移動タイプ
			gen_max = 0;
			// gen_key has one slot for each generation point, which is enough when every point
			// qualifies. gen_max counts the filled slots.
			gen_key = new int[Instance.m_GenPointData.Length];
			move_type = Instance.m_GalviroInfo[Instance.m_SaveData.grow_galviro_id[j]].m_MoveType;
			
			for (z = 0; z < Instance.m_GenPointData.Length; z++) {
			
				// こだまの移動タイプと発生ポイント
				bool breakFlag = false;
				// The move type decides which gen_id a point needs: 0 accepts 1 or 2, 1 needs 1, 2
				// needs 2, 3 needs 5, 4 needs 10, 5 needs 18 and 6 needs c_LayerFade, while 7, 8
				// and any other value accept every point.
				switch (move_type) {
				case 0 :			// 特殊
					// 入り口付近に復帰と位置移動
					if (Instance.m_GenPointData[z].gen_id == 1 || Instance.m_GenPointData[z].gen_id == 2) {
						breakFlag = true;
					}
					break;
				
				case 1 :			// 入り口
					// 入り口に位置移動
					if (Instance.m_GenPointData[z].gen_id == 1) {
						breakFlag = true;
					}
					break;
					
				case 2 :				// 復帰
					// 入り口付近に復帰
					if (Instance.m_GenPointData[z].gen_id == 2) {
						breakFlag = true;
					}
					break;
				
				case 3 :				// 発生場所
					// 菜園の畑に発生場所指定
					if (Instance.m_GenPointData[z].gen_id == 5) {
						breakFlag = true;
					}
					break;
				
				case 4 :				// 保管場所
					// 保管場所に発生場所指定
					if (Instance.m_GenPointData[z].gen_id == 10) {
						breakFlag = true;
					}
					break;
				
				case 5 :
					if (Instance.m_GenPointData[z].gen_id == 18) {
						breakFlag = true;
					}
					break;
				
				case 6 :
					if (Instance.m_GenPointData[z].gen_id == c_LayerFade) {
						breakFlag = true;
					}
					break;
					
				case 7 :
				case 8 :
					breakFlag = true;
					break;
				
				default :
					breakFlag = true;
					break;
				}
				
				// 発生ポイントの条件を満たさない場合
				if (!breakFlag) {
					continue;
				}
				
				
				// 全てのこだまの表示位置の発生ポイントと被っている場合は移動させない
				for (i = 0; i < j; i++) {
					// 同じ発生ポイントの場合
					if (Instance.m_SaveData.grow_galviro_point_index[i] == z) {
						breakFlag = false;
						break;
					}
				}
				
				// 発生ポイントの条件を満たさない場合
				if (!breakFlag) {
					continue;
				}
				
				// Point z passed the type filter and is not held by an earlier growing creature.
				// Later growing entries still carry their saved indices and are not compared.
				gen_key[gen_max++] = z;
			}
			
			// 対象の確定
			if (gen_max > 0) {
				// MathManager.Rand(gen_max) gives the slot read from gen_key, whose first gen_max
				// entries hold the candidates. For example, if points 0, 4 and 7 match the type
				// and an earlier creature holds 4, gen_key starts with {0, 7} and gen_max is 2.
				gen_key_num = gen_key[MathManager.Rand(gen_max)];
				Instance.m_SaveData.grow_galviro_point_index[j] = gen_key_num;
				
				// The saved x and z are the negated point coordinates, while y is kept as it is.
				// Waiting creatures below get the same sign change.
				Instance.m_SaveData.grow_galviro_position_x[j] = -Instance.m_GenPointData[gen_key_num].pos_x;
				Instance.m_SaveData.grow_galviro_position_y[j] = Instance.m_GenPointData[gen_key_num].pos_y;
				Instance.m_SaveData.grow_galviro_position_z[j] = -Instance.m_GenPointData[gen_key_num].pos_z;
			}
			
			// 対象なし
			else {
				// A creature with no free matching point is marked -1, which the compaction below
				// treats as removed.
				Instance.m_SaveData.grow_galviro_point_index[j] = -1;
			}
		}
		
		// (待機中)
		for (d = 0; d < Instance.m_SaveData.wait_galviro_num; d++) {
			// 害虫は再抽選（フィールド内の繁殖にしか使用しないため）
			if (Instance.m_SaveData.wait_galviro_id[d] == (int)CharacterManager.eCharaID.NP03_GAICHU) {
				Instance.m_SaveData.wait_galviro_point_index[d] = -1;	// 再抽選
				continue;
			}

			
			// こだまの移動タイプ
			int gen_max2 = 0;
			// Waiting creatures use the same type filter. A point is ruled out if any growing
			// creature holds it after the pass above, or if an earlier waiting creature took it.
			int[] gen_key2 = new int[Instance.m_GenPointData.Length];
			int move_type2 = Instance.m_GalviroInfo[Instance.m_SaveData.wait_galviro_id[d]].m_MoveType;
			
			for (i = 0; i < Instance.m_GenPointData.Length; i++) {
			
				// こだまの移動タイプと発生ポイント
				bool breakFlag = false;
				switch (move_type2) {
				case 0 :			// 特殊
					// 入り口付近に復帰と位置移動
					if (Instance.m_GenPointData[i].gen_id == 1 || Instance.m_GenPointData[i].gen_id == 2) {
						breakFlag = true;
					}
					break;
				
				case 1 :			// 入り口
					// 入り口に位置移動
					if (Instance.m_GenPointData[i].gen_id == 1) {
						breakFlag = true;
					}
					break;
					
				case 2 :				// 復帰
					// 入り口付近に復帰
					if (Instance.m_GenPointData[i].gen_id == 2) {
						breakFlag = true;
					}
					break;
				
				case 3 :				// 発生場所
					// 菜園の畑に発生場所指定
					if (Instance.m_GenPointData[i].gen_id == 5) {
						breakFlag = true;
					}
					break;
				
				case 4 :				// 保管場所
					// 保管場所に発生場所指定
					if (Instance.m_GenPointData[i].gen_id == 10) {
						breakFlag = true;
					}
					break;
				
				case 5 :
					if (Instance.m_GenPointData[i].gen_id == 18) {
						breakFlag = true;
					}
					break;
				
				case 6 :
					if (Instance.m_GenPointData[i].gen_id == c_LayerFade) {
						breakFlag = true;
					}
					break;
					
				case 7 :
				case 8 :
					breakFlag = true;
					break;
				
				default :
					breakFlag = true;
					break;
				}
				
				// 発生ポイントの条件を満たさない場合
				if (!breakFlag) {
					continue;
				}
				
				
				// 全てのこだまの表示位置の発生ポイントと被っている場合は移動させない
				for (j = 0; j < Instance.m_SaveData.grow_galviro_num; j++) {
					// 同じ発生ポイントの場合
					if (Instance.m_SaveData.grow_galviro_point_index[j] == i) {
						// The grow indices are final at this point, and an entry at -1 can never
						// equal i, which starts at 0.
						breakFlag = false;
						break;
					}
				}
				
				// 発生ポイントの条件を満たさない場合
				if (!breakFlag) {
					continue;
				}
				
				// 全ての待機中のこだまの表示位置の発生ポイントと被っている場合は移動させない
				for (j = 0; j < d; j++) {
					// 同じ発生ポイントの場合
					if (Instance.m_SaveData.wait_galviro_point_index[j] == i) {
						breakFlag = false;
						break;
					}
				}
				
				// 発生ポイントの条件を満たさない場合
				if (!breakFlag) {
					continue;
				}
				
				gen_key2[gen_max2++] = i;
			}
			
			// 対象の確定
			if (gen_max2 > 0) {
				int ran = MathManager.Rand(gen_max2);
				gen_key_num = gen_key2[ran];
				Instance.m_SaveData.wait_galviro_point_index[d] = gen_key_num;
				
				Instance.m_SaveData.wait_galviro_position_x[d] = -Instance.m_GenPointData[gen_key_num].pos_x;
				Instance.m_SaveData.wait_galviro_position_y[d] = Instance.m_GenPointData[gen_key_num].pos_y;
				Instance.m_SaveData.wait_galviro_position_z[d] = -Instance.m_GenPointData[gen_key_num].pos_z;
			}
			
			// 対象なし
			else {
				Instance.m_SaveData.wait_galviro_point_index[d] = -1;
			}
		}
		
		// -1で消えたカウント削除
		int gck = 0;
		while (gck < Instance.m_SaveData.grow_galviro_num)
		{
			// Worked example: indices [3, -1, -1, 5] with a count of 4. At gck 1 the entries shift
			// to [3, -1, 5, 5] and the count drops to 3. gck stays at 1, so the second -1 is
			// shifted out as well, giving [3, 5, 5, 5] with a count of 2, after which gck moves
			// past 5 and the loop ends.
			if (Instance.m_SaveData.grow_galviro_point_index[gck] == -1)
			{
				// Every per-creature array has to be shifted together, or the fields of different
				// creatures get mixed. A new grow_galviro_ field must be added here and in
				// ReMoveInsectPest.
				for (int gckS = gck; gckS < Instance.m_SaveData.grow_galviro_num - 1; gckS++)
				{
					Instance.m_SaveData.grow_galviro_point_index[gckS] = Instance.m_SaveData.grow_galviro_point_index[gckS + 1];
					Instance.m_SaveData.grow_galviro_id[gckS] = Instance.m_SaveData.grow_galviro_id[gckS + 1];
					
					Instance.m_SaveData.grow_galviro_position_x[gckS] = Instance.m_SaveData.grow_galviro_position_x[gckS + 1];
					Instance.m_SaveData.grow_galviro_position_y[gckS] = Instance.m_SaveData.grow_galviro_position_y[gckS + 1];
					Instance.m_SaveData.grow_galviro_position_z[gckS] = Instance.m_SaveData.grow_galviro_position_z[gckS + 1];

					Instance.m_SaveData.grow_galviro_scale[gckS] = Instance.m_SaveData.grow_galviro_scale[gckS + 1];
					Instance.m_SaveData.grow_galviro_state[gckS] = Instance.m_SaveData.grow_galviro_state[gckS + 1];
				
					Instance.m_SaveData.grow_galviro_hp[gckS] = Instance.m_SaveData.grow_galviro_hp[gckS + 1];
				
					Instance.m_SaveData.grow_galviro_warp_ticks[gckS] = Instance.m_SaveData.grow_galviro_warp_ticks[gckS + 1];
					Instance.m_SaveData.grow_galviro_warp_tap_num[gckS] = Instance.m_SaveData.grow_galviro_warp_tap_num[gckS + 1];
					Instance.m_SaveData.grow_galviro_escape_ticks[gckS] = Instance.m_SaveData.grow_galviro_escape_ticks[gckS + 1];
					
					Instance.m_SaveData.grow_galviro_born_ticks[gckS] = Instance.m_SaveData.grow_galviro_born_ticks[gckS + 1];
					Instance.m_SaveData.grow_galviro_found_ticks[gckS] = Instance.m_SaveData.grow_galviro_found_ticks[gckS + 1];
				}
				// The last slot is not cleared, and grow_galviro_num alone decides how many entries
				// count.
				Instance.m_SaveData.grow_galviro_num--;
			}
			else
				gck++;
		}
		
		// -1で消えたカウント削除
		int wck = 0;
		while (wck < Instance.m_SaveData.wait_galviro_num)
		{
			// Waiting entries are compacted the same way, with id, position and appearance_sec
			// moved together with the point index.
			if (Instance.m_SaveData.wait_galviro_point_index[wck] == -1)
			{
				for (int wckS = wck; wckS < Instance.m_SaveData.wait_galviro_num-1; wckS++)
				{
					Instance.m_SaveData.wait_galviro_point_index[wckS] = Instance.m_SaveData.wait_galviro_point_index[wckS+1];
					Instance.m_SaveData.wait_galviro_id[wckS] = Instance.m_SaveData.wait_galviro_id[wckS+1];
					
					Instance.m_SaveData.wait_galviro_position_x[wckS] = Instance.m_SaveData.wait_galviro_position_x[wckS+1];
					Instance.m_SaveData.wait_galviro_position_y[wckS] = Instance.m_SaveData.wait_galviro_position_y[wckS+1];
					Instance.m_SaveData.wait_galviro_position_z[wckS] = Instance.m_SaveData.wait_galviro_position_z[wckS+1];
				
					Instance.m_SaveData.wait_galviro_appearance_sec[wckS] = Instance.m_SaveData.wait_galviro_appearance_sec[wckS+1];
				}
				Instance.m_SaveData.wait_galviro_num--;
			}
			else
				wck++;
		}
		
		// fall_num is reset to zero on every call, whatever the lists held.
		Instance.m_SaveData.fall_num = 0;
		
		// 害虫の発生期間の確認
		if (Instance.m_SaveData.gen_insect_pest_max > 0 && Instance.m_SaveData.gen_insect_pest_num < Instance.m_SaveData.gen_insect_pest_max)
		{
			// The pest period ends once the current time reaches spuit_start_insect_pest_ticks
			// while gen_insect_pest_num is still below gen_insect_pest_max, and then both counts
			// go back to zero. With a max of zero, or with num already at max, nothing changes.
			System.DateTime today = System.DateTime.Now;
			if (today.Ticks >= Instance.m_SaveData.spuit_start_insect_pest_ticks) {
				Instance.m_SaveData.gen_insect_pest_max = 0;
				Instance.m_SaveData.gen_insect_pest_num = 0;
			}
		}
		
		// スプレーが設置されている場合は使用するタイミング（残り時間）を更新
		if (Instance.m_SaveData.spuit_set_type > 0) {
			// spuit_start_ticks is set to the current time, so the spray's elapsed time counts
			// from this call.
			Instance.m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
		}
	}
	
	// 現在時刻が start_ticks 以上かつ end_ticks 未満なら有効
	public static bool EnableTrimoti() {
		// Local time is read once, so both bounds are checked against the same tick value. A
		// window whose end is at or before its start is never active.
		System.DateTime source = System.DateTime.Now;
		if (source.Ticks >= Instance.m_SaveData.moti_start_ticks) {
			if (source.Ticks < Instance.m_SaveData.moti_end_ticks) {
				return true;
			}
		}
		return false;
	}
	
	// 害虫の削除をする（再起動時の対策用）
	public static void ReMoveInsectPest() {

		// Same refresh as in ReMoveGalviro. Here creatures are not placed again. Pests are removed
		// and other entries keep their saved points.
		MakeGenerateData(Instance.m_SaveData.bonsai_level);		// 発生データの更新

		// 虫（設置）は座標位置の再計算ではなく害虫の削除を優先
		int j;

		// 成長しこだま
		for (j = 0; j < Instance.m_SaveData.grow_galviro_num; j++) {
			// 害虫は削除（フィールド内の繁殖にしか使用しないため）
			if (Instance.m_SaveData.grow_galviro_id[j] == (int)CharacterManager.eCharaID.NP03_GAICHU) {
				// Entries are marked here and removed in the pass below, so j stays valid while
				// scanning. Removing inside this loop would skip the entry that shifts into slot
				// j.
				Instance.m_SaveData.grow_galviro_point_index[j] = -1;	// 削除
			}
		}
		// -1で消えたカウント削除
		int gck = 0;
		// Same in-place compaction as in ReMoveGalviro. Keep the two copies and their field lists
		// in step.
		while (gck < Instance.m_SaveData.grow_galviro_num) {
			if (Instance.m_SaveData.grow_galviro_point_index[gck] == -1) {
				for (int gckS = gck; gckS < Instance.m_SaveData.grow_galviro_num - 1; gckS++) {
					Instance.m_SaveData.grow_galviro_point_index[gckS] = Instance.m_SaveData.grow_galviro_point_index[gckS + 1];
					Instance.m_SaveData.grow_galviro_id[gckS] = Instance.m_SaveData.grow_galviro_id[gckS + 1];
					
					Instance.m_SaveData.grow_galviro_position_x[gckS] = Instance.m_SaveData.grow_galviro_position_x[gckS + 1];
					Instance.m_SaveData.grow_galviro_position_y[gckS] = Instance.m_SaveData.grow_galviro_position_y[gckS + 1];
					Instance.m_SaveData.grow_galviro_position_z[gckS] = Instance.m_SaveData.grow_galviro_position_z[gckS + 1];

					Instance.m_SaveData.grow_galviro_scale[gckS] = Instance.m_SaveData.grow_galviro_scale[gckS + 1];
					Instance.m_SaveData.grow_galviro_state[gckS] = Instance.m_SaveData.grow_galviro_state[gckS + 1];
				
					Instance.m_SaveData.grow_galviro_hp[gckS] = Instance.m_SaveData.grow_galviro_hp[gckS + 1];
				
					Instance.m_SaveData.grow_galviro_warp_ticks[gckS] = Instance.m_SaveData.grow_galviro_warp_ticks[gckS + 1];
					Instance.m_SaveData.grow_galviro_warp_tap_num[gckS] = Instance.m_SaveData.grow_galviro_warp_tap_num[gckS + 1];
					Instance.m_SaveData.grow_galviro_escape_ticks[gckS] = Instance.m_SaveData.grow_galviro_escape_ticks[gckS + 1];
					
					Instance.m_SaveData.grow_galviro_born_ticks[gckS] = Instance.m_SaveData.grow_galviro_born_ticks[gckS + 1];
					Instance.m_SaveData.grow_galviro_found_ticks[gckS] = Instance.m_SaveData.grow_galviro_found_ticks[gckS + 1];
				}
				Instance.m_SaveData.grow_galviro_num--;
			}
			else
				gck++;
		}
		
		// 待機中
		for (j = 0; j < Instance.m_SaveData.wait_galviro_num; j++) {
			// 害虫は削除（フィールド内の繁殖にしか使用しないため）
			if (Instance.m_SaveData.wait_galviro_id[j] == (int)CharacterManager.eCharaID.NP03_GAICHU) {
				// Waiting pests are marked the same way, and non-pest waiting entries keep their
				// saved point and position.
				Instance.m_SaveData.wait_galviro_point_index[j] = -1;	// 削除
			}
		}
		// -1で消えたカウント削除
		int wck = 0;
		while (wck < Instance.m_SaveData.wait_galviro_num) {
			if (Instance.m_SaveData.wait_galviro_point_index[wck] == -1) {
				for (int wckS = wck; wckS < Instance.m_SaveData.wait_galviro_num - 1; wckS++) {
					Instance.m_SaveData.wait_galviro_point_index[wckS] = Instance.m_SaveData.wait_galviro_point_index[wckS + 1];
					Instance.m_SaveData.wait_galviro_id[wckS] = Instance.m_SaveData.wait_galviro_id[wckS + 1];
					
					Instance.m_SaveData.wait_galviro_position_x[wckS] = Instance.m_SaveData.wait_galviro_position_x[wckS + 1];
					Instance.m_SaveData.wait_galviro_position_y[wckS] = Instance.m_SaveData.wait_galviro_position_y[wckS + 1];
					Instance.m_SaveData.wait_galviro_position_z[wckS] = Instance.m_SaveData.wait_galviro_position_z[wckS + 1];
				
					Instance.m_SaveData.wait_galviro_appearance_sec[wckS] = Instance.m_SaveData.wait_galviro_appearance_sec[wckS + 1];
				}
				Instance.m_SaveData.wait_galviro_num--;
			}
			else
				wck++;
		}
		
		// The end of this method resets fall_num, checks the pest period and restarts the spray
		// timer in the same way as the end of ReMoveGalviro.
		Instance.m_SaveData.fall_num = 0;
		
		// 害虫の設置の再抽選（期間確認用）
		if (Instance.m_SaveData.gen_insect_pest_max > 0 && Instance.m_SaveData.gen_insect_pest_num < Instance.m_SaveData.gen_insect_pest_max) {
			System.DateTime today = System.DateTime.Now;
			if (today.Ticks >= Instance.m_SaveData.spuit_start_insect_pest_ticks) {
				Instance.m_SaveData.gen_insect_pest_max = 0;
				Instance.m_SaveData.gen_insect_pest_num = 0;
			}
		}
		
		// スプレーが設置されている場合は使用するタイミング（残り時間）を更新
		if (Instance.m_SaveData.spuit_set_type > 0) {
			Instance.m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
		}
	}

#endregion

}
