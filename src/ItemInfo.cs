/*
 * Record layout for iteminfo.bin, with ANSI fixed-size strings stored inline. Two padding bytes
 * follow m_ProcessType, so m_ParamA lands at 16. The strings span 33 to 232, so three padding
 * bytes put m_Money_ID at 236 in a 240-byte record.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// アイテム情報の読み込みクラス
public class ItemInfo
{	
	public ItemInfo()
	{

	}
	
	public static char[] ID = new char[] {'K', 'O', 'D', 'A', 'M', 'A', '_', 'I', 'T', 'E', 'M', 'I', 'N', 'F', 'O'};
	public static string FILENAME = "iteminfo.bin";
	
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
	public struct BODY
	{
		public short m_Item_ID;
		public byte m_Category;
		public byte m_Type;
		public int m_Buy;
		public int m_Sell;
		public byte m_UI_ID;
		public byte m_ProcessType;
		public int m_ParamA;
		public int m_ParamB;
		public int m_ParamC;
		public byte m_UnlockItem_ID;
		public byte m_UnlockId1;
		public byte m_UnlockId2;
		public byte m_NextItem_ID;
		public byte m_ShopNumber;
		
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
		public string m_Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)] 
		public string m_Description;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
		public string m_UnlockNotice;
		
		public int m_Money_ID;
	}
}
