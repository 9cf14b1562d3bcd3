/*
 * Record layout for generationpoint.bin: the short and two bytes fill offsets 0 to 3, and the
 * floats sit at 4, 8 and 12, giving 16 bytes per record.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// コダマ配置情報の読み込みクラス
public class GenerationPoint
{	
	public GenerationPoint()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'G', 'E', 'N', 'P', 'N', 'T'};
	public static string FILENAME = "generationpoint.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Generation_ID;
		public byte m_BonsaiType;
		public byte m_MoveType;
		public float m_PosX;
		public float m_PosY;
		public float m_PosZ;
	}
}
