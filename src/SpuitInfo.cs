/*
 * Record layout for spuitinfo.bin. The ANSI strings need no alignment, so the fields pack tightly:
 * m_Name fills 4 to 43, the time bytes 44 to 55, and m_UnlockNotice 58 to 97. The record is 98
 * bytes, since its widest field is a short.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// スポイト情報の読み込みクラス
public class SpuitInfo
{	
	public SpuitInfo()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'S', 'P', 'U', 'I', 'T', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "spuitinfo.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Spuit_ID;
		public short m_UseKp;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
		public string m_Name;
		public byte m_EffectHour;
		public byte m_EffectMin;
		public byte m_EffectSec;
		public byte m_InsectPestHour;
		public byte m_InsectPestMin;
		public byte m_InsectPestSec;
		public byte m_FallHour;
		public byte m_FallMin;
		public byte m_FallSec;
		
		public byte m_TankHour;
		public byte m_TankMin;
		public byte m_TankSec;
		public byte m_EscapeNum;
		public byte m_UnlockId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
		public string m_UnlockNotice;
	}
}
