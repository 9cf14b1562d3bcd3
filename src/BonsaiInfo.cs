using UnityEngine;
using System.Runtime.InteropServices;

/// 盆栽情報の読み込みクラス
public class BonsaiInfo
{	
	public BonsaiInfo()
	{

	}
	
	/// <summary>
	/// Expected header tag; CheckHeaderID compares only these characters.
	/// </summary>
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'B', 'N', 'S', 'I', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "bonsaiinfo.bin";
	
	/// <summary>
	/// Sequential Pack 4 layout must match the file byte for byte. m_GalviroMax sits at offset 4 and
	/// m_LookAtYMin at 16, and the struct is 60 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Bonsai_ID;
		public byte m_Level;
		public short m_GalviroMax;
		public short m_GalviroTotalMax;
		public short m_InsectPestMax;
		public short m_InsectPestTotalMax;
		public float m_LookAtYMin;
		public float m_LookAtYMax;
		public float m_ZoomIn;
		public float m_ZoomOut;
		public byte m_IntervalGalviroHour;
		public byte m_IntervalGalviroMin;
		public byte m_IntervalGalviroSec;
		public byte m_AppearInsectPestHour;
		public byte m_AppearInsectPestMin;
		public byte m_AppearInsectPestSec;
		public byte m_IntervalInsectPestHour;
		public byte m_IntervalInsectPestMin;
		public byte m_IntervalInsectPestSec;
		public float m_UpDownMoveRate;
		public float m_RotateRate;
		public float m_PinchRate;
		public float m_ZoomBarRate;
	}
}
