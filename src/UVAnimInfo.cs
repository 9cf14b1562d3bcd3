/*
 * Record layout for uv_anim.bin: a short at 0 and a byte at 2, then one padding byte so
 * m_UVAnim_AsIndex sits at 4, giving 6 bytes per record.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// UVアニメ情報の読み込みクラス
public class UVAnimInfo
{	
	public UVAnimInfo()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'U', 'V', 'A', 'N', 'I', 'M'};
	public static string FILENAME = "uv_anim.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_UVAnim_ID;
		public byte m_OBJ_ID;
		public short m_UVAnim_AsIndex;
	}
}
