/*
 * Record layout for play.bin: two bytes, then a short at offset 2, giving a 4-byte record with no
 * padding.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// Playの挙動読み込みクラス
public class PlayInfo
{	
	public PlayInfo()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'P', 'L', 'A', 'Y'};
	public static string FILENAME = "play.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public byte m_Play_ID;
		public byte m_GALVIRO_ID;
		public short m_Play_AsIndex;
	}
}
