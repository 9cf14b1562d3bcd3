/*
 * Holds one packed binary image in a process-wide singleton and answers lookups into it.
 * Initialize keeps the caller's buffer by reference and reads the byte-order flag and entry count
 * from the header. FinalizeEx drops the instance so that a later Initialize can take a new buffer.
 * GetSeparateData walks the fixed-size name/offset/size table after the header and copies one
 * entry's bytes out, swapping multi-byte fields through CheckEndian when the file's byte order
 * differs from the host's. GetData, SetData and GetWaveData are stateless helpers that work on any
 * byte array in host byte order.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

// @breif FilePackManager
// @note  データパック関係を管理
internal class FilePackManager
{
    // クラス名
    private const string c_ClassName = "FilePackManager";

    // 名前最大文字数
    private const int c_NameSizeMax = 64;

    // インスタンス管理
    public static FilePackManager s_Instance = null;

    // ヘッダ情報
    private static char[] ID = new char[] { 'F', 'I', 'L', 'E', '_', 'P', 'A', 'C', 'K' };

    // ファイルストリーム
    private FileStream m_FS;

    // パック済みデータ
    private BINDATA m_PackedData;

    // エンディアン
    private byte m_Endian;

    // ボディ数
    private short m_BNum;

    // データ
    public struct BINDATA
    {
        public byte[] m_BinData;
        public string m_FullPath;
        public int m_FileLength;
    };

    // ヘッダ用
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct HEADER
    {
        /// <summary>
        /// Marshaled as 16 bytes under the default ANSI character set. With Pack=4 that puts
        /// m_HSize at byte 16, m_Align at 20, m_Endian at 21 and m_BNum at 22, giving a 24-byte
        /// header.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string m_ID;
        public Int32 m_HSize;
        public byte m_Align;
        public byte m_Endian;
        public Int16 m_BNum;
    };

    // ボディ用
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct BODYINFO
    {
        /// <summary>
        /// The 64 name bytes are followed by m_BOfs at 64 and m_BSize at 68, so each entry takes 72
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_Name;
        public Int32 m_BOfs;
        public Int32 m_BSize;
    };

    // @breif エンディアン取得
    // @note  
    // return エンディアン
    static public byte GetEndian()
    {
        // Without an instance the fixed 77 is returned; otherwise this is the flag read from
        // header byte 21.
        byte endian = 77;
        if (s_Instance != null)
        {
            endian = s_Instance.m_Endian;
        }
        return endian;
    }

    // @breif ボディ数取得
    // @note  
    // return ボディ数
    static public short GetBodyNum()
    {
        // Uses the same fixed 77 fallback; otherwise this is the count read from header bytes
        // 22-23.
        short body_num = 77;
        if (s_Instance != null)
        {
            body_num = s_Instance.m_BNum;
        }
        return body_num;
    }
    // @breif データ取得
    // @note  チェックしていないので取得できるかチェックしておくこと
    // param  index 取得endexバイト目
    // return 指定データ
    static public byte GetBinData(int index)
    {
        // There is no instance or range check, so call this only after Initialize and with an
        // index below GetBinLength.
        return s_Instance.m_PackedData.m_BinData[index];
    }
    // @breif ファイルデータ全体を取得
    // @note  
    // return バイナリデータ
    static public byte[] GetBinData()
    {
        // Returns the stored array itself, so writes through it change what later lookups see.
        return s_Instance.m_PackedData.m_BinData;
    }

    // @breif 初期化
    // @note  
    // param  buff ファイル
    // return 
    static public void Initialize(byte[] buff)
    {
        // Only the first call, or the first after FinalizeEx, takes effect; buffers passed to
        // later calls are ignored.
        if (s_Instance == null)
        {
            // インスタンス作成
            s_Instance = new FilePackManager();
            s_Instance.m_Endian = 0;
            // 全体データ領域格納
            s_Instance.m_BNum = 0;
            s_Instance.m_PackedData.m_BinData = buff;
            // エンディアンチェック
            s_Instance.m_Endian = (byte)CheckEndian(s_Instance.m_PackedData.m_BinData, 21, typeof(byte));
            s_Instance.m_BNum = (short)CheckEndian(s_Instance.m_PackedData.m_BinData, 22, typeof(short));
        }
    }

    // @breif 終了処理
    // @note  
    // param  
    // return 
    static public void FinalizeEx()
    {
        if (s_Instance != null)
        {
            // 終了処理
            s_Instance.Destroy();
            s_Instance = null;
        }
    }

    // @breif 指定データ取得
    // @note  取得できるかチェックしていないので取得できるかチェックしておくこと
    // param  data_name データ名
    // return データ
    static public byte[] GetSeparateData(string data_name)
    {
        // Returns null when Initialize has not run or when no entry name starts with data_name.
        if (s_Instance != null)
        {
            // 返却用
            byte[] buff;
            // ボディインフォのサイズ
            int da_size = Marshal.SizeOf(typeof(FilePackManager.HEADER));
            // ボディのサイズ
            int body_size = Marshal.SizeOf(typeof(FilePackManager.BODYINFO));
            int index = 0;
            // 名前
            byte[] name;
            string str;
            // 文字コード
            Encoding en = Encoding.GetEncoding("utf-16");
            int offset = 0;
            int len = 0;
            // ボディ数分チェック
            for(int i = 0; i < s_Instance.m_BNum; ++i)
            {
                // オフセット
                index = da_size + (body_size * i);
                // Entry i starts at 24 + 72*i. For i = 2 the name spans bytes 168-231, the offset
                // field is at 232 and the size field at 236.
                name = new byte[c_NameSizeMax];
                // 取得
                Buffer.BlockCopy(s_Instance.m_PackedData.m_BinData, index, name, 0, c_NameSizeMax);
                // 変換
                str = en.GetString(name);
                // This is a prefix test over the 32 decoded characters, trailing NULs included,
                // and the first entry whose name begins with data_name wins. So "se" returns
                // "se_01" if that entry comes first, and an empty data_name matches entry 0.
                if (str.IndexOf(data_name) == 0)
                {
                    // Both fields are absolute positions in the whole image, swapped according to
                    // the header flag. BlockCopy throws if offset plus size runs past the end of
                    // the image.
                    offset = (int)CheckEndian(s_Instance.m_PackedData.m_BinData, index + c_NameSizeMax, typeof(Int32));
                    len = (int)CheckEndian(s_Instance.m_PackedData.m_BinData, index + c_NameSizeMax + 4, typeof(Int32));
                    buff = new byte[len];
                    Buffer.BlockCopy(s_Instance.m_PackedData.m_BinData, offset, buff, 0, len);
                    return buff;
                }
            }
        }
        return null;
    }

    // @breif ファイル全体の長さを取得
    // @note  
    // param  
    // return ファイル長返却
    static public int GetBinLength()
    {
        if(s_Instance != null)
        {
            return s_Instance.m_PackedData.m_BinData.Length;
        }
        return 0;
    }

    // @breif 破棄
    // @note  
    // param  
    // return 
    private void Destroy()
    {
    }

    // LitteEndian->BigEndian		Reverse	true
    // LitteEndian->LitteEndian	Reverse false
    // BigEndian->LitteEndian		Reverse	true
    // BigEndian->BigEndian		Reverse false

    // @breif データチェック
    // @note  Endianをチェックして返す
    // param  buff データ
    // param  offset データエンディアンチェックオフセット
    // param  type データ型
    // return 格納データ
    private static object CheckEndian(byte[] buff, int offset, Type type)
    {
        bool reserve = false;
        // Preset to the single byte at offset. This is what is returned for byte requests, when no
        // instance exists, and for types the chain below does not name.
        object ret = buff[offset];
        if (s_Instance != null)
        {
            if (type == typeof(byte))
            {
                return ret;
            }
            // Flag 0 marks big-endian data and flag 1 little-endian; bytes are reversed only when
            // that disagrees with the host, and any other flag leaves them as stored. Example: int
            // bytes 00 00 01 00 with flag 0 on a little-endian host reverse to 00 01 00 00 and
            // read as 256.
            if (BitConverter.IsLittleEndian)
            {
                if (s_Instance.m_Endian == 0)
                {
                    reserve = true;
                }
            }
            else
            {
                if (s_Instance.m_Endian == 1)
                {
                    reserve = true;
                }
            }
            byte[] _tmp;
            // sizeof gives char the two bytes BitConverter.ToChar needs, whereas Marshal.SizeOf
            // reports its one-byte marshaled size.
            int size = (type == typeof(char)) ? sizeof(char) : Marshal.SizeOf(type);
            _tmp = new byte[size];
            Buffer.BlockCopy(buff, offset, _tmp, 0, size);
            if (reserve)
            {
                Array.Reverse(_tmp, 0, size);
            }
            if (type == typeof(char))
            {
                ret = BitConverter.ToChar(_tmp, 0);
            }
            else if (type == typeof(int))
            {
                ret = BitConverter.ToInt32(_tmp, 0);
            }
            else if (type == typeof(uint))
            {
                ret = BitConverter.ToUInt32(_tmp, 0);
            }
            else if (type == typeof(short))
            {
                ret = BitConverter.ToInt16(_tmp, 0);
            }
            else if (type == typeof(ushort))
            {
                ret = BitConverter.ToUInt16(_tmp, 0);
            }
            else if (type == typeof(float))
            {
                ret = BitConverter.ToSingle(_tmp, 0);
            }
        }
        return ret;
    }

    // @breif データ取得
    // @note  
    // param  type データ型
    // param  buff データ
    // param  offset オフセット加算
    // param  byte_num 文字列数
    // return 格納データ
    static public object GetData(Type type, byte[] buff, ref int offset, int byte_num = 1)
    {
        byte[] _tmp = null;
        object ret = null;
        int size = (type == typeof(char)) ? sizeof(char) : Marshal.SizeOf(type);
        if (type == typeof(byte))
        {
            // For byte requests, byte_num sets how many bytes come back as a byte[].
            size = byte_num;
        }
        // 格納データの超チェック
        if (buff.Length < offset + size)
        {
            // 格納データの超の場合
            if (type == typeof(byte))
            {
                _tmp = new byte[1];
                _tmp[0] = 0;
                ret = _tmp;
            }
            else if (type == typeof(char))
            {
                ret = '\0';
            }
            else if (type == typeof(int))
            {
                ret = 0;
            }
            else if (type == typeof(uint))
            {
                ret = 0u;
            }
            else if (type == typeof(short))
            {
                ret = (short)0;
            }
            else if (type == typeof(ushort))
            {
                ret = (ushort)0;
            }
            else if (type == typeof(float))
            {
                ret = 0f;
            }
            else if (type == typeof(long))
            {
                ret = 0L;
            }
            else
            {
                _tmp = new byte[1];
                _tmp[0] = 0;
                ret = _tmp;
            }
            // When the value would run out of range, a typed zero is returned and offset is not
            // advanced. Example: a 10-byte buffer with offset 8 and type int needs bytes 8-11, so
            // 0 comes back with offset still 8. Byte requests get a one-element zero array
            // whatever byte_num was.
            return ret;
        }
        // Stays as the first byte for types the chain below does not name, though offset still
        // moves on by their size.
        ret = buff[offset];
        if (type != typeof(byte))
        {
            // No byte swap happens here, unlike in CheckEndian.
            _tmp = new byte[size];
            Buffer.BlockCopy(buff, offset, _tmp, 0, size);
            if (type == typeof(char))
            {
                ret = BitConverter.ToChar(_tmp, 0);
            }
            else if (type == typeof(int))
            {
                ret = BitConverter.ToInt32(_tmp, 0);
            }
            else if (type == typeof(uint))
            {
                ret = BitConverter.ToUInt32(_tmp, 0);
            }
            else if (type == typeof(short))
            {
                ret = BitConverter.ToInt16(_tmp, 0);
            }
            else if (type == typeof(ushort))
            {
                ret = BitConverter.ToUInt16(_tmp, 0);
            }
            else if (type == typeof(float))
            {
                ret = BitConverter.ToSingle(_tmp, 0);
            }
            else if (type == typeof(long))
            {
                ret = BitConverter.ToInt64(_tmp, 0);
            }
        }
        else
        {
            _tmp = new byte[size];
            for(int i = 0; i < size; ++i)
            {
                _tmp[i] = buff[offset + i];
            }
            ret = _tmp;
        }
        // Advances the caller's cursor so that consecutive calls read consecutive fields.
        offset += size;
        return ret;
    }
    
    // @breif 波形データ取得
    // @note  
    // param  type データ型
    // param  buff パックデータ
    // param  data 格納先
    // param  data_length データ数
    // return 
    static public void GetWaveData(Type type, byte[] buff, ref float[] data, int data_length)
    {
        byte[] sub = null;
        int sub_length = Marshal.SizeOf(type);
        // Samples are read from the start of buff into data, which must already hold data_length
        // elements. Types other than byte and short leave data untouched.
        int index = 0;
         
        if (type == typeof(byte))
        {
            for (int i = 0; i < data_length; ++i)
            {
                // Unsigned bytes are centred on 128: 0 gives -1, 128 gives 0, and 255 gives about
                // 0.992.
                data[i] = (buff[i] - 128f) / 128f;
            }
        }
        else if (type == typeof(short))
        {
            sub = new byte[sub_length];
            for (int i = 0; i < data_length; ++i)
            {
                Buffer.BlockCopy(buff, index, sub, 0, sub_length);
                // Signed 16-bit values are read in host byte order: -32768 gives -1 and 32767
                // gives about 0.99997.
                data[i] = BitConverter.ToInt16(sub, 0) / 32768f;
                index += sub_length;
            }
        }
    }

    // @breif データ格納
    // @note  
    // param  type データ型
    // param  data 格納する値
    // param  buff 格納先データ
    // param  offset 現データ
    // return 
    static public void SetData(Type type, object data, ref byte[] buff, ref int offset)
    {
        byte[] _tmp;
        // Each branch writes the value's host-order bytes at offset and advances offset past them.
        // buff is not grown, so it must already have room; a type not named below writes nothing.
        int size = (type == typeof(char)) ? sizeof(char) : Marshal.SizeOf(type);

        // 格納
        if (type == typeof(byte))
        {
            buff[offset++] = Convert.ToByte(data);
        }
        else if (type == typeof(char))
        {
            _tmp = BitConverter.GetBytes(Convert.ToChar(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(int))
        {
            _tmp = BitConverter.GetBytes(Convert.ToInt32(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(uint))
        {
            _tmp = BitConverter.GetBytes(Convert.ToUInt32(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(short))
        {
            _tmp = BitConverter.GetBytes(Convert.ToInt16(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(ushort))
        {
            _tmp = BitConverter.GetBytes(Convert.ToUInt16(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(float))
        {
            _tmp = BitConverter.GetBytes(Convert.ToSingle(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
        else if (type == typeof(long))
        {
            _tmp = BitConverter.GetBytes(Convert.ToInt64(data));
            for (int i = 0; i < size; ++i)
            {
                buff[offset++] = _tmp[i];
            }
        }
    }

}
