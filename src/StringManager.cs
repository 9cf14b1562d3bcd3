using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 文字列管理クラス.
/// The message table: every text the game shows on screen, with the layout it is shown in
/// (position, scale, anchor, colours, marquee scroll). A message is found by an eMesID plus an
/// offset, the entry offset places after the name (SceneManager.GetMessage wraps this).
/// The game's own texts are not available, so each entry's text is the entry's own name:
/// "M040_00" for M040_00 itself and "M040_00+5" for offset 5 past it. Entries whose text the
/// callers pass to string.Format carry that many format slots ({0}, {1}).
/// Every entry has the same plain layout: position 0,0, scale 1, centred, white text, no board
/// (board alpha 0) and no scroll.
/// </summary>
public class StringManager
{
	/// <summary> クラス名取得 </summary>
	private const string c_ClassName = "StringManager";

	/// <summary>
	/// メッセージID.
	/// The values are indexes into the message table. Callers reach past some names with an
	/// offset, so each such name is followed by a gap of unnamed values its offsets land on:
	///   M003_00 + m_UnlockId1/2 (1..39: 1-30 a book number, 31-39 a bonsai level; SceneManager_RegisterItem.cs:255, 267)
	///   M011_00 / M011_01 + (m_BookNumber - 1) * 2 (book 1..30; SceneManager_BuyAndSettings.cs:560, 573): the two
	///     are interleaved, title and text of book n at M011_00 + 2(n-1) and M011_01 + 2(n-1)
	///   M014_01 + galviro_type - 1 (0..7; SceneManager_NotesAndItems.cs:835)
	///   M016_01 + 0, 1, 2 (SceneManager_GoodsListAndUnlock.cs:461-474)
	///   M017_00 + item (0..29; SceneManager_GoodsListAndUnlock.cs:374)
	///   M040_00 + item (0..29; SceneManager_RegisterItem.cs, SceneManager_GoodsListAndUnlock.cs:462)
	/// SceneManager_GoodsListAndUnlock.cs GetItemDescriptionName casts plain ints to eMesID, one per item 0..29:
	/// items 0-2 -> 79, 3-11 -> 80, 12-20 -> 81, 21 -> 82, 22 -> 83, 23-25 -> 0, 26 -> 84,
	/// 27 -> 85, 28 -> 86, 29 -> 87. The shop's purchase texts (SceneManager_RegisterItem.cs) group the same
	/// items under the prefixes M005_11 (items 1, 2), M005_12 (3-8), M005_13 (12), M005_14 (21),
	/// M005_15 (22), M050_10/11/12 (23-25, the point packs), M005_16 (26), M005_17 (27),
	/// M005_18 (28), M005_19 (29). So 79..87 are M005_11..M005_19 in order, and 0, given to the
	/// point packs that have no M005 prefix, is M000_00, the empty default every caller starts
	/// from. M000_00 is therefore 0 and M005_00 is 68, so that M005_11 is 79; the values 63 to 67
	/// between the M004 group and M005_00 are unused.
	/// </summary>
	public enum eMesID
	{
		M000_00 = 0,

		// 説明メニュー: M002_nn = 1 + nn (SceneManager_DebugAndMessages.cs takes M002_01 as the one after M002_00);
		// the B entries (layouts only, SceneManager_Generation.cs:61-97) follow them.
		M002_00 = 1,
		M002_01,
		M002_02,
		M002_03,
		M002_04,
		M002_05,
		M002_06,
		M002_07,
		M002_08,
		M002_09,
		M002_10,
		M002_11,
		M002_00B,
		M002_02B,
		M002_04B,
		M002_06B,
		M002_08B,
		M002_10B,

		// 解放条件名: M003_00 + 1..39 -> 20..58
		M003_00 = 19,

		M004_00 = 59,
		M004_01,
		M004_02,
		M004_03,

		// 63..67 unused, so that M005_11..M005_19 are 79..87 (SceneManager_GoodsListAndUnlock.cs:382-414).
		M005_00 = 68,
		M005_01,
		M005_02,
		M005_03,
		M005_04,
		M005_05,
		M005_06,
		M005_07,
		M005_08,
		M005_09,
		M005_10,
		M005_11 = 79,
		M005_12,
		M005_13,
		M005_14,
		M005_15,
		M005_16,
		M005_17,
		M005_18,
		M005_19 = 87,

		M006_00 = 88,
		M009_01 = 89,

