/*
 * Loads a binary table file, either from FilePackManager's packed data or from a file under the
 * streaming assets folder, and turns it into an array of TBody structs. The bytes are parsed in
 * three stages that share m_BinData and m_Buffer. First a BinaryData_HEADER at offset 0, then one
 * BinaryData_BODYINFO chosen by index from the table after the header, then m_DataNum records
 * starting at that entry's m_BOfs. Each stage copies its bytes into m_Buffer, byte-swaps
 * multi-byte numeric fields in CheckEndian when the file's byte order differs from the machine's,
 * and marshals the bytes into the struct through unmanaged memory. The header is loaded by the
 * constructor or by the first CheckHeaderID or Read, and GetData and GetDataNum reflect only the
 * last Read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using UnityEngine;

// -----------------------------------
// バイナリデータ管理クラス
// -----------------------------------
class BinaryManager<TBody>
{
	
	//============================================================
	// 定数
	private const string	c_ClassName			= "BinaryManager";								// クラス名
	/// <summary>
	/// Byte index inside the raw header bytes where CheckEndian reads the file's byte-order flag,
	/// used only before m_Header has been decoded.
	/// </summary>
	private const int		c_EndianOffset		= 21;											// エンディアン位置
	//============================================================
	
	private FileStream		m_FS				= null;      		// FileStreamオブジェクト
	private byte[]			m_Buffer			= null;      		// バッファ
	/// <summary>
	/// Whole file contents; every offset used by Read indexes into this array.
	/// </summary>
	private byte[]			m_BinData			= null;      		// Binデータ
	private string			m_FullPath			= null;      		// バイナリデータのフルパス
	/// <summary>
	/// Once true, CheckHeaderID and Read stop reopening the file, and CheckEndian takes the byte
	/// order from m_Header instead of the raw buffer.
	/// </summary>
	private bool			m_ExistData			= false;			// バイナリデータ有無
	/// <summary>
	/// Record count from the last Read; reset to 0 at the start of each Read.
	/// </summary>
	private int				m_DataNum			= 0;				// データ数
	private int				m_FileLength		= 0;				// バイナリファイルサイズ
	
	private BinaryData_HEADER   m_Header;     						// ヘッダー
	private BinaryData_BODYINFO m_BodyInfo;   						// Body情報
	/// <summary>
	/// Records decoded by Read; it is not cleared when a Read fails, so it keeps what an earlier
	/// Read produced.
	/// </summary>
	public TBody[] 				m_Body		= null;					// Body
	
	// ========================================
	/*
	 * コンストラクタ
	 */
	public BinaryManager(string bin_file_name , bool use_fpk = true, string folder = "/Bin/")
	{
		// Used only when data must come from disk, that is when use_fpk is false or the packed
		// data was empty.
		m_FullPath			= Application.streamingAssetsPath + folder + bin_file_name ;
		m_ExistData			= false;
		m_DataNum			= 0;

		if (use_fpk)
		{
		// Packed path: the whole file comes from FilePackManager, and the header is decoded here
		// instead of on first use.
		m_BinData = FilePackManager.GetSeparateData(bin_file_name);
		m_FileLength = m_BinData.Length;
		
		// With empty packed data m_ExistData stays false, so CheckHeaderID and Read fall back to
		// reading m_FullPath.
		if (m_FileLength > 0)
		{
			try
			{
				// ヘッダー読み込み
				int size = Marshal.SizeOf(typeof(BinaryData_HEADER));
				m_Buffer = new byte[size];
				Buffer.BlockCopy(m_BinData, 0, m_Buffer, 0, size);
				
				// エンディアン
				Type type = m_Header.GetType();
				// m_ExistData is still false here, so CheckEndian reads the byte-order flag at
				// c_EndianOffset of these raw bytes.
				CheckEndian(ref m_Buffer, type);

				// m_HeaderにByte配列からデータ代入
				IntPtr pBuffer = Marshal.AllocHGlobal(size);
				// The finally block frees the unmanaged copy even when PtrToStructure throws.
				try
				{
					Marshal.Copy(m_Buffer, 0, pBuffer, size);
					m_Header = (BinaryData_HEADER)Marshal.PtrToStructure(pBuffer, typeof(BinaryData_HEADER));
				}
				finally
				{
					if ( pBuffer != IntPtr.Zero )
					{
						Marshal.FreeHGlobal(pBuffer);
					}
				}
			}
			catch (Exception e)
			{
				DebugManager.DBE(e, c_ClassName);
			}
			
			// Set even when the header decoding above threw, so later calls work with whatever
			// m_Header holds.
			m_ExistData = true;
		}
		}
	}
	
	// ========================================
	/*
	 * チェック
	 */
	public bool CheckHeaderID(char[] id)
	{
		bool chk = true;
		
		try
		{
			// Disk path: loads the whole file and decodes the header the same way as the
			// constructor; skipped once data is loaded.
			if ( !m_ExistData )
			{
				// ファイルオープン
				using (FileStream fs = m_FS = File.OpenRead(m_FullPath))
				{
					// バイナリデータ文のバッファを確保
					m_FileLength = (int)m_FS.Length;
					m_BinData = new byte[m_FileLength];
					m_FS.Read(m_BinData, 0, m_FileLength);
					
					// ヘッダー読み込み
					int size = Marshal.SizeOf(typeof(BinaryData_HEADER));
					m_Buffer = new byte[size];
					Buffer.BlockCopy(m_BinData, 0, m_Buffer, 0, size);
					
					// エンディアン
					Type type = m_Header.GetType();
					CheckEndian(ref m_Buffer, type);
			
					// m_HeaderにByte配列からデータ代入
					IntPtr pBuffer = Marshal.AllocHGlobal(size);
					try
					{
						Marshal.Copy(m_Buffer, 0, pBuffer, size);
						m_Header = (BinaryData_HEADER)Marshal.PtrToStructure(pBuffer, typeof(BinaryData_HEADER));
					}
					finally
					{
						if ( pBuffer != IntPtr.Zero )
						{
							Marshal.FreeHGlobal(pBuffer);
						}
					}
					m_ExistData = true;
				}
			}
		}
		catch (Exception e)
		{
			DebugManager.DBE(e, c_ClassName);
			// A load or header failure reports false, the same as an ID mismatch.
			return false;
		}
	
		// IDチェック
		for ( int i = 0 ; i < id.Length ; i++ )
		{
			// Only the first id.Length characters are compared, so the header ID may be longer
			// than id, and an empty id always matches.
			if ( id[i] != m_Header.m_ID[i] )
			{
				chk = false;
				break;
			}
		}
		
		return chk;
	}
	
	// ========================================
	/*
	 * バイナリデータ読み込み
	 */
	public void Read(int body_index = 0)
	{
		// Reset first so that a failure before the record count is computed leaves GetDataNum
		// returning 0.
		m_Buffer = null;
		m_DataNum = 0;
		int size = 0;
		
		try
		{
			if ( !m_ExistData )
			{
				// ファイルオープン
				using (FileStream fs = m_FS = File.OpenRead(m_FullPath))
				{
					// バイナリデータ文のバッファを確保
					m_FileLength = (int)m_FS.Length;
					m_BinData = new byte[m_FileLength];
					m_FS.Read(m_BinData, 0, m_FileLength);
					
					// ヘッダー読み込み
					int size_header = Marshal.SizeOf(typeof(BinaryData_HEADER));
					m_Buffer = new byte[size_header];
					Buffer.BlockCopy(m_BinData, 0, m_Buffer, 0, size_header);
					
					// エンディアン
					Type type = m_Header.GetType();
					CheckEndian(ref m_Buffer, type);
			
					// m_HeaderにByte配列からデータ代入
					IntPtr pBuffer = Marshal.AllocHGlobal(size_header);
					try
					{
						Marshal.Copy(m_Buffer, 0, pBuffer, size_header);
						m_Header = (BinaryData_HEADER)Marshal.PtrToStructure(pBuffer, typeof(BinaryData_HEADER));
					}
					finally
					{
						if ( pBuffer != IntPtr.Zero )
						{
							Marshal.FreeHGlobal(pBuffer);
						}
					}
					m_ExistData = true;
				}
			}
			else
			{
			}
			
			// Body情報読み込み
			int body_info_ofs = Marshal.SizeOf(typeof(BinaryData_HEADER)) + body_index * Marshal.SizeOf(typeof(BinaryData_BODYINFO));
			
			// The BODYINFO table follows the header with one fixed-size entry per body. For
			// example, a 32-byte header and 16-byte entries put entry 2 at 32 + 2*16 = 64. An
			// index at or past m_BNum throws, and the catch below hands that to DebugManager.DBE.
			if (body_index >= m_Header.m_BNum)
			{
				throw new Exception ("BinaryManager:Body Info Index error!!!");
			}
			
			size = Marshal.SizeOf(typeof(BinaryData_BODYINFO));
			m_Buffer = new byte[size];
			Buffer.BlockCopy(m_BinData, body_info_ofs, m_Buffer, 0, size);
		
			// エンディアン
			Type body_info_type = m_BodyInfo.GetType();
			// m_ExistData is true by now, so the byte order comes from m_Header.m_Endian.
			CheckEndian(ref m_Buffer, body_info_type);
		
			// Body情報
			IntPtr Buffer1 = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.Copy(m_Buffer, 0, Buffer1, size);
				m_BodyInfo = (BinaryData_BODYINFO)Marshal.PtrToStructure(Buffer1, typeof(BinaryData_BODYINFO));
			}
			finally
			{
				if ( Buffer1 != IntPtr.Zero )
				{
					Marshal.FreeHGlobal(Buffer1);
				}
			}
			
			//境界を揃える
			size = Marshal.SizeOf(typeof(TBody));
			// Records are stored at a stride rounded up to m_Header.m_Align. For example, a
			// 20-byte TBody with m_Align 8 gives 20 % 8 = 4, so the stride becomes 20 + (8 - 4) =
			// 24.
			if (Marshal.SizeOf(typeof(TBody))%m_Header.m_Align>0)
			{
				size += m_Header.m_Align - Marshal.SizeOf(typeof(TBody))%m_Header.m_Align;
			}
			
			// データチェック
			if (m_BodyInfo.m_BSize%size>0)
			{
				// m_BSize must be a whole number of strides. With a stride of 24, an m_BSize of 96
				// gives 4 records, while 100 throws here.
				throw new Exception ("BinaryManager:Body struct size error!!!");
				
			}
			
			// データ数
			m_DataNum = m_BodyInfo.m_BSize/size;

			// Bodyデータの配列を確保
			m_Body = new TBody[m_DataNum];

			
			// Only the unpadded TBody bytes are copied for each record; the stride skips the
			// padding between records.
			m_Buffer = new byte[Marshal.SizeOf(typeof(TBody))];
			
			for (int i=0; i<m_DataNum; i++)
			{
				// Bodyを取得
				body_info_ofs = m_BodyInfo.m_BOfs+i*size;
				// Record i starts at m_BOfs + i * stride within the whole file.
				Buffer.BlockCopy(m_BinData, body_info_ofs, m_Buffer, 0, Marshal.SizeOf(typeof(TBody)));
			
				// エンディアン
				body_info_type = m_Body[i].GetType();
				// Each record is byte-swapped using TBody's own field layout.
				CheckEndian(ref m_Buffer, body_info_type);
			
				// Body情報
				Buffer1 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TBody)));
				try
				{
					Marshal.Copy(m_Buffer, 0, Buffer1, Marshal.SizeOf(typeof(TBody)));
					m_Body[i] = (TBody)Marshal.PtrToStructure(Buffer1, typeof(TBody));
				}
				finally
				{
					if ( Buffer1 != IntPtr.Zero )
					{
						Marshal.FreeHGlobal(Buffer1);
					}
				}
			}
		}
		catch (Exception e)
		{
			// Errors, including the index and size checks above, are passed to DebugManager.DBE
			// and not rethrown.
			DebugManager.DBE(e, c_ClassName);
		}
	}
	// ========================================
	/*
	 * データ取得
	 */
	public TBody GetData(int data_index)
	{
		// No bounds check; data_index must be below GetDataNum() after a successful Read.
		return m_Body[data_index];	
	}

	// ========================================
	/*
	 * 全データ数取得
	 */
	public int GetDataNum()
	{
		return m_DataNum;
	}
	
	// ========================================
	/*
	 * 生成時のマシンのエンディアン情報を取得
	 */
	public byte GetDataEndian()
	{
		// CheckEndian treats 0 as big-endian and 1 as little-endian.
		return m_Header.m_Endian;
	}
	
	// ========================================
	/*
	 * エンディアンチェック
	 */
	private void CheckEndian(ref byte[] buff, Type type)
	{
		bool change = false;
		byte endian;

		// BODYINFO and TBody buffers carry no flag of their own, so after the header is decoded
		// they use m_Header.m_Endian.
		if ( m_ExistData )
		{
			endian = m_Header.m_Endian;
		}
		else
		{
			endian = buff[c_EndianOffset];
		}
		
		// A swap happens only when the flag disagrees with the host: 0 on a little-endian host or
		// 1 on a big-endian host. Any other flag value leaves the bytes alone.
		if (BitConverter.IsLittleEndian)
		{	// バイナリが、BigEndianならば、LittleEndianへ変更
			if (endian == 0) {
				change = true;
			} else {}
		}
		else
		{	// バイナリが、LittleEndianならば、BigEndianへ変更	
			if (endian == 1) {
				change = true;
			} else {}
		}
		
		if (change)
		{
			// Each matching field is reversed in place at its marshalled offset, while byte fields
			// and ByValTStr strings keep their order. For example, an int with bytes 00 00 01 2C
			// becomes 2C 01 00 00.
			foreach ( FieldInfo field in type.GetFields() )
			{
				if (field.FieldType == typeof(short)
					|| field.FieldType == typeof(int)
					|| field.FieldType == typeof(long)
					|| field.FieldType == typeof(ushort)
					|| field.FieldType == typeof(uint)
					|| field.FieldType == typeof(ulong)
					|| field.FieldType == typeof(float)
					|| field.FieldType == typeof(double))
				{
					Array.Reverse(buff, Marshal.OffsetOf(type, field.Name).ToInt32(), Marshal.SizeOf(field.FieldType));
				}
			}
		}
		else
		{
		}
	}


}
