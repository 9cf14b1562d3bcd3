/*
 * Serializes the SceneManager's m_SaveData into a flat byte file, and builds the camera, bonsai
 * and room scenery from saved or fixed values. SaveSaveData walks every saved field in one fixed
 * order and hands each value, with its type, to SetSaveData. SetSaveData appends the value's bytes
 * at a shared offset in a scratch buffer. GetSaveData is the matching reader: it takes one typed
 * value at a time and advances its own offset, and because fields carry no tags, a loader must ask
 * for the same types in the same order. SetCameraParameter applies the saved camera fields in the
 * Cultivate state, while MakeBonsai and MakeRoom turn a time and level into BackGroundManager
 * model ids.
 */
using UnityEngine;
using System.Text;
using System;
using System.Runtime.InteropServices;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {
    // ---------------------------------------------------------------------
    // Private
    // ---------------------------------------------------------------------
    #region Private

    //-------------------------------------
    // SaveData展開用
    //-------------------------------------
    private static bool SaveSaveData()
    {
        // offset is the write cursor and, at the end, the exact byte length of the file; every
        // SetSaveData call below moves it on by the width of the type passed in (byte 1, short 2,
        // int and float 4, long 8).
        int offset = 0;
        // The read-folder and write-folder copies named c_SaveDataName are both deleted before
        // anything is serialized, so the file written at the end of this method is the only one
        // left under that name.
        FileManager.DeleteFsData(FileManager.eFolderR.Save, c_SaveDataName);
        FileManager.DeleteFsData(FileManager.eFolderW.Save, c_SaveDataName);

        // Scratch buffer of c_ImgIndexStart bytes; the whole layout, including every
        // variable-length list, has to fit inside it because SetSaveData indexes it directly.
        byte[] save_buff = new byte[c_ImgIndexStart];
        // The four fixed tag bytes always open the file. If the version check below fails, nothing
        // else is written and the file is exactly 4 bytes long.
        SetSaveData(typeof(byte), (byte)'K', ref save_buff, ref offset);
        SetSaveData(typeof(byte), (byte)'D', ref save_buff, ref offset);
        SetSaveData(typeof(byte), (byte)'M', ref save_buff, ref offset);
        SetSaveData(typeof(byte), (byte)' ', ref save_buff, ref offset);

        // Fields are written only when the in-memory version equals c_SaveVersion; what follows is
        // one fixed sequence, so a reader can parse it only by requesting the same types in the
        // same order.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.version == c_SaveVersion){
            // Version
            SetSaveData(typeof(float), (float)SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.version, ref save_buff, ref offset);

            // Crash Info
            int save_flg = 0;
            // The flag and time slots are always written as zero, 4 bytes for the int and 8 for
            // the long, so the header holds the tag at offsets 0-3, the version at 4-7, the flag
            // at 8-11 and the time at 12-19.
            long save_time = 0;
            SetSaveData(typeof(int), save_flg, ref save_buff, ref offset);
            // After this write offset is 20. The save number that follows is incremented inside
            // m_SaveData before it is stored, so an in-memory count of 41 becomes 42 both in
            // memory and at offsets 20-27.
            SetSaveData(typeof(long), save_time, ref save_buff, ref offset);

            // Save No
            SetSaveData(typeof(long), ++SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.save_num ,ref save_buff, ref offset);

            // Common2
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_tips, ref save_buff, ref offset);
            // The Common2 block is 26 bytes: five byte flags, four float output levels, the int
            // tutorial step and one more byte, taking offset from 28 to 54.
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_mq, ref save_buff, ref offset);
            // Every byte field goes through Convert.ToByte in SetSaveData, so a value outside
            // 0-255 throws OverflowException instead of being truncated.
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_se, ref save_buff, ref offset);
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_bgm, ref save_buff, ref offset);
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_master ,ref save_buff, ref offset);
            // Floats are stored as their four raw IEEE 754 bytes in the order BitConverter
            // produces, so a level such as 0.5 comes back bit for bit.
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.voice_output_level, ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.se_output_level, ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bgm_output_level, ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level, ref save_buff, ref offset);
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step, ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state, ref save_buff, ref offset);

            // Common3
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_num, ref save_buff, ref offset);
            // Length-prefixed list: the tips_num byte written just above is followed by exactly
            // that many tips_state bytes, so tips_state must hold at least tips_num entries; a
            // count of 0 writes only the count byte.
            for (byte i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_num; i++) {
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tips_state[i], ref save_buff, ref offset);
            }

            // Common4
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level ,ref save_buff, ref offset);
            // The fixed part of Common4, from bonsai_level through measuring_ticks, is 34 bytes:
            // two bytes, three ints, one float and two longs.
            SetSaveData(typeof(byte),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.time_zone ,ref save_buff, ref offset);
            SetSaveData(typeof(int),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_point ,ref save_buff, ref offset);
            SetSaveData(typeof(float),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_intimacy ,ref save_buff, ref offset);
            SetSaveData(typeof(int),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wallpaper ,ref save_buff, ref offset);
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point, ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fist_stating_ticks, ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.measuring_ticks, ref save_buff, ref offset);

            // exist_spuit_num is stored as one byte and sets how many enable_spuit bytes follow,
            // one per entry.
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_spuit_num, ref save_buff, ref offset);
            for (byte i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_spuit_num; i++) {
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_spuit[i], ref save_buff, ref offset);
            }
            // After the spuit list come four small fields and seven long tick values, 63 bytes
            // together.
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_type ,ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_escape_num ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_gauge_num ,ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_set_type ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_start_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_end_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_start_insect_pest_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_insect_pest_space_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.spuit_fall_space_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_end_ticks ,ref save_buff, ref offset);

            // The tank count byte is followed by tank_gauge_num before the per-tank records, so a
            // reader must take that float between the count and the list. Each tank record is 17
            // bytes (a byte type plus start and end longs), so 3 tanks add 51 bytes.
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_num ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_gauge_num ,ref save_buff, ref offset);
            for (byte i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_num; i++) {
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_type[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_start_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tank_end_ticks[i] ,ref save_buff, ref offset);
            }

            // The camera block is 33 bytes, one byte state and eight floats; these are the values
            // SetCameraParameter hands to CameraManager when the state is Cultivate.
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_scale_state ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_x ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_z ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_x ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_y ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_z ,ref save_buff, ref offset);
            SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y_big ,ref save_buff, ref offset);

            // exist_item_num is written as a 4-byte int, while each item record that follows is
            // only three bytes, taken from get_item_num, enable_item and item_state at the same
            // index.
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num ,ref save_buff, ref offset);
            for (byte i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num; i++) {
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[i] ,ref save_buff, ref offset);
            }
            // The fixed tail after the item list is 38 bytes: four bytes, one short and four
            // longs.
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_type ,ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_break_perc ,ref save_buff, ref offset);
            // butterfly_net_capture_num passes through Convert.ToInt16, so it must stay within
            // -32768 to 32767 or the write throws.
            SetSaveData(typeof(short), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_capture_num ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks ,ref save_buff, ref offset);
            SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index ,ref save_buff, ref offset);

            // Galviro
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num ,ref save_buff, ref offset);
            // Each galviro record is 14 bytes in a fixed field order (short, byte, short, byte,
            // int, then four new-flag bytes), so 10 entries after the 4-byte count take 140 bytes.
            for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num; i++) {
                SetSaveData(typeof(short), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(short), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_play_num[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.add_galviro_point_play_num[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv1[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv2[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv3[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(byte), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_new_flglv4[i] ,ref save_buff, ref offset);
            }

            // These two ints sit between the galviro list and the grow list and belong to neither
            // count.
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.play_galviro_id ,ref save_buff, ref offset);
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.list_start_galviro_index ,ref save_buff, ref offset);

            // grow_galviro_num prefixes the growing-galviro list; every per-index array read in
            // the loop must be at least that long.
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_num ,ref save_buff, ref offset);
            for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_num; i++) {
                // Each grow record is 68 bytes: nine 4-byte values (ints and floats) and four
                // longs, so 2 entries add 136 bytes.
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_point_index[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_id[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_position_x[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_position_y[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_position_z[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_scale[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_state[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_hp[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_warp_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_warp_tap_num[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_escape_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_born_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.grow_galviro_found_ticks[i] ,ref save_buff, ref offset);
            }
            // The generation counters and limits are four ints, 16 bytes, written however many
            // galviros exist.
            SetSaveData(typeof(int),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_galviro_num ,ref save_buff, ref offset);
            SetSaveData(typeof(int),SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_galviro_max ,ref save_buff, ref offset);
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_insect_pest_num, ref save_buff, ref offset);
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.gen_insect_pest_max, ref save_buff, ref offset);

            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_num ,ref save_buff, ref offset);
            for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_num; i++) {
                // Each waiting-galviro record is 24 bytes: two ints, then four floats for the
                // three position components and the appearance seconds.
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_point_index[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_id[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_position_x[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_position_y[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_position_z[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(float), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.wait_galviro_appearance_sec[i] ,ref save_buff, ref offset);
            }

            // Insect Pest
            SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_num ,ref save_buff, ref offset);
            // Insect pest falls form a two-level list. Each of the fall_num records carries three
            // longs and an int point count, then that many int indices, so it takes 28 + 4 ×
            // fall_point_num[i] bytes: 40 bytes for 3 points.
            for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_num; i++) {
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_start_insect_pest_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_start_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(long), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_one_ticks[i] ,ref save_buff, ref offset);
                SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_point_num[i] ,ref save_buff, ref offset);
                // fall_point_index[i] is a jagged row that must have at least fall_point_num[i]
                // entries; a point count of 0 writes no indices for that fall.
                for (int j = 0; j < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_point_num[i]; j++) {
                    SetSaveData(typeof(int), SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.fall_point_index[i][j] ,ref save_buff, ref offset);
                }
            }
        }

        // Only the first offset bytes of the scratch buffer are copied, so the file holds exactly
        // what was serialized and none of the unused tail of the c_ImgIndexStart-sized buffer.
        byte[] write_buff = new byte[offset];
        for (int i = 0; i < offset; i++) {
            write_buff[i] = save_buff[i];
        }

        // The trimmed buffer is written to the Save folder under the persistent data path.
        FileManager.Write(FileManager.eAppPath.persistentData, FileManager.eFolderW.Save, c_SaveDataName, write_buff, false);

        // true is returned on every path, including the one where the version did not match and
        // only the tag was written.
        return true;
    }

    //-------------------------------------
    private static void SetSaveData(Type type, object data, ref byte[] buff, ref int offset)
    {
        // Type判定
        int size = Marshal.SizeOf(type);

        // The value is written as the given type at buff[offset], and offset then moves on by that
        // type's width. size comes from Marshal.SizeOf and limits how many BitConverter bytes are
        // copied. A type outside the listed branches writes nothing and leaves offset unchanged,
        // and a buff too short for the write throws IndexOutOfRangeException.
        if (type == typeof(byte))
        {
            // Bytes skip BitConverter. Convert.ToByte accepts any boxed numeric value in 0-255, so
            // an int field holding 7 is stored as the single byte 0x07.
            buff[offset++] = Convert.ToByte(data);
        }
        else if (type == typeof(char))
        {
            byte[] tmp = BitConverter.GetBytes(Convert.ToChar(data));
            for (int i = 0; i < size; i++)
            {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(int)) {
            // BitConverter emits the machine's native byte order, so on little-endian hardware the
            // int 258 is stored as 02 01 00 00.
            byte[] tmp = BitConverter.GetBytes(Convert.ToInt32(data));
            for (int i = 0; i < size; i++)
            {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(uint)) {
            byte[] tmp = BitConverter.GetBytes(Convert.ToUInt32(data));
            for (int i = 0; i < size; i++) {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(short)) {
            // Convert.ToInt16 throws OverflowException for values outside the short range instead
            // of wrapping, which bounds every short field in the save.
            byte[] tmp = BitConverter.GetBytes(Convert.ToInt16(data));
            for (int i = 0; i < size; i++) {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(ushort)) {
            byte[] tmp = BitConverter.GetBytes(Convert.ToUInt16(data));
            for (int i = 0; i < size; i++) {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(float)) {
            // A boxed double is converted to float here first, so extra precision is rounded away
            // before the four bytes are taken.
            byte[] tmp = BitConverter.GetBytes(Convert.ToSingle(data));
            for (int i = 0; i < size; i++) {
                buff[offset++] = tmp[i];
            }
        }
        else if (type == typeof(long)) {
            // Longs hold every tick and save-number field and take 8 bytes; on little-endian
            // hardware the value 5 becomes 05 00 00 00 00 00 00 00.
            byte[] tmp = BitConverter.GetBytes(Convert.ToInt64(data));
            for (int i = 0; i < size; i++) {
                buff[offset++] = tmp[i];
            }
        }
    }

    //-------------------------------------
    private static object GetSaveData(Type type, byte[] buff, ref int offset)
    {	
        // Type判定
        int size = Marshal.SizeOf(type);
        // This reader decodes one value of the given type starting at buff[offset] and returns it
        // boxed. Callers must unbox it to exactly the type requested, since a boxed int cannot be
        // unboxed as a long.
        object result;

        // バッファサイズオーバーの場合は0で埋める
        if (buff.Length < offset + size) {
            // When fewer than size bytes remain, offset is not advanced. With a 10-byte buffer and
            // offset 8, a long read returns 0L and leaves offset at 8, yet a following byte read
            // still succeeds at 8. A buffer that ends early therefore loads with its missing
            // trailing fields as zero.
            if (type == typeof(byte)) {
                result = (byte)0;
            }
            else if (type == typeof(char)) {
                result = (char)0;
            }
            else if (type == typeof(int)) {
                result = (int)0;
            }
            else if (type == typeof(uint)) {
                result = (uint)0;
            }
            else if (type == typeof(short)) {
                result = (short)0;
            }
            else if (type == typeof(ushort)) {
                result = (ushort)0;
            }
            else if (type == typeof(float)) {
                result = (float)0;
            }
            else if (type == typeof(long)) {
                result = (long)0;
            }
            else {
                // Any other type falls back to a boxed byte zero.
                result = (byte)0;
            }

            return result;
        }

        // The byte at offset is boxed first. For the byte type that is the final result. For a
        // type not listed below it is also what comes back, while offset still moves by that
        // type's size.
        result = buff[offset];
        if (type != typeof(byte)) {
            byte[] tmp = new byte[size];
            // The value's bytes are copied into an array of exactly size bytes so each
            // BitConverter call decodes from index 0, in the machine's byte order, the same order
            // SetSaveData writes on that platform.
            Buffer.BlockCopy(buff, offset, tmp, 0 , size);

            if (type == typeof(char)) {
                result = BitConverter.ToChar(tmp, 0);
            }
            else if (type == typeof(int)) {
                result = BitConverter.ToInt32(tmp, 0);
            }
            else if (type == typeof(uint)) {
                result = BitConverter.ToUInt32(tmp, 0);
            }
            else if (type == typeof(short)) {
                result = BitConverter.ToInt16(tmp, 0);
            }
            else if (type == typeof(ushort)) {
                result = BitConverter.ToUInt16(tmp, 0);
            }
            else if (type == typeof(float)) {
                result = BitConverter.ToSingle(tmp, 0);
            }
            else if (type == typeof(long)) {
                result = BitConverter.ToInt64(tmp, 0);
            }
        }


        // offset advances only after a read that fits, by the marshalled size: 1 for byte, 2 for
        // short and ushort, 4 for int, uint and float, and 8 for long.
        offset+=size;

        return result;
    }

    //-------------------------------------
    private static void SetCameraParameter(eCameraState camera_state) {
        // Cultivate restores the look-at point, distance and rotation saved in m_SaveData, sets
        // near clip to 20 and takes FOV and far clip from the c_Calc constants. Every other state
        // builds the camera from position (0, 45, 84), rotation (15, 180, 0) and 94, with near
        // clip 10 and far clip 1000.
        switch (camera_state) {
            case eCameraState.Cultivate:
                CameraManager.SetCameraLookAt(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_x,
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y,
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_z);
                CameraManager.SetCameraDistance(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance);
                CameraManager.SetCameraRotate(SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_x,
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_y,
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_z);
                CameraManager.SetCameraFOV(c_CalcCameraFov);
                CameraManager.SetCameraNearClip(20.0f);
                CameraManager.SetCameraFarClip(c_CalcCameraFarClip);
                break;
            // The Echo and default branches issue identical calls, so Echo gets the same fixed
            // camera as any state not listed.
            case eCameraState.Echo:
                CameraManager.CalcCameraParameter(new Vector3(0.0f, 45.0f, 84.0f), new Vector3(15.0f, 180.0f, 0.0f), 94.0f);
                CameraManager.SetCameraFOV(c_VoiceOutputLevel);
                CameraManager.SetCameraNearClip(10.0f);
                CameraManager.SetCameraFarClip(1000.0f);
                break;
            default:
                CameraManager.CalcCameraParameter(new Vector3(0.0f, 45.0f, 84.0f), new Vector3(15.0f, 180.0f, 0.0f), 94.0f);
                CameraManager.SetCameraFOV(c_VoiceOutputLevel);
                CameraManager.SetCameraNearClip(10.0f);
                CameraManager.SetCameraFarClip(1000.0f);
                break;
        }
    }

    //-------------------------------------
    private void MakeBonsai(int time, int level) {
        // ボンサイのIndex
        if (level == 10) {
            // Level 10 is a separate case: time is ignored, background id 0 and bonsai id 37 are
            // used, the bonsai is raised to y 125 and scaled by 4, and the zoom range is set
            // directly to c_SetCameraDistanceBig and 362.
            int time1 = 0;
            int type_index = (int)time1;
            int bonsai_index = 37;
            // The background gets its rotation reset to zero, is turned into a billboard and is
            // fixed to the camera at c_BackGroundFixPosition, the same three calls the regular
            // branch makes.
            BackGroundManager.MakeBackGround((BackGroundManager.eBgID)type_index, 0, true);
            BackGroundManager.SetRotation((BackGroundManager.eBgID)type_index, 0, 0, 0, 0);
            BackGroundManager.SetBillBoard((BackGroundManager.eBgID)type_index, 0, true);
            BackGroundManager.SetCameraFix((BackGroundManager.eBgID)type_index, 0, true, c_BackGroundFixPosition.x, c_BackGroundFixPosition.y, c_BackGroundFixPosition.z);
            BackGroundManager.MakeBackGround((BackGroundManager.eBgID)bonsai_index, 0, true);
            BackGroundManager.SetPosition((BackGroundManager.eBgID)bonsai_index, 0, 0, 125f, 0);
            BackGroundManager.SetScale((BackGroundManager.eBgID)bonsai_index, 0, 4f, 4f, 4f);
            // MakeCollider is called only on the bonsai model, never on the background, in both
            // branches.
            BackGroundManager.MakeCollider((BackGroundManager.eBgID)bonsai_index, 0);
            m_CameraZoomIn = c_SetCameraDistanceBig;
            m_CameraZoomOut = 362f;
        }
        else {
            // Ids are laid out in blocks of ten per time value, so for time 2 and level 9 the
            // background id is 20 and the bonsai id is 29.
            int type_index = time * 10;
            int time2 = (int)type_index;
            int bonsai_index = time*10 + level;

            BackGroundManager.MakeBackGround((BackGroundManager.eBgID)time2, 0, true);
            BackGroundManager.SetRotation((BackGroundManager.eBgID)time2, 0, 0, 0, 0);
            BackGroundManager.SetBillBoard((BackGroundManager.eBgID)time2, 0, true);
            BackGroundManager.SetCameraFix((BackGroundManager.eBgID)time2, 0, true, c_BackGroundFixPosition.x, c_BackGroundFixPosition.y, c_BackGroundFixPosition.z);

            // The regular bonsai sits at the origin with unit scale, unlike the raised,
            // four-times-scaled model of level 10.
            BackGroundManager.MakeBackGround((BackGroundManager.eBgID)bonsai_index, 0, true);
            BackGroundManager.SetPosition((BackGroundManager.eBgID)bonsai_index, 0, 0, 0, 0);
            BackGroundManager.SetScale((BackGroundManager.eBgID)bonsai_index, 0, 1.0f, 1.0f, 1.0f);
            BackGroundManager.MakeCollider((BackGroundManager.eBgID)bonsai_index, 0);

            // ライティングするボンサイ
            // ホタル
            if (time == 2 && level == 9) {
                // Only time 2 with level 9 adds the BONSAI_LIGHT accessory; no other combination
                // creates one here.
                BackGroundManager.MakeAccessory(BackGroundManager.eAccID.BONSAI_LIGHT);
            }

            // ボンサイ情報
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo != null) {
                // m_BonsaiInfo is indexed by level - 1, so level 1 reads entry 0 and level 9 reads
                // entry 8; level must be at least 1 on this path. When m_BonsaiInfo is null,
                // m_CameraZoomIn and m_CameraZoomOut keep whatever values they already had.
                m_CameraZoomIn = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[level - 1].m_ZoomIn;
                m_CameraZoomOut = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[level - 1].m_ZoomOut;
            }
        }
    }

    //------------------------------------
    private void MakeRoom(int time, int level) {
        // 背景
        int time_use = time + 30;
        // Room models follow after c_ExistGalviroNum ids, offset by the level.
        int room_index = level + c_ExistGalviroNum;
        // The background id is time + 30, so time 1 gives id 31; the room model is placed at the
        // origin with unit scale.
        BackGroundManager.MakeBackGround((BackGroundManager.eBgID)time_use, 0, true);
        // Time 2 uses its own background position (9, 4, c_VoiceOutputLevel); every other time
        // puts it at x 0, with c_CalcCameraFov as y and c_VoiceOutputLevel as z.
        if (time == 2) {
            BackGroundManager.SetPosition((BackGroundManager.eBgID)time_use, 0, 9.0f, 4f, c_VoiceOutputLevel);
        }
        else {
            BackGroundManager.SetPosition((BackGroundManager.eBgID)time_use, 0, 0f, c_CalcCameraFov, c_VoiceOutputLevel);
        }
        // Unlike in MakeBonsai, the room background is made a billboard but is not fixed to the
        // camera, has no rotation reset and gets no collider.
        BackGroundManager.SetBillBoard((BackGroundManager.eBgID)time_use, 0, true);

        BackGroundManager.MakeBackGround((BackGroundManager.eBgID)room_index, 0, true);
        BackGroundManager.SetPosition((BackGroundManager.eBgID)room_index, 0, 0f, 0f, 0f);
        BackGroundManager.SetScale((BackGroundManager.eBgID)room_index, 0, 1f, 1f, 1f);

        // ライティングするもの
        // 光る蜘蛛の巣
        if (level == 3) {
            // Only level 3 starts a room animation, and PlayAnimationRoom receives the level
            // itself, not the model id.
            BackGroundManager.PlayAnimationRoom(level);
        }
    }

    #endregion // Private


}