		// 図鑑: M011_00 + 2k -> 90 + 2k, M011_01 + 2k -> 91 + 2k, k = 0..29 -> 90..149
		M011_00 = 90,
		M011_01 = 91,

		M012_00 = 150,

		// コンプリート: M014_01 + 0..7 -> 152..159
		M014_00 = 151,
		M014_01 = 152,

		M015_00 = 160,
		M015_01,
		M015_02,

		// 解放通知: M016_01 + 0..2 -> 164..166
		M016_00 = 163,
		M016_01 = 164,

		// アイテム画像: M017_00 + 0..29 -> 167..196
		M017_00 = 167,

		// チュートリアル
		M021_00 = 197,
		M021_02,
		M021_03,
		M021_04,
		M021_06,
		M021_07,
		M021_08,
		M021_09,
		M021_10,

		// アイテム名: M040_00 + 0..29 -> 206..235
		M040_00 = 206,

		M050_00 = 236,
		M050_10,
		M050_11,
		M050_12,

		M060_00 = 240,
		M060_01,
		M060_02,

		// string.Format: M100_00 with one argument, M100_01 with two
		M100_00 = 243,
		M100_01,

		MXXX_00 = 245,
	}

	/// <summary>
	/// メッセージの表示情報.
	/// How a message is laid out: TextManager position (m_PosX, m_PosY) and scale, the text
	/// anchor, the text colour and, for a marquee, the board colour and scroll speed.
	/// A new item has the plain layout: position 0,0, scale 1, centred, white, board colour
	/// (0,0,0,0) so no board shows, scroll 0.
	/// </summary>
	public class MessageItem
	{
		public	float		m_PosX;			// 表示位置X
		public	float		m_PosY;			// 表示位置Y
		public	float		m_SclX;			// 拡大率X
		public	float		m_SclY;			// 拡大率Y
		public	float		m_ColR;			// 文字色R
		public	float		m_ColG;			// 文字色G
		public	float		m_ColB;			// 文字色B
		public	float		m_ColA;			// 文字色A
		public	float		m_BColR;		// 背景色R
		public	float		m_BColG;		// 背景色G
		public	float		m_BColB;		// 背景色B
		public	float		m_BColA;		// 背景色A
		public	float		m_Scroll;		// スクロール速度
		public	TextAnchor	m_Anchor;		// アンカー

		public MessageItem()
		{
			m_PosX		= 0.0f;
			m_PosY		= 0.0f;
			m_SclX		= 1.0f;
			m_SclY		= 1.0f;
			m_ColR		= 1.0f;
			m_ColG		= 1.0f;
			m_ColB		= 1.0f;
			m_ColA		= 1.0f;
			m_BColR		= 0.0f;
			m_BColG		= 0.0f;
			m_BColB		= 0.0f;
			m_BColA		= 0.0f;
			m_Scroll	= 0.0f;
			m_Anchor	= TextAnchor.MiddleCenter;
		}
	}

	/// <summary>
	/// One entry of the table: its text and its layout.
	/// </summary>
	private class MessageData
	{
		public	string		m_Message;		// 文字列
		public	MessageItem	m_Item;			// 表示情報

		public MessageData(string message)
		{
			m_Message	= message;
			m_Item		= new MessageItem();
		}
	}

	/// <summary> メッセージテーブル (index = (int)eMesID + offset) </summary>
	private static readonly Dictionary<int, MessageData> m_Table = new Dictionary<int, MessageData>();

	/// <summary>
	/// Builds the table: for each eMesID, one entry at its value and one at each offset a caller
	/// reaches past it. Two entries on one index would mean the numbering above is wrong, so that
	/// stops the build.
	/// </summary>
	static StringManager()
	{
		foreach (eMesID id in System.Enum.GetValues(typeof(eMesID))) {
			int count;
			int step;
			GetReachableOffset(id, out count, out step);
			for (int i = 0; i < count; i++) {
				int offset = i * step;
				int index = (int)id + offset;
				if (m_Table.ContainsKey(index)) {
					throw new System.InvalidOperationException(c_ClassName + ": " + id + "+" + offset + " lands on the entry " + m_Table[index].m_Message);
				}
				m_Table.Add(index, new MessageData(MakeEntryText(id, offset)));
			}
		}
	}

