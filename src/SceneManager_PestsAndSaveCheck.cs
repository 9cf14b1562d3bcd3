/*
 * Picks random spawn points for characters and insect pests, and loads or resets the save data
 * held on the SceneManager singleton. CheckGeneratePoint filters the generation points by
 * occupancy, move type and the grown-character list, then returns a random survivor as a one-based
 * index. GenerateInsectPest queues one pest at a point no pending GenerateData entry holds, and
 * files that point under the m_FallData entry that shares its start tick. CheckSaveData reads the
 * save file and applies it, or falls back to InitSaveData, which resets m_SaveData, empties
 * m_GenerateData and m_FallData, and resets point and UI state. The static methods reach all of
 * this through SingletonMonoBehaviour<SceneManager>.Instance, so that instance must exist before
 * they run.
 */
using System;
using UnityEngine;


/// <summary>

/// シーンマネージャ

/// </summary>

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	/// <summary>
	/// Returns a one-based point index, or self_point_index+1 when nothing qualifies, so callers
	/// must subtract 1 before indexing m_GenPointData. Candidates are collected in index order and
	/// one is drawn with MathManager.Rand.
	/// </summary>
	public static int CheckGeneratePoint(CharacterManager.eCharaID char_id, int self_point_index, int grow_index = 0)
	{
		int saveCNT = 0;
		// Sized to the full point count because in the worst case every index becomes a candidate.
		int[] can_use_point_index = new int[SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData.Length];
		bool isUsable = false;
		// The character's move type picks which gen_id values count as reachable in the switch
		// below.
		int moveType = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int)char_id].m_MoveType;
		
		// 現在使われていないポイント数をチェック
		for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData.Length; i++) {
			// The caller's own point skips every filter in this block and falls straight through
			// to the add below, so it is always a candidate when it lies inside the array.
			if (self_point_index != i) {
				// A point is skipped when CharacterManager.CheckPointIndex reports true for it.
				if (CharacterManager.CheckPointIndex(i) == true) { continue; }
				isUsable = false;
				// Each move type accepts only points whose gen_id matches its rule. A point whose
				// gen_id fails the rule is dropped by the isUsable test after the switch.
				switch(moveType) {
				case 0:		// 歩ける床
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 1 || SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 2) { isUsable = true; }
					break;
				case 1:		// 地面
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 1) { isUsable = true; }
					break;
				case 2:		// 空を飛ぶ
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 2) { isUsable = true; }
					break;
				case 3:		// 空を飛ぶ(水 or 下部)
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 5) { isUsable = true; }
					break;
				case 4:		// 空を飛ぶ(水 or 盆栽)
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 10) { isUsable = true; }
					break;
				case 5:		// 空を飛ぶ(水 or 花瓶)
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == 18) { isUsable = true; }
					break;
				case 6:		// 床下
					// The comparison is against the constant c_LayerFade rather than a literal
					// gen_id.
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id == c_LayerFade) { isUsable = true; }
					break;
				case 7:		// 空を飛ぶ(プレイヤーと同じ)
					// Move type 7 accepts every point, whatever its gen_id.
					isUsable = true;
					break;
				case 8:     // 空を飛ぶ(水 or 下部以外)
					// Move type 8 is the inverse of type 3: any gen_id except 5 passes.
					if (SingletonMonoBehaviour<SceneManager>.Instance.m_GenPointData[i].gen_id != 5) { isUsable = true; }
					break;
				default:
					// Move types not listed here accept every point, the same as type 7.
					isUsable = true;
					break;
				}
				if (isUsable == false) { continue; }
				// With grow_index 0 or less the grown-character list is not consulted at all.
				if (grow_index > 0) {
					bool isUsed = false;
					// Only the first grow_index-1 entries of grow_galviro_point_index are compared,
					// so a point recorded at position grow_index-1 or later does not block reuse.
					for (int j = 0; j < grow_index-1; j++) {
						if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_point_index[j] == i) {
							isUsed = true;
							break;
						}
					}
					if (isUsed == true) { continue; }
				}
			}
			// Example: six points, self_point_index 2, and only points 0 and 4 pass the filters.
			// The array then starts 0, 2, 4 and saveCNT ends at 3.
			can_use_point_index[saveCNT++] = i;
		}
		
		// 飛び先決定
		if (saveCNT > 0) {
			int num = MathManager.Rand(saveCNT);
			// Adding 1 turns the zero-based slot into the one-based value callers expect. Drawing
			// point 4 in the example returns 5.
			return can_use_point_index[num]+1;
		}
		// Reached only when self_point_index is outside the array and no other point passed. A
		// self index of -1 then returns 0.
		return self_point_index+1;
	}
	
	// 虫発生
	private bool GenerateInsectPest(long start_insect_pest_ticks, long start_ticks, long one_ticks, float gen_start_sec = 0.0f, float gen_fluct_sec = 5.0f)
	{
		// 虫の数がいっぱい
		if ((CharacterManager.GetInsectPestNum() + GetGenerateInsectPestNum()) >= m_GenInsectPestTotalMax) { return false; }
		// Collects indices of points that no queued GenerateData entry claims yet.
		int saveCNT = 0;
		int[] can_use_point_index = new int[m_GenPointData.Length];
		// A one-based character id converted to a zero-based index into m_GalviroInfo. index+1
		// below turns it back into the id stored in GenerateData.
		int index = 33-1;
		int moveType = m_GalviroInfo[index].m_MoveType;
		// Unlike CheckGeneratePoint, this scan ignores gen_id and CharacterManager occupancy. Only
		// the pending m_GenerateData list decides whether a point is free.
		for (int i = 0; i < m_GenPointData.Length; i++) {
			bool isUsable = true;
			// スポチェック
			if (m_GenerateData != null && m_GenerateData.Count > 0) {
				for (int j = 0; j < m_GenerateData.Count; j++) {
					if (m_GenerateData[j].m_PointIndex == i) {
						isUsable = false;
						break;
					}
				}
			}
			if (isUsable == false) { continue; }
			can_use_point_index[saveCNT++] = i;
		}
		// 作成
		if (saveCNT > 0) {
			// One free point is drawn at random. The GenerateData entry gets zero vectors and a
			// start delay from MathManager.Rand(gen_start_sec, gen_fluct_sec).
			int num = MathManager.Rand(saveCNT);
			// When m_GenerateData is null, nothing is queued and the method falls through to
			// return false.
			if (m_GenerateData != null) {
				m_GenerateData.Add(new GenerateData(can_use_point_index[num], (index+1), new Vector3(0.0f,0.0f,0.0f), new Vector3(0.0f,0.0f,0.0f), MathManager.Rand(gen_start_sec,gen_fluct_sec)));
			
				// 落下物情報作成
				int save_i = 0;
				// save_i stores the match position plus one, so 0 can mean no match. A match at k
				// = 0 yields 1, which is still non-zero.
				if (m_FallData != null) {
					for (int k = 0; k < m_FallData.Count; k++) {
						if (m_FallData[k].m_StartInsectTicks == start_insect_pest_ticks) {
							save_i = k+1;
							break;
						}
					}
				}
				// No fall group has this start tick yet, so a new FallData is added and the point
				// goes into the entry just appended at Count-1.
				if (save_i == 0) {
					m_FallData.Add(new FallData(start_insect_pest_ticks, start_ticks, one_ticks));
					m_FallData[m_FallData.Count-1].m_FallPoint.Add(new FallPoint(can_use_point_index[num]));
				}
				else {
					// An existing group with the same start tick gets the point appended. Example:
					// a second pest with an equal start_insect_pest_ticks lands in the same
					// FallData.
					m_FallData[save_i-1].m_FallPoint.Add(new FallPoint(can_use_point_index[num]));
				}

				// The saved pest counter rises only on a successful queue, in step with the
				// GenerateData entry just added.
				m_SaveData.gen_insect_pest_num ++;
				return true;
			}
		}
		// False covers a null m_GenerateData and the case where every point is already claimed.
		return false;
	}

	/// <summary>
	/// Returns false on every call without reading any state.
	/// </summary>
	private bool CheckApplicationQuit()
	{
		return false;
	}

	// セーブファイルデータチェック
	private static bool CheckSaveData()
	{
		// The cached read-side and write-side copies of the save file are dropped before the read,
		// so the length check below sees only the file just read.
		FileManager.DeleteFsData(FileManager.eFolderR.Save, c_SaveDataName);
		FileManager.DeleteFsData(FileManager.eFolderW.Save, c_SaveDataName);
		
		// Loads the save file from Unity's persistent data path into the read-side Save folder.
		FileManager.Read(FileManager.eAppPath.persistentData, FileManager.eFolderR.Save, c_SaveDataName);
		// A file of 32 bytes or less, including a missing one, is treated as no save: the method
		// resets, saves and reports a first start.
		if(FileManager.GetBinLength(FileManager.eFolderR.Save, c_SaveDataName) > 32)
		{
			// セーブデータ(.bin)のサイズが32byteより大きければ読み込む
			// 変数に、読み込んだセーブデータの外部ファイル(.bin)の内容を全て入れ込む
			byte[] bin_bytes = FileManager.GetBinData(FileManager.eFolderR.Save, c_SaveDataName);
			// セーブデータの構造体型変数の中に、現在のセーブデータの外部ファイル(.bin)の内容を反映する
			if(ReflectSaveData(bin_bytes) == false) {
				// 反映できなかった場合は、セーブデータに初期化(新規)をしたあと、保存する
				InitSaveData();
				// 時間帯チェック(夜モノ用)もあわせて変える
				CalcTimeZone();
				// A file that is present but cannot be applied is replaced with fresh defaults,
				// and CalcTimeZone runs between the reset and the save.
				SaveSaveData();
			}
			else {
				// 時間帯チェック(夜モノ用)
				CalcTimeZone();
			}
			// True means a file longer than 32 bytes existed, even when ReflectSaveData rejected
			// it and defaults were written instead.
			return true;
		}
		// m_IsFirstStarting is set only on this path. A rejected but present file does not count
		// as a first start.
		SingletonMonoBehaviour<SceneManager>.Instance.m_IsFirstStarting = true;
		// セーブデータに初期化(新規)をしたあと、保存する
		InitSaveData();
		// 時間帯チェック(夜モノ用)もあわせて変える
		CalcTimeZone();
		SaveSaveData();
		// False tells the caller no usable-size save file was found and a new one was written.
		return false;
	}

	// セーブデータの初期化
	private static bool InitSaveData()
	{
		// The checksum fields rand and sum and the save counter start at zero for a fresh save.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.version = c_SaveVersion;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rand = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.sum  = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.save_num  = 0;
		
		// プッシュ通知表示
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_tips = 1;
		
		// BGM、SE、音声オンオフ
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_mq   = 1;		// 最新のサウンドか
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_se   = 1;		// SEの有無
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_bgm  = 1;		// BGMの有無
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_master  = 1;	// MASTERの有無
		// SE、声、BGMの出力レベル
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.voice_output_level  = c_VoiceOutputLevel;		// 声
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.se_output_level  = 1.0f;						// SE
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bgm_output_level = 0.5f;						// BGM
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level = 0.5f;						// MASTER
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state = 0;

		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_num  = 100;
		// tips_state is sized from tips_num. The loop counter is a byte, so tips_num must stay
		// below 256 or the loop cannot end.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_state  = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_num];
		for(byte tips_num = 0; tips_num < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_num; tips_num++) {
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_state[tips_num]  = 0;
		}
		
		// 盆栽レベル
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level  = 1;

		// 時間帯
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone  = 0;
		
		// こだまポイント
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point  = 0;
		
		// 個別親密度
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_intimacy = 0;
		
		// 壁紙
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wallpaper  = 0;
		
		// 予約こだまポイント
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point  = 0;
				
		// 初回起動時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fist_stating_ticks = DateTime.Now.Ticks;
		//********************** プレイ中変更するところ
		

		// 経過時間
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.measuring_ticks = 0;

		// 所持スプレー数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_spuit_num = 3;
		// 取得済スプレー
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_spuit = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_spuit_num];
		// Only the first exist_spuit_num spray slots are filled, and slot count reads
		// m_SpuitInfo[count+1], so entry 0 of m_SpuitInfo is never consulted. Example: if
		// m_SpuitInfo[1].m_UnlockId is 0, enable_spuit[0] becomes 1.
		for(byte count = 0; count < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_spuit_num; count++)
		{
			// An unlock id of 0 means the spray is available from the start. Any other id leaves
			// the slot at 0.
			if(SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitInfo[count+1].m_UnlockId == 0) { SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_spuit[count] = 1; }
			else																				   { SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_spuit[count] = 0; }
		}
		// 現在使用スプレー
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_type = 0;
		// スプレーに虫が入った数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_escape_num = 0;
		// スプレーゲージの数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_gauge_num = 0;
		// スプレーセット状態
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_set_type = 0;

		// 発射時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_start_ticks = 0;
		// 発射終了時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_end_ticks = 0;
		// 虫発生開始時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_start_insect_pest_ticks = 0;
		// 虫発生間隔時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_insect_pest_space_ticks = 0;
		// 落下間隔時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_fall_space_ticks = 0;
		// もちふだの開始時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks = 0;
		// もちふだの終了時刻
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_end_ticks = 0;
		
		// 捕まった虫の数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_num = 0;
		// タンクの中の虫の数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_gauge_num = 0;
		
		// カメラセッティング
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_scale_state = 0;
		// Camera fields come from the instance's preset look-at point, zoom-out distance and
		// rotation, so a reset save starts from that default view.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_x   = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraLookAt.x;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y   = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraLookAt.y;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_z   = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraLookAt.z;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance    = SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomOut ;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_x    = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraRotate.x;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_y    = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraRotate.y;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_z    = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraRotate.z;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y_big = 100.0f;//  カメラの注視点(この値が高ければ盆栽UIが見える位置)
		//********************** プレイ中変更するところ

		
		// アイテム情報
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num = 30;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num  = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num];
		// Each item's enable byte holds bit 0 for shop unlocked and bit 1 for creation screen
		// unlocked. Both bits are set in the loop below.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num]; // bit0:ショップ解放  bit1:作成画面解放
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state  = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num];
		for(int count = 0; count < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num; count++)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[count]  = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[count] = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[count] = 0;
		}
		// These two fixed slots are set after the clearing loop so the loop does not overwrite
		// them. Item 0 starts owned and item 23 starts at zero.
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[0]  = 1;		// 最初の1個はゲット済み(コダマ盆栽の購入を済ますまで売り切れ表示にするため)
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[23]  = 0;		// 初期状態で咲いてるのはNG(サクラプーム)
		for(int count = 0; count < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num; count++)
		{
			// An item with both unlock ids at 0 ends with enable_item 3. An item with only
			// m_UnlockId2 at 0 ends with 2. m_ItemInfo must hold at least exist_item_num entries.
			if(SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[count].m_UnlockId1 == 0) { SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[count] |= 1; }
			if(SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[count].m_UnlockId2 == 0) { SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[count] |= 2; }
		}
		
		// 蝶採取器の状態
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_type = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_break_perc = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_capture_num = 0;
		
		// 虫が発生しない期間の情報
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index = 0;

		// レア発生の情報
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index = 0;
		
		// こだま情報
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num = c_ExistGalviroNum;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num   = new Int16[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state= new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num  = new Int16[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.play_galviro_id     = 0;
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.list_start_galviro_index = 0;
		// こだまポイント用
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.add_galviro_point_play_num = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		// こだまのレベル情報
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv = new Int32[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv1 = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv2 = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv3 = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv4 = new byte[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num];
		// The loop bound is c_ExistGalviroNum, which matches the array length because
		// exist_galviro_num was just set from it.
		for(int count = 0; count < c_ExistGalviroNum; count++)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[count]   = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[count]= 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num[count]  = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.add_galviro_point_play_num[count]  = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[count] = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv1[count] = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv2[count] = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv3[count] = 0;
			SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv4[count] = 0;
		}
		// 育っているこだま数(壁に張り付いていない数、発生待ちの状態)
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_num = 0;
		// 発生しているこだま数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_galviro_num = 0;
		// 発生しているこだまの数(現状プラン)
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_galviro_max = 0;
		// 発生している虫の数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_insect_pest_num = 0;
		// 発生している虫の数(現状プラン)
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_insect_pest_max = 0;
		// 発生待ちの数
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_num = 0;
		//発生情報
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_GenerateData != null && SingletonMonoBehaviour<SceneManager>.Instance.m_GenerateData.Count > 0)
		{
			// The decrement followed by the increment leaves generate_num at 0, so each pass
			// removes the head entry until Count reaches 0. Three entries take three passes.
			for(int generate_num = 0; generate_num < SingletonMonoBehaviour<SceneManager>.Instance.m_GenerateData.Count; generate_num--,generate_num++)
			{
				SingletonMonoBehaviour<SceneManager>.Instance.m_GenerateData.RemoveAt(generate_num);
			}
		}
		// 落下予告
		SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_num = 0;
		if(SingletonMonoBehaviour<SceneManager>.Instance.m_FallData != null && SingletonMonoBehaviour<SceneManager>.Instance.m_FallData.Count > 0)
		{
			// The same head-removal pattern empties m_FallData. Each group has its FallPoint list
			// emptied before the group itself is removed.
			for(int fall_num = 0; fall_num < SingletonMonoBehaviour<SceneManager>.Instance.m_FallData.Count; fall_num--,fall_num++)
			{
				if(SingletonMonoBehaviour<SceneManager>.Instance.m_FallData[fall_num].m_FallPoint.Count > 0)
				{
					// point_num stays at 0, so this loop strips the first FallPoint each pass
					// until the list is empty.
					for(int point_num = 0; point_num < SingletonMonoBehaviour<SceneManager>.Instance.m_FallData[fall_num].m_FallPoint.Count; point_num--,point_num++)
					{
						SingletonMonoBehaviour<SceneManager>.Instance.m_FallData[fall_num].m_FallPoint.RemoveAt(point_num);
					}
				}
				// Removes the group now at position 0. The outer loop then tests Count again with
				// fall_num still at 0.
				SingletonMonoBehaviour<SceneManager>.Instance.m_FallData.RemoveAt(fall_num);
			}
		}
		
		// 現在のこだまポイント
		SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;
		// 目標のこだまポイント
		SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point;
		
		// こだまポイントによる貼り付き代カウント数
		CalcChangeGalviroPoint();

		// 現在選択中のこだま
		SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId = CharacterManager.eCharaID.NP01_GALVIRO;
		// 図鑑用選択中のこだま
		SingletonMonoBehaviour<SceneManager>.Instance.m_SelectGalviroId = CharacterManager.eCharaID.Max;
		
		SingletonMonoBehaviour<SceneManager>.Instance.m_EchoID = 0;
		
		// こだま図鑑のスクロールリストの位置
		SingletonMonoBehaviour<SceneManager>.Instance.m_ListGalviroPositionX = 0.0f;

		// ショップの盆栽一覧のスクロールリストのインデックス
		SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopBonsaiIndex = 0;
		// ショップの商品一覧のスクロールリストのインデックス
		SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex = 0;

		// ショップの盆栽一覧のスクロールリストの位置
		SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopBonsaiPositionX = 0.0f;
		// ショップの商品一覧のスクロールリストの位置
		SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX = 0.0f;
		
		// Returns true on every path. CheckSaveData ignores the result.
		return true;
	}
}
