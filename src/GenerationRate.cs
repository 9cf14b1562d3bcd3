/*
 * Record layout for generationrate.bin: the short and three bytes fill offsets 0 to 4, so Pack 4
 * adds three padding bytes and the ints sit at 8, 12 and 16, giving 20 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// コダマ生成率情報の読み込みクラス
public class GenerationRate
{	
	public GenerationRate()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'G', 'E', 'N', 'R', 'A', 'T', 'E'};
	public static string FILENAME = "generationrate.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_GenerationRate_ID;
		public byte m_Level;
		public byte m_Spuit_ID;
		public byte m_Galviro_ID;
		public int m_RateA;
		public int m_RateB;
		public int m_RateC;
		
	}
}
