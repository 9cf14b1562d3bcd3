/*
 * Declares two sequential, 4-byte-packed structs: a file header with a 16-character ID, size,
 * alignment, endian flag and block count, and a per-block offset and size pair.
 */
using System.Runtime.InteropServices;

/* ヘッダ構造体 */
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct BinaryData_HEADER
{
	[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 16)] public string	 m_ID;			//識別用文字列
	public int	m_HSize;		//ヘッダサイズ
	public	byte	m_Align;		//アラインメント
	public	byte	m_Endian;		//エンディアンチェック
	public	short m_BNum;		//データブロック数
}

/* データ情報 */
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct BinaryData_BODYINFO
{
	public int	m_BOfs;			//BODYオフセット
	public int	m_BSize;		//BODYサイズ
}
