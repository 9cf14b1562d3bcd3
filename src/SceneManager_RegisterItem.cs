/*
 * Opens the purchase step for one shop entry. It draws the tapped item's card with its status
 * overlays, stores the item in m_ReservedItem and re-registers the shop item buttons. It then
 * shows a text window whose content and buttons depend on the item's unlock, ownership and price
 * state. The item_id argument is decremented once in either branch and from then on indexes the
 * save-data and item-info arrays, while the card drawing uses material_item_id, which may be
 * swapped for a raw shop-goods entry. With is_hint the window is an OK-only notice about pending
 * unlock conditions; otherwise ConsumeItemMoney and AddGalviroPoint choose between an OK-only
 * ShopNotice window and a yes/no ShopConfirm window. Every path ends by clearing any shop search
 * filter and calling NextSubState.
 */
using UnityEngine;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	//=============================================
	// ショップ
	//=============================================

	public static void RegisterItem ( int item_id, bool is_bonsai_goods, bool is_hint = false )
	{
		// Starts as the incoming id before the decrement. The loops below may replace it with the
		// raw goods entry whose GetItemID matches it, and that value then drives the texture, the
		// sound choice, the lock overlay and, for consumables, the SOLD test.
		int material_item_id = item_id;

		if ( is_bonsai_goods ) {
			// From here item_id is a zero-based index into item_state, m_ItemInfo, get_item_num
			// and enable_item. An incoming 5 becomes 4, so callers pass values from 1 upward for
			// the index to stay non-negative.
			item_id--;
			
			// 売られてない商品対応
			for ( int i = 0; i < SingletonMonoBehaviour<SceneManager> .Instance .m_ShopBonsaiIndexMax; i++ ) {
				// The loop does not break, so if several entries match, the last match wins.
				// Because material_item_id is replaced inside the loop, later entries are compared
				// against the replaced value, not the original id.
				if ( material_item_id == GetItemID ( SingletonMonoBehaviour<SceneManager> .Instance .m_ShopBonsaiGoods[i] ) ) {
					// Example: if GetItemID(m_ShopBonsaiGoods[i]) returns 7 for an incoming 7,
					// material_item_id takes the raw entry itself. With no match it stays 7.
					material_item_id = SingletonMonoBehaviour<SceneManager> .Instance .m_ShopBonsaiGoods[i];
				}
			}

			

			// The card is built at index 9999, and every UIManager call for this card and its
			// overlays uses that same index.
			UIManager .MakeUI ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, true );
			// The lock and SOLD overlays reuse this 0.0, 0.23 position and the Z of 20 so they sit
			// on the card. The NEW badge is offset by 0.1 and 0.05 from it.
			UIManager .SetPosition ( UIManager .eUIID .UI05LY0001_SHOPITEM, 0.0f, 0.23f, 0.0f, 9999 );
			UIManager .SetPositionZ ( UIManager .eUIID .UI05LY0001_SHOPITEM, 20.0f, 9999 );
			UIManager .SetProcessState ( UIManager .eUIID .UI05LY0001_SHOPITEM, UIManager .eProcessState .Non, 9999 );
			// The texture comes from material_item_id, so a remapped goods entry selects its own
			// image rather than the plain id.
			UIManager .SetItemTex ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, material_item_id );
			UIManager .SetStretchTex ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, false );
			UIManager .SetStretchPos ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, false );

			// シルエット表示
			if ( material_item_id < 0 ) {
				// All three branches apply the same half-grey, half-transparent color; only the
				// sound effect differs between them.
				UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
				// Negative ids and ids of 100 or more play the lock sound here and also get the
				// lock overlay below.
				SoundManager .PlaySE ( SoundManager .eSE .KO_LOCK_ON, 0, 1.0f, 0.0f, true );
			}

			else if ( material_item_id >= 100 ) {
				UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
				SoundManager .PlaySE ( SoundManager .eSE .KO_LOCK_ON, 0, 1.0f, 0.0f, true );
			}
			else {
				UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
				// Ids from 0 to 99 play the goods sound instead.
				SoundManager .PlaySE ( SoundManager .eSE .KO_GOODS_ON, 0, 1.0f, 0.0f, true );
			}

			// かくしパーツ表示
			if ( material_item_id < 0 || material_item_id >= 100 ) {
				// The lock overlay is a separate UI element on index 9999, scaled to 0.75 on x and
				// y. It is created only for the same out-of-range ids that played the lock sound.
				UIManager .MakeUI ( UIManager .eUIID .UI05LY0000_LOCK, 9999, true );
				UIManager .SetPosition ( UIManager .eUIID .UI05LY0000_LOCK, 0.0f, 0.23f, 0.0f, 9999 );
				UIManager .SetPositionZ ( UIManager .eUIID .UI05LY0000_LOCK, 20.0f, 9999 );
				UIManager .SetProcessState ( UIManager .eUIID .UI05LY0000_LOCK, UIManager .eProcessState .Non, 9999 );
				UIManager .SetStretchTex ( UIManager .eUIID .UI05LY0000_LOCK, 9999, false );
				UIManager .SetStretchPos ( UIManager .eUIID .UI05LY0000_LOCK, 9999, false );
				UIManager .SetScale ( UIManager .eUIID .UI05LY0000_LOCK, 0.75f, 0.75f, 0.0f, 9999 );
			}

			// NEW!
			if ( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 0x01 ) != 0 ) {
				// Bit 0x01 of item_state must be set and bit 0x02 clear. A state of 1 shows the
				// badge, while 0, 2 and 3 do not. The index is the decremented item_id, not
				// material_item_id.
				if ( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 0x02 ) == 0 ) {
					// 未読み
					UIManager .MakeUI ( UIManager .eUIID .UI06LY0005_NEW, 9999, true );
					UIManager .SetPosition ( UIManager .eUIID .UI06LY0005_NEW, 0.1f, 0.28f, 0.0f, 9999 );
					UIManager .SetPositionZ ( UIManager .eUIID .UI06LY0005_NEW, 20.0f, 9999 );
					UIManager .SetProcessState ( UIManager .eUIID .UI06LY0005_NEW, UIManager .eProcessState .Non, 9999 );
					UIManager .SetStretchTex ( UIManager .eUIID .UI06LY0005_NEW, 9999, false );
					UIManager .SetStretchPos ( UIManager .eUIID .UI06LY0005_NEW, 9999, false );
				}
			}
		}
		
		else {
			// Same decrement as the bonsai branch, because consumables index the same save-data
			// arrays.
			item_id--;
			
			// 売られてない商品対応
			for ( int i = 0; i < SingletonMonoBehaviour<SceneManager> .Instance .m_ShopConsumableIndexMax; i++ ) {
				// Same remap as the bonsai loop, but against m_ShopConsumableGoods up to
				// m_ShopConsumableIndexMax, with the same last-match rule.
				if ( material_item_id == GetItemID ( SingletonMonoBehaviour<SceneManager> .Instance .m_ShopConsumableGoods[i] ) ) {
					material_item_id = SingletonMonoBehaviour<SceneManager> .Instance .m_ShopConsumableGoods[i];
				}
			}

			// The card setup repeats the bonsai branch step for step, so a layout change has to be
			// made in both branches.
			UIManager .MakeUI ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, true );
			UIManager .SetPosition ( UIManager .eUIID .UI05LY0001_SHOPITEM, 0.0f, 0.23f, 0.0f, 9999 );
			UIManager .SetPositionZ ( UIManager .eUIID .UI05LY0001_SHOPITEM, 20.0f, 9999 );
			UIManager .SetProcessState ( UIManager .eUIID .UI05LY0001_SHOPITEM, UIManager .eProcessState .Non, 9999 );
			UIManager .SetItemTex ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, material_item_id );
			UIManager .SetStretchTex ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, false );
			UIManager .SetStretchPos ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, false );

			// シルエット表示
			if ( material_item_id < 0 ) {
				UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
				SoundManager .PlaySE ( SoundManager .eSE .KO_LOCK_ON, 0, 1.0f, 0.0f, true );
			}

			else if ( material_item_id >= 100 ) {
				// Out-of-range and negative ids skip the ownership test, so they never get the
				// SOLD overlay.
				UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
				SoundManager .PlaySE ( SoundManager .eSE .KO_LOCK_ON, 0, 1.0f, 0.0f, true );
			}
			else {
				// Items marked as music never get the SOLD overlay, whatever their owned count.
				bool is_music = false;
				
				// 音楽
				if ( material_item_id-1 == c_LayerMarquee ||
					 material_item_id-1 == 23 ||
					 material_item_id-1 == 24 ||
					 material_item_id-1 == 25 ) {
					
					// The test uses material_item_id-1, the zero-based form. For example, an id of
					// 24 gives 23 and counts as music.
					is_music = true;
				}

				// Item 30 counts as music only while AllGalviroLvMax() is false. Once that returns
				// true, the owned check can mark it sold.
				if ( material_item_id == 30 ) {
					if ( AllGalviroLvMax () == false )
						is_music = true;
				}

				// Reached only for ids 0 to 99. A positive owned count on a non-music item gives
				// the NG sound and the SOLD overlay. For example, id 4 with get_item_num[3] of 1
				// shows SOLD.
				if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[material_item_id-1] > 0 && is_music == false ) {
					UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
					SoundManager .PlaySE ( SoundManager .eSE .KO_SYSTEM_NG, 0, 1.0f, 0.0f, true );

					// The SOLD overlay uses the card's position and Z but keeps its default scale,
					// unlike the lock overlay.
					UIManager .MakeUI ( UIManager .eUIID .UI05LY0004_SOLD, 9999, true );
					UIManager .SetPosition ( UIManager .eUIID .UI05LY0004_SOLD, 0.0f, 0.23f, 0.0f, 9999 );
					UIManager .SetPositionZ ( UIManager .eUIID .UI05LY0004_SOLD, 20.0f, 9999 );
					UIManager .SetProcessState ( UIManager .eUIID .UI05LY0004_SOLD, UIManager .eProcessState .Non, 9999 );
					UIManager .SetStretchTex ( UIManager .eUIID .UI05LY0004_SOLD, 9999, false );
					UIManager .SetStretchPos ( UIManager .eUIID .UI05LY0004_SOLD, 9999, false );
				}

				else {
					// Unowned items and music items play the goods sound, as in the bonsai branch.
					UIManager .SetColor ( UIManager .eUIID .UI05LY0001_SHOPITEM, 9999, new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), string .Empty );
					SoundManager .PlaySE ( SoundManager .eSE .KO_GOODS_ON, 0, 1.0f, 0.0f, true );
				}
			}

			// かくしパーツ表示
			if ( material_item_id < 0 || material_item_id >= 100 ) {
				// Same lock overlay as the bonsai branch, for the same id range.
				UIManager .MakeUI ( UIManager .eUIID .UI05LY0000_LOCK, 9999, true );
				UIManager .SetPosition ( UIManager .eUIID .UI05LY0000_LOCK, 0.0f, 0.23f, 0.0f, 9999 );
				UIManager .SetPositionZ ( UIManager .eUIID .UI05LY0000_LOCK, 20.0f, 9999 );
				UIManager .SetProcessState ( UIManager .eUIID .UI05LY0000_LOCK, UIManager .eProcessState .Non, 9999 );
				UIManager .SetStretchTex ( UIManager .eUIID .UI05LY0000_LOCK, 9999, false );
				UIManager .SetStretchPos ( UIManager .eUIID .UI05LY0000_LOCK, 9999, false );
				UIManager .SetScale ( UIManager .eUIID .UI05LY0000_LOCK, 0.75f, 0.75f, 0.0f, 9999 );
			}

			// NEW!
			if ( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 0x01 ) != 0 ) {
				// Same NEW badge test as the bonsai branch, on the decremented item_id.
				if ( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 0x02 ) == 0 ) {
					// 未読み
					UIManager .MakeUI ( UIManager .eUIID .UI06LY0005_NEW, 9999, true );
					UIManager .SetPosition ( UIManager .eUIID .UI06LY0005_NEW, 0.1f, 0.28f, 0.0f, 9999 );
					UIManager .SetPositionZ ( UIManager .eUIID .UI06LY0005_NEW, 20.0f, 9999 );
					UIManager .SetProcessState ( UIManager .eUIID .UI06LY0005_NEW, UIManager .eProcessState .Non, 9999 );
					UIManager .SetStretchTex ( UIManager .eUIID .UI06LY0005_NEW, 9999, false );
					UIManager .SetStretchPos ( UIManager .eUIID .UI06LY0005_NEW, 9999, false );
				}

			
			}
			
		}

		// m_ReservedItem receives the zero-based index. It is set before any window is built, on
		// the hint path as well as the purchase path.
		SingletonMonoBehaviour<SceneManager> .Instance .m_ReservedItem = item_id;

		// ショップメインへのボタンの設定
		UIManager .SetProcessState ( UIManager .eUIID .UI01LY0000_BTNSHOP, UIManager .eProcessState .Non, 0 );
		// These three buttons on index 0 are set to Non together with the shop button above.
		UIManager .SetProcessState ( UIManager .eUIID .UI01LY0001_BTNFARM, UIManager .eProcessState .Non, 0 );
		UIManager .SetProcessState ( UIManager .eUIID .UI01LY0002_BTNBOOK, UIManager .eProcessState .Non, 0 );
		UIManager .SetProcessState ( UIManager .eUIID .UI01LY0003_BTNTUTORIAL, UIManager .eProcessState .Non, 0 );

		// UIリスナー
		for ( int shopNumber = 0; shopNumber < 21; shopNumber++ ) {
			// For shop slots 1 to 21, this finds the first of the 30 m_ItemInfo entries whose
			// m_ShopNumber equals the slot. That entry is pushed as a process state only if its
			// m_Item_ID matches a bonsai goods entry through GetItemID.
			for ( int i = 0; i < 30; i++ ) {
				// Slot numbers are one-based, so shopNumber 0 looks for m_ShopNumber 1.
				if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_ShopNumber == shopNumber+1 ) {
					for ( int j = 0; j < SingletonMonoBehaviour<SceneManager> .Instance .m_ShopBonsaiIndexMax; j++ ) {
						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_Item_ID == GetItemID ( SingletonMonoBehaviour<SceneManager> .Instance .m_ShopBonsaiGoods[j] ) ) {
							UIManager .PushProcessState ( UIManager .eUIID .UI05LY0001_SHOPITEM, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_Item_ID );
							// Only one push per item info, even if several goods entries match.
							break;
						}
					}

					// Stops at the first item info for this slot whether or not a push happened,
					// so a second info with the same shop number is never checked.
					break;
				}
			}
		}
		
		// Consumable slots are numbered from 101: shopNumber 0 to 9 covers m_ShopNumber 101 to
		// 110.
		for ( int shopNumber = 0; shopNumber < 10; shopNumber++ ) {
			for ( int i = 0; i < 30; i++ ) {
				if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_ShopNumber == shopNumber+101 ) {
					for ( int j = 0; j < SingletonMonoBehaviour<SceneManager> .Instance .m_ShopConsumableIndexMax; j++ ) {
						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_Item_ID == GetItemID ( SingletonMonoBehaviour<SceneManager> .Instance .m_ShopConsumableGoods[j] ) ) {
							// Consumable pushes add 100 to m_Item_ID, so item 5 is pushed as 105.
							// This keeps them apart from a bonsai push of the same id.
							UIManager .PushProcessState ( UIManager .eUIID .UI05LY0001_SHOPITEM, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_Item_ID+100 );
							break;
						}
					}

					break;
				}
			}
		}

		// Both message ids start at M003_00. Paths that never reassign them keep this value for
		// the text layout lookups.
		StringManager .eMesID item_id_mes_id = StringManager .eMesID .M003_00;
		StringManager .eMesID mes_cat = StringManager .eMesID .M003_00;

		// ヒントから開くのか？
		if ( is_hint ) {

			// Set once either unlock condition adds text. It decides whether the header is still
			// needed, and whether the text ends with M004_03 or is replaced by a derived message.
			bool is_open_notice = false;
			string mes = string .Empty;
			
			// 解放リスト１を取得
			if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockId1 > 0 && ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[item_id] & 0x01 ) == 0 ) {
				// Condition 1 is pending when m_UnlockId1 is positive and bit 0x01 of enable_item
				// is clear. The text is the M004_00 header, then M004_01, the M003_00 entry
				// selected by m_UnlockId1, and M004_02.
				mes += GetMessage ( StringManager .eMesID .M004_00, 0 );
				mes += GetMessage ( StringManager .eMesID .M004_01, 0 ) + GetMessage ( StringManager .eMesID .M003_00, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockId1 ) + GetMessage ( StringManager .eMesID .M004_02, 0 );
				mes_cat = StringManager .eMesID .M004_00;
				is_open_notice = true;
			}
			
			// 解放リスト２を取得
			if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockId2 > 0 && ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_item[item_id] & 0x02 ) == 0 ) {
				// The header is added only if condition 1 did not add it. With both conditions
				// pending, the text reads: header, condition 1 line, condition 2 line.
				if ( is_open_notice == false )
					mes += GetMessage ( StringManager .eMesID .M004_00, 0 );

				// Condition 2 uses bit 0x02 and m_UnlockId2. For example, enable_item of 1 with
				// both ids set adds only this second line, after the header.
				mes += GetMessage ( StringManager .eMesID .M004_01, 0 ) + GetMessage ( StringManager .eMesID .M003_00, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockId2 ) + GetMessage ( StringManager .eMesID .M004_02, 0 );
				mes_cat = StringManager .eMesID .M004_00;
				is_open_notice = true;
			}

			// 派生
			if ( is_open_notice == false ) {

				// 材料はあるのか？
				if ( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockItem_ID > 0 &&
					 SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockItem_ID-1] == 0 ) {

					// No unlock condition is pending, but the material item m_UnlockItem_ID has a
					// zero count. The text gives the M040_00 entry at index m_UnlockItem_ID-1
					// followed by M005_00, and it replaces mes rather than appending to it.
					mes = GetMessage ( StringManager .eMesID .M040_00, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_UnlockItem_ID-1 ) + GetMessage ( StringManager .eMesID .M005_00, 0 );
					mes_cat = StringManager .eMesID .M005_00;
				}

				else {

					// The material is present or not required. Indexes 24, 25, 26 and 29 use the
					// M005_03 text and layout; all others use M005_01.
					switch ( item_id ) {

						case 24:
						case 25:
						case 26:
						case 29:
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
							mes_cat = StringManager .eMesID .M005_03;
							break;

						// それ以外は一般メッセージ
						default:
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_01, 0 );
							mes_cat = StringManager .eMesID .M005_01;
							break;
					}
				}
			}

			else {
				// Pending unlock text always ends with M004_03, and its layout stays M004_00.
				mes += GetMessage ( StringManager .eMesID .M004_03, 0 );
			}

			// Every window in this method reuses the text object name SHOP_NOTICE. mes_cat picks
			// the position, scale, anchor and RGB through GetMessageItem, while the Z of -200, the
			// 180-degree Y rotation and alpha 1 are fixed.
			TextManager .MakeText ( "SHOP_NOTICE", mes,SceneManager .eFont .FT01, true );
			TextManager .SetPosition ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_PosX, GetMessageItem ( mes_cat, 0 ) .m_PosY, -200.0f );
			TextManager .SetRotation ( "SHOP_NOTICE", 0.0f, 180.0f, 0.0f );
			TextManager .SetScale ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_SclX, GetMessageItem ( mes_cat, 0 ) .m_SclY, 0.0f );
			TextManager .SetTextAnchor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_Anchor );
			TextManager .SetColor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_ColR, GetMessageItem ( mes_cat, 0 ) .m_ColG, GetMessageItem ( mes_cat, 0 ) .m_ColB, 1.0f );

			// The hint window is always OK-only with state ShopNotice, whatever message was built.
			UIManager .MakeUI ( UIManager .eUIID .UI00LY0004_WINDOW, 0, true );
			UIManager .SetProcessState ( UIManager .eUIID .UI00LY0004_WINDOW, UIManager .eProcessState .ShopNotice, 0 );
			UIManager .SetStretchTex ( UIManager .eUIID .UI00LY0004_WINDOW, 0, false );
			UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_no",false );
			UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_yes", false );
			UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_ok", true );
		}
		
		else {

			// Only indexes strictly above m_ItemMax take this path; an index equal to m_ItemMax
			// goes on to the purchase switch.
			if ( item_id > SingletonMonoBehaviour<SceneManager> .Instance .m_ItemMax ) {
				// This notice shows the fixed M005_02 text alone, with no item entry or price.
				mes_cat = StringManager .eMesID .M005_02;
				
				TextManager .MakeText ( "SHOP_NOTICE", GetMessage ( mes_cat, 0 ),SceneManager .eFont .FT01, true );
				TextManager .SetPosition ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_PosX, GetMessageItem ( mes_cat, 0 ) .m_PosY, -200.0f );
				TextManager .SetRotation ( "SHOP_NOTICE", 0.0f, 180.0f, 0.0f );
				TextManager .SetScale ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_SclX, GetMessageItem ( mes_cat, 0 ) .m_SclY, 0.0f );
				TextManager .SetTextAnchor ( "SHOP_NOTICE",GetMessageItem ( mes_cat, 0 ) .m_Anchor );
				TextManager .SetColor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_ColR, GetMessageItem ( mes_cat, 0 ) .m_ColG, GetMessageItem ( mes_cat, 0 ) .m_ColB, 1.0f );

				UIManager .MakeUI ( UIManager .eUIID .UI00LY0004_WINDOW, 0, true );
				UIManager .SetProcessState ( UIManager .eUIID .UI00LY0004_WINDOW, UIManager .eProcessState .ShopNotice, 0 );
				UIManager .SetStretchTex ( UIManager .eUIID .UI00LY0004_WINDOW, 0, false );
				UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_no",false );
				UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_yes", false );
				UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_ok", true );
			}

			else {
				// is_buy starts true, and a case clears it when a blocking condition holds. mes
				// holds either the confirmation text or the blocking reason; mes2 holds the text
				// shown when the price cannot be paid.
				bool is_buy = true;
				string mes = string .Empty;
				string mes2 = string .Empty;

				// The price is computed before the switch for every index, including cases that
				// never show it, and is appended to the text as a plain number.
				int buyGalviro = ConsumeItemMoney ( item_id, SingletonMonoBehaviour<SceneManager> .Instance .m_ItemInfo[item_id] .m_Buy );

				switch ( item_id ) {
					
					// Index 0 is never buyable and always shows the M005_03 notice.
					case 0:
						mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
						mes_cat = StringManager .eMesID .M005_03;
						is_buy = false;
						break;
						
					// Index 1 is blocked if it is already owned (M005_03) or if bonsai_level is
					// below 3 (M005_04). The owned check runs first, so an owned item at level 1
					// still shows M005_03.
					case 1:

						// すでに持ってる
						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] > 0 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
							mes_cat = StringManager .eMesID .M005_03;
							is_buy = false;
						}

						// 盆栽Lv.不足
						else if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level < 3 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_04, 0 );
							mes_cat = StringManager .eMesID .M005_04;
							is_buy = false;
						}

						if ( is_buy ) {
							// The confirmation text is the M005_11 prefix, the item's M040_00
							// entry, M005_05 and the price. For example, a price of 500 ends the
							// text with 500.
							mes = GetMessage ( StringManager .eMesID .M005_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
							mes_cat = StringManager .eMesID .M005_05;
						}

						// mes2 is built even when is_buy is false, but it is only shown on the
						// unaffordable path.
						mes2 = GetMessage ( StringManager .eMesID .M005_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Same rules as index 1, but the bonsai_level threshold is 6.
					case 2:

						// すでに持ってる
						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] > 0 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
							mes_cat = StringManager .eMesID .M005_03;
							is_buy = false;
						}
						
						// 盆栽Lv.不足
						else if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level < 6 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_04, 0 );
							mes_cat = StringManager .eMesID .M005_04;
							is_buy = false;
						}

						if ( is_buy ) {
							mes = GetMessage ( StringManager .eMesID .M005_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
							mes_cat = StringManager .eMesID .M005_05;
						}

						mes2 = GetMessage ( StringManager .eMesID .M005_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Index 3 is buyable only while its owned count is zero.
					case 3:

						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] == 0 ) {
							mes = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
							mes_cat = StringManager .eMesID .M005_05;
						}

						else {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
							mes_cat = StringManager .eMesID .M005_03;
							is_buy = false;
						}
				
						mes2 = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Index 4 needs index 3 owned first (M005_06) and must then be unowned itself.
					// is_buy is still true on entry, so the first test always runs.
					case 4:

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id-1] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_06, 0 );
								mes_cat = StringManager .eMesID .M005_06;
								is_buy = false;
							}
						}

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
								mes_cat = StringManager .eMesID .M005_05;
							}

							else {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
								mes_cat = StringManager .eMesID .M005_03;
								is_buy = false;
							}
						}
				
						mes2 = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Indexes 5 and 6 check three things in order and stop at the first failure:
					// index 1 owned (M005_07), the previous index owned (M005_06), and this index
					// unowned (M005_03). For index 6 with index 1 owned but index 5 not, the
					// M005_06 notice appears.
					case 5:
					case 6:

						if ( is_buy && SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[1] == 0 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_07, 0 );
							mes_cat = StringManager .eMesID .M005_07;
							is_buy = false;
						}

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id-1] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_06, 0 );
								mes_cat = StringManager .eMesID .M005_06;
								is_buy = false;
							}
						}

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
								mes_cat = StringManager .eMesID .M005_05;
							}

							else {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
								mes_cat = StringManager .eMesID .M005_03;
								is_buy = false;
							}
						}
				
						mes2 = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Indexes 7 and 8 follow the same chain, except that the first requirement is
					// index 2, with M005_08 as its notice.
					case 7:
					case 8:

						if ( is_buy && SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[2] == 0 ) {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_08, 0 );
							mes_cat = StringManager .eMesID .M005_08;
							is_buy = false;
						}

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id-1] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_06, 0 );
								mes_cat = StringManager .eMesID .M005_06;
								is_buy = false;
							}
						}

						if ( is_buy ) {
							if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] == 0 ) {
								mes = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
								mes_cat = StringManager .eMesID .M005_05;
							}

							else {
								mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
								mes_cat = StringManager .eMesID .M005_03;
								is_buy = false;
							}
						}
				
						mes2 = GetMessage ( StringManager .eMesID .M005_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// For an unowned index 12, the confirmation uses M005_13 and M050_00 and
					// carries no price. mes2 still appends the price.
					case 12:

						// 持ってる？
						if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[item_id] == 0 ) {
							mes = GetMessage ( StringManager .eMesID .M005_13, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
							mes_cat = StringManager .eMesID .M050_00;
						}

						else {
							mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_03, 0 );
							mes_cat = StringManager .eMesID .M005_03;
							is_buy = false;
						}
				
						mes2 = GetMessage ( StringManager .eMesID .M005_13, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// These indexes build no text: mes and mes2 stay empty and both message ids
					// stay M003_00. is_buy remains true, so the flow continues to the price check.
					case 13:
					case 14:
					case 15:
					case 16:
					case 17:
						break;

					// Indexes 21, 22 and 26 to 29 have no blocking checks. Each only swaps the
					// prefix message before the shared M005_05 and M005_09 texts.
					case 21:
						mes = GetMessage ( StringManager .eMesID .M005_14, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_14, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					case 22:
						mes = GetMessage ( StringManager .eMesID .M005_15, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_15, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// Indexes 23 to 25 use M050_00 for both texts and both layouts and add no
					// price.
					case 23:
						mes = GetMessage ( StringManager .eMesID .M050_10, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes2 = GetMessage ( StringManager .eMesID .M050_10, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes_cat = StringManager .eMesID .M050_00;
						item_id_mes_id = StringManager .eMesID .M050_00;
						break;

					case 24:
						mes = GetMessage ( StringManager .eMesID .M050_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes2 = GetMessage ( StringManager .eMesID .M050_11, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes_cat = StringManager .eMesID .M050_00;
						item_id_mes_id = StringManager .eMesID .M050_00;
						break;

					case 25:
						mes = GetMessage ( StringManager .eMesID .M050_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes2 = GetMessage ( StringManager .eMesID .M050_12, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M050_00, 0 );
						mes_cat = StringManager .eMesID .M050_00;
						item_id_mes_id = StringManager .eMesID .M050_00;
						break;

					case 26:
						mes = GetMessage ( StringManager .eMesID .M005_16, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_16, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					case 27:
						mes = GetMessage ( StringManager .eMesID .M005_17, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_17, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					case 28:
						mes = GetMessage ( StringManager .eMesID .M005_18, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_18, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					case 29:
						mes = GetMessage ( StringManager .eMesID .M005_19, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M005_19, 0 ) + GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;

					// それ以外
					default:
						// Any other index gets its M040_00 entry, M005_05 and the price, with no
						// prefix and no ownership check.
						mes = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_05, 0 ) + buyGalviro;
						mes2 = GetMessage ( StringManager .eMesID .M040_00, item_id ) + GetMessage ( StringManager .eMesID .M005_09, 0 ) + buyGalviro;
						mes_cat = StringManager .eMesID .M005_05;
						item_id_mes_id = StringManager .eMesID .M005_09;
						break;
				}

				if ( is_buy ) {

					// hana_con true leads to the yes/no confirmation. False leads to the OK-only
					// notice built from mes2.
					bool hana_con = false;

					// 音楽は専用のコダマがある
					if ( item_id == c_LayerMarquee ||
						 item_id == 23 ||
						 item_id == 24 ||
						 item_id == 25 ) {
						// Indexes c_LayerMarquee, 23, 24 and 25 reach the confirmation without the
						// money test.
						hana_con = true;
					}

					else {
						// The price is calculated again with the same arguments as buyGalviro. Any
						// AddGalviroPoint result other than -2 counts as affordable and leads to
						// the yes/no window.
						int consumeGalviro = ConsumeItemMoney ( item_id, SingletonMonoBehaviour<SceneManager> .Instance .m_ItemInfo[item_id] .m_Buy );
						if ( AddGalviroPoint ( -consumeGalviro, true ) != -2 ) {
							hana_con = true;
						}
					}

					// The unaffordable notice takes its layout from item_id_mes_id, normally
					// M005_09, rather than from mes_cat.
					if ( hana_con == false ) {

						TextManager .MakeText ( "SHOP_NOTICE", mes2,SceneManager .eFont .FT01, true );
						TextManager .SetPosition ( "SHOP_NOTICE", GetMessageItem ( item_id_mes_id, 0 ) .m_PosX, GetMessageItem ( item_id_mes_id, 0 ) .m_PosY, -200.0f );
						TextManager .SetRotation ( "SHOP_NOTICE", 0.0f, 180.0f, 0.0f );
						TextManager .SetScale ( "SHOP_NOTICE", GetMessageItem ( item_id_mes_id, 0 ) .m_SclX, GetMessageItem ( item_id_mes_id, 0 ) .m_SclY, 0.0f );
						TextManager .SetTextAnchor ( "SHOP_NOTICE",GetMessageItem ( item_id_mes_id, 0 ) .m_Anchor );
						TextManager .SetColor ( "SHOP_NOTICE", GetMessageItem ( item_id_mes_id, 0 ) .m_ColR, GetMessageItem ( item_id_mes_id, 0 ) .m_ColG, GetMessageItem ( item_id_mes_id, 0 ) .m_ColB, 1.0f );

						UIManager .MakeUI ( UIManager .eUIID .UI00LY0004_WINDOW, 0, true );
						UIManager .SetProcessState ( UIManager .eUIID .UI00LY0004_WINDOW, UIManager .eProcessState .ShopNotice, 0 );
						UIManager .SetStretchTex ( UIManager .eUIID .UI00LY0004_WINDOW, 0, false );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_no",false );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_yes", false );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_ok", true );
					}
					
					else {

						// The confirm window shows yes and no, hides OK and uses state
						// ShopConfirm. This is the only path in the method that sets ShopConfirm.
						TextManager .MakeText ( "SHOP_NOTICE", mes, SceneManager .eFont .FT01, true );
						TextManager .SetPosition ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_PosX, GetMessageItem ( mes_cat, 0 ) .m_PosY, -200.0f );
						TextManager .SetRotation ( "SHOP_NOTICE", 0.0f, 180.0f, 0.0f );
						TextManager .SetScale ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_SclX, GetMessageItem ( mes_cat, 0 ) .m_SclY, 0.0f );
						TextManager .SetTextAnchor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_Anchor );
						TextManager .SetColor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_ColR, GetMessageItem ( mes_cat, 0 ) .m_ColG, GetMessageItem ( mes_cat, 0 ) .m_ColB, 1.0f );

						UIManager .MakeUI ( UIManager .eUIID .UI00LY0004_WINDOW, 0, true );
						UIManager .SetProcessState ( UIManager .eUIID .UI00LY0004_WINDOW, UIManager .eProcessState .ShopConfirm, 0 );
						UIManager .SetStretchTex ( UIManager .eUIID .UI00LY0004_WINDOW, 0, false );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_no",true );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_yes", true );
						UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_ok", false );
					}
				}
				
				else {
					// Blocked purchases show mes, the reason set by the switch, in an OK-only
					// ShopNotice window.
					TextManager .MakeText ( "SHOP_NOTICE", mes,SceneManager .eFont .FT01, true );
					TextManager .SetPosition ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_PosX, GetMessageItem ( mes_cat, 0 ) .m_PosY, -200.0f );
					TextManager .SetRotation ( "SHOP_NOTICE", 0.0f, 180.0f, 0.0f );
					TextManager .SetScale ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_SclX, GetMessageItem ( mes_cat, 0 ) .m_SclY, 0.0f );
					TextManager .SetTextAnchor ( "SHOP_NOTICE",GetMessageItem ( mes_cat, 0 ) .m_Anchor );
					TextManager .SetColor ( "SHOP_NOTICE", GetMessageItem ( mes_cat, 0 ) .m_ColR, GetMessageItem ( mes_cat, 0 ) .m_ColG, GetMessageItem ( mes_cat, 0 ) .m_ColB, 1.0f );

					UIManager .MakeUI ( UIManager .eUIID .UI00LY0004_WINDOW, 0, true );
					UIManager .SetProcessState ( UIManager .eUIID .UI00LY0004_WINDOW, UIManager .eProcessState .ShopNotice, 0 );
					UIManager .SetStretchTex ( UIManager .eUIID .UI00LY0004_WINDOW, 0, false );
					UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_no",false );
					UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_yes", false );
					UIManager .SetDisp ( UIManager .eUIID .UI00LY0004_WINDOW, 0, "btn_ok", true );
				}
			}
		}

		// 絞込みしてたら解除
		if ( SingletonMonoBehaviour<SceneManager> .Instance .m_ShopSearchMode > 0 ) {
			// A non-zero search mode is reset to 0, and touch state and touch time are cleared,
			// after the window has already been built.
			SingletonMonoBehaviour<SceneManager> .Instance .m_ShopSearchMode = 0;
			TapManager .ClearTouch ();
			TapManager .ClearTouchTime ();
		}
		
		// Runs on every path, hint or purchase, so each call advances the sub-state exactly once.
		SingletonMonoBehaviour<SceneManager> .Instance .m_StateManager .NextSubState ();
	}
}