	//-----------------------------------------------------
	//--- 名前の後ろに届くオフセット ---
	//-----------------------------------------------------
	/// <summary>
	/// The offsets callers add to id: count of them, step apart, starting at 0.
	/// </summary>
	private static void GetReachableOffset(eMesID id, out int count, out int step)
	{
		step = 1;
		switch (id) {
		case eMesID.M003_00:	count = 40;	break;		// m_UnlockId1/2: 1..39 (0 = no condition)
		case eMesID.M011_00:					// (m_BookNumber - 1) * 2, book 1..30
		case eMesID.M011_01:	count = 30;	step = 2;	break;
		case eMesID.M014_01:	count = 8;	break;		// galviro_type 1..8, minus 1
		case eMesID.M016_01:	count = 3;	break;		// 0, 1, 2
		case eMesID.M017_00:	count = 30;	break;		// item 0..29
		case eMesID.M040_00:	count = 30;	break;		// item 0..29
		default:				count = 1;	break;
		}
	}

	//-----------------------------------------------------
	//--- 項目の文字列 ---
	//-----------------------------------------------------
	/// <summary>
	/// The text of the entry offset past id: its name, with "+offset" past offset 0, and the
	/// format slots of the texts callers pass to string.Format (SceneManager_TutorialAndCatch.cs:445, 466;
	/// 12.cs:343): M100_00 one, M100_01 two.
	/// </summary>
	private static string MakeEntryText(eMesID id, int offset)
	{
		string text = id.ToString();
		if (offset != 0) {
			text += "+" + offset;
		}
		switch (id) {
		case eMesID.M100_00:	text += " {0}";		break;
		case eMesID.M100_01:	text += " {0} {1}";	break;
		}
		return text;
	}

	//-----------------------------------------------------
	//--- メッセージ取得 ---
	//-----------------------------------------------------
	/// <summary>
	/// The text of the entry offset places after id. An index with no entry gives an empty
	/// string: no caller reaches one.
	/// </summary>
	public static string GetMessage(eMesID id, int offset)
	{
		MessageData data;
		if (m_Table.TryGetValue((int)id + offset, out data)) {
			return data.m_Message;
		}
		return string.Empty;
	}

	/// <summary>
	/// The layout of the entry offset places after id. Callers read the fields straight from the
	/// result, so an index with no entry gives a new item with the plain layout, never null.
	/// </summary>
	public static MessageItem GetMessageItem(eMesID id, int offset)
	{
		MessageData data;
		if (m_Table.TryGetValue((int)id + offset, out data)) {
			return data.m_Item;
		}
		return new MessageItem();
	}

	//-----------------------------------------------------
	//--- 文字列の長さ ---
	//-----------------------------------------------------
	/// <summary>
	/// The length of message in bytes, counted as a Shift_JIS text is: 1 for each ASCII or
	/// half-width katakana character, 2 for any other (a surrogate pair is one character).
	/// "ab" gives 2, "あa" gives 3. Null gives 0.
	/// </summary>
	public static int GetMessageLengthByte(string message)
	{
		if (message == null) {
			return 0;
		}
		int length = 0;
		for (int i = 0; i < message.Length; i++) {
			length += GetCharByte(message, ref i);
		}
		return length;
	}

	/// <summary>
	/// The display width of message, in the same units as GetMessageLengthByte (a half-width
	/// character is 1, a full-width one 2), of its widest line: lines are split at '\n' and a
	/// '\r' takes no width. "ab\nあいう" gives 6. Null gives 0.
	/// </summary>
	public static float GetMessageWidthByte(string message)
	{
		if (message == null) {
			return 0.0f;
		}
		int width = 0;
		int line = 0;
		for (int i = 0; i < message.Length; i++) {
			if (message[i] == '\n') {
				line = 0;
				continue;
			}
			if (message[i] == '\r') {
				continue;
			}
			line += GetCharByte(message, ref i);
			if (line > width) {
				width = line;
			}
		}
		return (float)width;
	}

	/// <summary>
	/// The bytes of the character at index: 1 half-width, 2 full-width. A surrogate pair counts
	/// once, and index is moved onto its second half.
	/// </summary>
	private static int GetCharByte(string message, ref int index)
	{
		char c = message[index];
		if (c <= '\u007f' || (c >= '\uff61' && c <= '\uff9f')) {
			return 1;
		}
		if (char.IsHighSurrogate(c) && index + 1 < message.Length && char.IsLowSurrogate(message[index + 1])) {
			index++;
		}
		return 2;
	}
}
