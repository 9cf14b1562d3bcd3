/*
 * Parses a binary save buffer into the singleton's m_SaveData, then rebuilds the runtime lists
 * that mirror parts of it. ReflectSaveData walks the buffer with one cursor, data_idx, and passes
 * it by ref to GetSaveData for every field. The order of the reads is therefore the file layout,
 * and inserting, removing or reordering any read shifts every field after it. Counted sections
 * read a count first, size their arrays from it and then read that many records. After the tank,
 * waiting-galviro and falling-item sections, m_TankData, m_GenerateData and m_FallData are emptied
 * and refilled from the new arrays. The method ends by setting up galviro point state and checking
 * item effect ticks.
 */
using UnityEngine;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {
	/// <summary>
	/// Returns true only when the four header bytes match, the version lies in 0.01 to 10 and is
	/// either current or one of three known older versions, and every section has been read. If it
	/// returns false after the header check, fields read so far, including version, remain written
	/// to m_SaveData. A null buffer, or one shorter than four bytes, throws at the header check.
	/// Versions above c_SaveVersion but not above 10 take no upsave branch and are read with the
	/// current layout.
	/// </summary>
	private static bool ReflectSaveData(byte[] save_data)
	{
		// This is the single read cursor shared by every GetSaveData call. It starts at the first
		// header byte and ends just after the last falling-item point index.
		int data_idx = 0;

		// 確認文字が違ったら終了
		if(save_data[data_idx++] == 'K'
		&& save_data[data_idx++] == 'D'
		&& save_data[data_idx++] == 'M'
		&& save_data[data_idx++] == ' ') {
			// セーブバージョン取得
			Instance.m_SaveData.version = (float)GetSaveData(typeof(float), save_data, ref data_idx);
			// バージョンが設定外の値なら終了
			if(Instance.m_SaveData.version < 0.01f
			|| Instance.m_SaveData.version > 10f) {
				// For example, a stored version of 0.005 or 12.5 ends the method here, and nothing
				// else is read.
				return false;
			}
			// 最新セーブバージョンでなければ
			bool is_ver031_upsave = false;
			bool is_ver032_upsave = false;
			bool is_ver033_upsave = false;
			// Only versions below c_SaveVersion are checked against the known older ones. Each
			// match rewrites version to c_SaveVersion and sets one flag, which later sections use
			// to replace or rebuild values read in the old form.
			if(Instance.m_SaveData.version < c_SaveVersion) {
				// is_proper stays false when an older version matches none of the three constants,
				// and that rejects the whole buffer.
				bool is_proper = false;
				// 既知の旧セーブバージョンならアップセーブ
				if(Instance.m_SaveData.version == c_SaveVersion031) {
					// version is rewritten in m_SaveData itself, so the loaded data is tagged with
					// the current version from here on.
					Instance.m_SaveData.version = c_SaveVersion;
					is_ver031_upsave = true;
					is_proper = true;
				}
				if(Instance.m_SaveData.version == c_SaveVersion032) {
					Instance.m_SaveData.version = c_SaveVersion;
					is_ver032_upsave = true;
					is_proper = true;
				}
				if(Instance.m_SaveData.version == c_SaveVersion033) {
					Instance.m_SaveData.version = c_SaveVersion;
					is_ver033_upsave = true;
					is_proper = true;
				}

				// 未知のセーブバージョンなので終了
				if(is_proper == false) {
					return false;
				}
			}

			// 外部セーブには見られない項目
			Instance.m_SaveData.rand 				= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.sum 				= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.save_num 			= (long)GetSaveData(typeof(long), save_data, ref data_idx);

			// 設定
			Instance.m_SaveData.enable_tips 		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.enable_mq 			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.enable_se 			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.enable_bgm 			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.enable_master 		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.voice_output_level 	= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.se_output_level 	= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.bgm_output_level 	= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.master_output_level = (float)GetSaveData(typeof(float), save_data, ref data_idx);
			// For 0.32 and 0.33 saves, the three stored levels are still read so data_idx stays
			// aligned, then they are replaced with 1.0, 0.5 and 0.5. voice_output_level keeps its
			// stored value in every case.
			if(is_ver032_upsave) {
				Instance.m_SaveData.se_output_level  = 1.0f;
				Instance.m_SaveData.bgm_output_level = 0.5f;
				Instance.m_SaveData.master_output_level = 0.5f;
			}
			if(is_ver033_upsave) {
				Instance.m_SaveData.se_output_level  = 1.0f;
				Instance.m_SaveData.bgm_output_level = 0.5f;
				Instance.m_SaveData.master_output_level = 0.5f;
			}

			// ゲーム
			Instance.m_SaveData.tutorial_step 		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.review_state 		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.tips_num			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			// tips_num is a byte, so at most 255 tip states follow. For example, tips_num 3
			// consumes the next three bytes, while 0 leaves an empty array and reads nothing.
			Instance.m_SaveData.tips_state			= new byte[Instance.m_SaveData.tips_num];
			for(byte i=0; i<Instance.m_SaveData.tips_num; i++) {
				Instance.m_SaveData.tips_state[i] = (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			}

			// しおり
			Instance.m_SaveData.bonsai_level		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.time_zone			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.galviro_point		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.galviro_intimacy		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.wallpaper 			= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.reserve_galviro_point= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.fist_stating_ticks	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.measuring_ticks		= (long)GetSaveData(typeof(long), save_data, ref data_idx);

			// 霧吹き
			Instance.m_SaveData.exist_spuit_num		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			// enable_spuit holds one byte per entry counted by exist_spuit_num, and these bytes
			// are read directly after the count.
			Instance.m_SaveData.enable_spuit		= new byte[Instance.m_SaveData.exist_spuit_num];
			for(byte i=0; i<Instance.m_SaveData.exist_spuit_num; i++) {
				Instance.m_SaveData.enable_spuit[i]	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			}
			Instance.m_SaveData.spuit_type			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.spuit_escape_num	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.spuit_gauge_num		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.spuit_set_type		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.spuit_start_ticks	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.spuit_end_ticks		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.spuit_start_insect_pest_ticks = (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.spuit_insect_pest_space_ticks = (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.spuit_fall_space_ticks		  = (long)GetSaveData(typeof(long), save_data, ref data_idx);

			// モチ
			Instance.m_SaveData.moti_start_ticks	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.moti_end_ticks		= (long)GetSaveData(typeof(long), save_data, ref data_idx);

			// タンク
			Instance.m_SaveData.tank_num			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			// tank_gauge_num sits between the count and the records, so the per-tank data begins
			// one float after tank_num.
			Instance.m_SaveData.tank_gauge_num		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.tank_type			= new byte[Instance.m_SaveData.tank_num];
			Instance.m_SaveData.tank_start_ticks	= new long[Instance.m_SaveData.tank_num];
			Instance.m_SaveData.tank_end_ticks		= new long[Instance.m_SaveData.tank_num];
			// Each tank record is read as type, start ticks and end ticks, and fills the three
			// parallel arrays at the same index.
			for(byte i=0; i<Instance.m_SaveData.tank_num; i++){
				Instance.m_SaveData.tank_type[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.tank_start_ticks[i]	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.tank_end_ticks[i]	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			}
			// m_TankData is cleared before refilling. Each RemoveAt(i) is followed by i--, which
			// puts the index back to 0, so the loop keeps removing the first element until the
			// list is empty.
			if (Instance.m_TankData != null) {
				if (Instance.m_TankData.Count > 0) {
					for(int i=0; i<Instance.m_TankData.Count; i++) {
						Instance.m_TankData.RemoveAt(i);
						i--;
					}
				}
			}
			// One TankData is built per saved tank, in saved order, with the stored type byte cast
			// to eTankType.
			for(int i=0; i<Instance.m_SaveData.tank_num; i++){
				Instance.m_TankData.Add(new TankData((eTankType)Instance.m_SaveData.tank_type[i],
													  Instance.m_SaveData.tank_start_ticks[i],
													  Instance.m_SaveData.tank_end_ticks[i]
													  ));
			}

			// カメラ
			Instance.m_SaveData.cam_scale_state		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.cam_look_at_x		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_look_at_y		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_look_at_z		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_distance		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_rotate_x		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_rotate_y		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_rotate_z		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			Instance.m_SaveData.cam_look_at_y_big	= (float)GetSaveData(typeof(float), save_data, ref data_idx);

			// アイテム
			Instance.m_SaveData.exist_item_num		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.get_item_num		= new byte[Instance.m_SaveData.exist_item_num];
			Instance.m_SaveData.enable_item			= new byte[Instance.m_SaveData.exist_item_num];
			Instance.m_SaveData.item_state			= new byte[Instance.m_SaveData.exist_item_num];
			for(byte i=0; i<Instance.m_SaveData.exist_item_num; i++){
				Instance.m_SaveData.get_item_num[i]	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.enable_item[i]	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.item_state[i]	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			}

			// For 0.31 saves, the enable and state bytes are read only to move data_idx forward,
			// then set to 0 for every item. get_item_num keeps its stored values.
			if (is_ver031_upsave) {
				for (byte i=0; i<Instance.m_SaveData.exist_item_num; i++){
					Instance.m_SaveData.enable_item[i]	= 0;
					Instance.m_SaveData.item_state[i]	= 0;
				}
			}

			// 虫あみ
			Instance.m_SaveData.butterfly_net_type			= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.butterfly_net_break_perc	= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			Instance.m_SaveData.butterfly_net_capture_num	= (short)GetSaveData(typeof(short), save_data, ref data_idx);

			// 特に害虫出ない時間帯は歩行型コダマ
			Instance.m_SaveData.no_insect_pest_start_ticks	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.no_insect_pest_end_ticks	= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.no_insect_pest_index		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);

			// レアモード
			Instance.m_SaveData.rare_start_ticks		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.rare_end_ticks			= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			Instance.m_SaveData.rare_index				= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);


			// コダマ
			Instance.m_SaveData.exist_galviro_num		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.get_galviro_num			= new short[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_book_state		= new byte[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_play_num			= new short[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.add_galviro_point_play_num = new byte[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_lv				= new int[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_new_flglv1		= new byte[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_new_flglv2		= new byte[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_new_flglv3		= new byte[Instance.m_SaveData.exist_galviro_num];
			Instance.m_SaveData.galviro_new_flglv4		= new byte[Instance.m_SaveData.exist_galviro_num];
			// Each galviro record is 15 bytes wide: short, byte, short, byte, int, then four flag
			// bytes. All nine arrays share exist_galviro_num.
			for(int i=0; i<Instance.m_SaveData.exist_galviro_num; i++){
				Instance.m_SaveData.get_galviro_num[i]			= (short)GetSaveData(typeof(short), save_data, ref data_idx);
				Instance.m_SaveData.galviro_book_state[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.galviro_play_num[i]			= (short)GetSaveData(typeof(short), save_data, ref data_idx);
				Instance.m_SaveData.add_galviro_point_play_num[i]= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.galviro_lv[i]				= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.galviro_new_flglv1[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.galviro_new_flglv2[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.galviro_new_flglv3[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
				Instance.m_SaveData.galviro_new_flglv4[i]		= (byte)GetSaveData(typeof(byte), save_data, ref data_idx);
			}
			// These two ints follow the per-galviro records and are read before the 0.31 rebuild
			// below. That rebuild only touches arrays that are already filled, so it does not move
			// data_idx.
			Instance.m_SaveData.play_galviro_id			= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.list_start_galviro_index	= (int)GetSaveData(typeof(int), save_data, ref data_idx);

			// For 0.31 saves the book state is worked out again from the count of each galviro
			// caught. For example, get_galviro_num {0, 3, 1} gives galviro_book_state {0, 1, 1}.
			if (is_ver031_upsave) {
				for(int i=0; i<Instance.m_SaveData.exist_galviro_num; i++){
					if (Instance.m_SaveData.get_galviro_num[i] == 0) {
						Instance.m_SaveData.galviro_book_state[i] = 0;
					} else {
						Instance.m_SaveData.galviro_book_state[i] = 1;
					}
				}
			}

			// 成長中のコダマ
			Instance.m_SaveData.grow_galviro_num						= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.grow_galviro_point_index				= new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_id						= new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_x				= new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_y				= new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_z				= new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_scale					= new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_state					= new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_hp						= new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_warp_ticks				= new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_warp_tap_num			= new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_escape_ticks			= new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_born_ticks				= new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_found_ticks				= new long[Instance.m_SaveData.grow_galviro_num];
			// Each growing-galviro record is 52 bytes: the ints, floats and longs in exactly this
			// order. Changing the order moves every field that follows.
			for(int i=0; i<Instance.m_SaveData.grow_galviro_num; i++){
				Instance.m_SaveData.grow_galviro_point_index[i]		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_id[i]				= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_position_x[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_position_y[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_position_z[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_scale[i]			= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_state[i]			= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_hp[i]				= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_warp_ticks[i]		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_warp_tap_num[i]		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_escape_ticks[i]		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_born_ticks[i]		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.grow_galviro_found_ticks[i]		= (long)GetSaveData(typeof(long), save_data, ref data_idx);
			}
			// These four generation counters follow the growing records. They are kept only in
			// m_SaveData, and no runtime list is rebuilt from them.
			Instance.m_SaveData.gen_galviro_num					= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.gen_galviro_max					= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.gen_insect_pest_num				= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.gen_insect_pest_max				= (int)GetSaveData(typeof(int), save_data, ref data_idx);

			// 再生待機中のコダマ
			Instance.m_SaveData.wait_galviro_num						= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.wait_galviro_point_index				= new int[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_id						= new int[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_x				= new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_y				= new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_z				= new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_appearance_sec			= new float[Instance.m_SaveData.wait_galviro_num];
			for(int i=0; i<Instance.m_SaveData.wait_galviro_num; i++){
				Instance.m_SaveData.wait_galviro_point_index[i]		= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.wait_galviro_id[i]				= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				Instance.m_SaveData.wait_galviro_position_x[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.wait_galviro_position_y[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.wait_galviro_position_z[i]		= (float)GetSaveData(typeof(float), save_data, ref data_idx);
				Instance.m_SaveData.wait_galviro_appearance_sec[i]	= (float)GetSaveData(typeof(float), save_data, ref data_idx);
			}
			// m_GenerateData is emptied in the same way as m_TankData before it is refilled from
			// the waiting arrays.
			if (Instance.m_GenerateData != null) {
				if (Instance.m_GenerateData.Count > 0) {
					for(int i=0; i<Instance.m_GenerateData.Count; i++) {
						Instance.m_GenerateData.RemoveAt(i);
						i--;
					}
				}
			}
			for(int i=0; i<Instance.m_SaveData.wait_galviro_num; i++){
				// The saved x, y and z become the first Vector3. The second Vector3 is always
				// passed as zero, because no value for it is stored.
				Instance.m_GenerateData.Add(new GenerateData(
					Instance.m_SaveData.wait_galviro_point_index[i],
					Instance.m_SaveData.wait_galviro_id[i],
					new Vector3(
						Instance.m_SaveData.wait_galviro_position_x[i],
						Instance.m_SaveData.wait_galviro_position_y[i],
						Instance.m_SaveData.wait_galviro_position_z[i]),
					new Vector3(0, 0, 0),
					Instance.m_SaveData.wait_galviro_appearance_sec[i])
				);
			}

			// おちてるアイテム
			Instance.m_SaveData.fall_num					= (int)GetSaveData(typeof(int), save_data, ref data_idx);
			Instance.m_SaveData.fall_start_insect_pest_ticks= new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_start_ticks			= new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_one_ticks				= new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_point_num				= new int[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_point_index			= new int[Instance.m_SaveData.fall_num][];
			for(int i=0; i<Instance.m_SaveData.fall_num; i++){
				Instance.m_SaveData.fall_start_insect_pest_ticks[i]= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.fall_start_ticks[i]			= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.fall_one_ticks[i]			= (long)GetSaveData(typeof(long), save_data, ref data_idx);
				Instance.m_SaveData.fall_point_num[i]			= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				// Each inner array is sized from the count just read, so an item's indexes follow
				// its own header directly, before the next item begins.
				Instance.m_SaveData.fall_point_index[i] 		= new int[Instance.m_SaveData.fall_point_num[i]];
				for(int j=0; j<Instance.m_SaveData.fall_point_num[i]; j++){
					Instance.m_SaveData.fall_point_index[i][j] 	= (int)GetSaveData(typeof(int), save_data, ref data_idx);
				}
			}
			// Each FallData has its m_FallPoint list emptied before the entry itself is removed.
			// The j-- and i-- steps hold both loops at index 0 until their lists are empty.
			if (Instance.m_FallData != null) {
				if (Instance.m_FallData.Count > 0) {
					for(int i=0; i<Instance.m_FallData.Count; i++) {
						if (Instance.m_FallData[i].m_FallPoint.Count > 0) {
							for (int j=0; j<Instance.m_FallData[i].m_FallPoint.Count; j++) {
								Instance.m_FallData[i].m_FallPoint.RemoveAt(j);
								j--;
							}
						}
						Instance.m_FallData.RemoveAt(i);
						i--;
					}
				}
			}
			for(int i=0; i<Instance.m_SaveData.fall_num; i++){
				Instance.m_FallData.Add(new FallData(
					Instance.m_SaveData.fall_start_insect_pest_ticks[i],
					Instance.m_SaveData.fall_start_ticks[i],
					Instance.m_SaveData.fall_one_ticks[i]
				));
				// Points attach to m_FallData[Count-1], the entry just added, so each set of
				// points lands on the item it was read for.
				for(int j=0; j<Instance.m_SaveData.fall_point_num[i]; j++){
					Instance.m_FallData[Instance.m_FallData.Count-1].m_FallPoint.Add(
						new FallPoint(Instance.m_SaveData.fall_point_index[i][j])
					);
				}
			}

			// 前回の終了時に捕まえたコダマ数のポイントを表示し、捕まえたコダマの計算をし直す
			Instance.m_NowGalviroPoint = Instance.m_SaveData.galviro_point;
			Instance.m_TargetGalviroPoint = Instance.m_SaveData.galviro_point;
			CalcChangeGalviroPoint();

			// アイテムの効果時間を確認しておく
			CheckItemEffectTicks();

			// Reaching this line means every section was read in order. data_idx is never compared
			// with the buffer length, so any bytes after the last falling-item point are left
			// unread.
			return true;
		}
		// This is reached only when one of the four header bytes does not match. In that case no
		// field of m_SaveData has been written.
		return false;
	}
}
