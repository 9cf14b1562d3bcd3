/*
 * Record layout for lightinfo.bin. Under Pack 4 no padding is needed: the floats sit at 4 and 8,
 * the colour bytes at 12 to 15, the six shorts at 16 to 27 and the ambient bytes at 28 to 31,
 * giving 32 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// ライト情報の読み込みクラス
public class LightInfo
{	
	public LightInfo()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'L', 'I', 'G', 'H', 'T', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "lightinfo.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Light_ID;
		public byte m_Type;
		public byte m_IsBillBoard;
		public float m_Intensity;
		public float m_Range;
		public byte m_ColorR;
		public byte m_ColorG;
		public byte m_ColorB;
		public byte m_ColorA;
		public short m_PosX;
		public short m_PosY;
		public short m_PosZ;

		public short m_RotX;
		public short m_RotY;
		public short m_RotZ;
		public byte m_AmbientColorR;
		public byte m_AmbientColorG;
		public byte m_AmbientColorB;
		public byte m_AmbientColorA;
	}
}
