/*
 * Runs the shop purchase flow, the sound and camera settings, the time-zone dialog and the echo
 * book screen, all as static methods that read and write state on
 * SingletonMonoBehaviour<SceneManager>.Instance, mostly its m_SaveData. BuyItem takes the item id
 * held in m_ReservedItem, pays for it unless it is one of the store-handled ids, applies its
 * effect, and then picks the next sub state or UI teardown. The timed effects it starts store
 * start and end ticks in m_SaveData, and CheckItemEffectTicks later compares them with the clock
 * and clears the matching item counts once a window is over. The galviro and book helpers all
 * index save arrays by m_PlayGalviroId, so that id must be valid before any of them is called.
 */
using UnityEngine;

// ==============================================================================
// シーンマネージャークラス
// ==============================================================================
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    /// <summary>
    /// Finishes the purchase of m_ReservedItem after the confirm dialog: it removes the shop texts,
    /// charges for the item, runs the item's effect through the switch, updates the owned count and
    /// New badges, and then leaves the shop screen or changes the sub state. If payment fails, it
    /// shows a notice dialog instead.
    /// </summary>
    public static void BuyItem()
    {
        // メッセージ削除
        TextManager.DeleteTextObj("SHOP_NOTICE");
        TextManager.DeleteTextObj("SHOP_CONFIRM");

        // item_id is used directly as an index into m_ItemInfo and, later, into item_state, so
        // m_ReservedItem must hold a valid item index when this runs.
        int     item_id = SingletonMonoBehaviour<SceneManager>.Instance.m_ReservedItem;
        int     wp      = 0;
        // add marks the ids that skip point payment; for these, AddItemNum is not called and the
        // flow ends in sub state 3 instead of BackShop.
        bool    add     = false;
        bool    exec    = false;

        // These ids skip ConsumeItemMoney and AddGalviroPoint entirely and always set exec; ids 23
        // to 25 then go to StoreManager.Buy in the switch below.
        if (item_id == SceneManager.c_LayerMarquee || item_id == 23 || item_id == 24 || item_id == 25)
        {
            add  = true;
            exec = true;
        }
        else
        {
            // For all other items the price m_Buy is consumed first. AddGalviroPoint returning -2
            // is treated as "not enough points", which leaves exec false and shows the shortage
            // dialog below.
            int ret = ConsumeItemMoney(item_id, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_Buy);
            if (AddGalviroPoint(-1 * ret) != -2)
            {
                exec = true;
            }
        }

        if (exec == true)
        {
            switch (item_id)
            {
                case    1:
                case    2:
                    // Level-up items act only while bonsai_level is below 9; at 9 or above this
                    // block is skipped, but the ownership, New-badge and UI steps after the switch
                    // still run for the item.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level < 9)
                    {
                        // When bit 1 of the item's state is set, bit 2 is added; an item whose bit
                        // 1 is clear is left unchanged.
                        if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 1) != 0)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] |= 2;
                        }

                        // wp captures the old level's m_GalviroTotalMax before bonsai_level is
                        // incremented, so the increment must stay between the two reads. Example:
                        // old max 30, new max 50 gives wp = 20.
                        wp = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_GalviroTotalMax;
                        // review_state is reset only when it is exactly 1; any other value is kept
                        // across the level-up.
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state == 1)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state = 0;
                        }
                        // ReMoveGalviro and ReMoveInsectPest run after the increment, so they see
                        // the new level. m_BonsaiInfo is indexed by level - 1, so bonsai_level
                        // must be at least 1 here.
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level ++;
                        ReMoveGalviro();
                        ReMoveInsectPest();

                        wp = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_GalviroTotalMax - wp;
                                
                        // After a level-up, the saved camera goes back to the fixed look-at height
                        // and rotation and takes its distance from the new level's m_ZoomOut,
                        // which again relies on bonsai_level - 1 being a valid m_BonsaiInfo index.
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y    = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraLookAt.y;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_x     = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraRotate.x;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance     = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_ZoomOut;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_scale_state  = 0;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y_big = 100f;

                        SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_TREE_LEVELUP, true, 1.0f);
                        // Items 1 and 2 pass false to BonsaiLvUp, while items 3 to 8 run the same
                        // steps but pass true; apart from that flag, the two case blocks are
                        // identical, so a change to one should usually be made in both.
                        BonsaiLvUp(false);
                    }
                    break;
                case    3:
                case    4:
                case    5:
                case    6:
                case    7:
                case    8:
                    // Same level cap, item_state bit rule and read-increment-read order as the
                    // block for items 1 and 2.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level < 9)
                    {
                        if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] & 1) != 0)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_id] |= 2;
                        }

                        wp = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_GalviroTotalMax;
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state == 1)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.review_state = 0;
                        }
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level ++;
                        ReMoveGalviro();
			            ReMoveInsectPest();

                        wp = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_GalviroTotalMax - wp;

                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y    = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraLookAt.y;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_rotate_x     = SingletonMonoBehaviour<SceneManager>.Instance.c_SetCameraRotate.x;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_distance     = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level - 1].m_ZoomOut;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_scale_state  = 0;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.cam_look_at_y_big = 100f;

                        SoundManager.PlayJINGLE(SoundManager.eJINGLE.KO_JINGLE_TREE_LEVELUP, true, 1.0f);
                        BonsaiLvUp(true);
                    }
                    break;
                case    12:
                    // Item 12 is charged through the point path above, unless it matches
                    // c_LayerMarquee, and then goes to StoreManager.Buy with index 3.
                    StoreManager.Buy( 3 );
                    break;
                case    21:
                    // Items 21 and 22 share one timed slot: an index of 2 is treated as item 22
                    // being active, so its owned count is zeroed before item 21 takes over the
                    // slot.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index == 2)
                    {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[22] = 0;
                    }
                    // Buying restarts the window from the current time instead of extending it, so
                    // any time left on an earlier purchase is replaced.
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks = System.DateTime.Now.Ticks;
                    // The length comes from the item's m_ParamB and m_ParamC in the hour and
                    // minute slots of ConvHHMMSS2Ticks, with 0 seconds; DateTime ticks are
                    // 100-nanosecond units, so if the conversion follows that unit, one hour adds
                    // 36,000,000,000.
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks   = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks
                                        + MathManager.ConvHHMMSS2Ticks((uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamB
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamC, 0);
                    // The stored index is the item's m_ParamA truncated to a byte; the checks in
                    // cases 21 and 22 expect it to be 1 or 2 for the two items.
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index       = (byte)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamA;
                    break;
                case    22:
                    // Mirror of item 21: an active index of 1 clears the owned count of item 21
                    // before item 22 takes the slot.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index == 1)
                    {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[21] = 0;
                    }
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks = System.DateTime.Now.Ticks;
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks   = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks
                                        + MathManager.ConvHHMMSS2Ticks((uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamB
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamC, 0);
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index       = (byte)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamA;
                    break;
                case    23:
                    // Ids 23, 24 and 25 map to StoreManager.Buy indexes 0, 1 and 2 and reach here
                    // without any point payment, because they are in the add group.
                    StoreManager.Buy( 0 );
                    break;
                case    24:
                    StoreManager.Buy( 1 );
                    break;
                case    25:
	                StoreManager.Buy( 2 );
                    break;
                case    26:
                    // The rare slot follows the same pattern as the insect-pest slot: item 26
                    // clears item 27's count when index 2 is active, and item 27 clears item 26's
                    // count when index 1 is active.
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index == 2)
                    {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[27] = 0;
                    }
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks = System.DateTime.Now.Ticks;
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks   = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks
                                        + MathManager.ConvHHMMSS2Ticks((uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamB
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamC, 0);
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index       = (byte)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamA;
                    break;
                case    27:
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index == 1)
                    {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[26] = 0;
                    }
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks = System.DateTime.Now.Ticks;
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks   = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks
                                        + MathManager.ConvHHMMSS2Ticks((uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamB
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamC, 0);
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index       = (byte)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamA;
                    break;
                case    28:
                    // Item 28 has no partner item, and it uses all three params as the hour,
                    // minute and second of its duration; like the others, a repurchase restarts
                    // the window from now.
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks = System.DateTime.Now.Ticks;
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_end_ticks   = SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks
                                        + MathManager.ConvHHMMSS2Ticks((uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamA
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamB
                                                                    ,(uint)SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_ParamC);
                    break;
                case    29:
                    // 育ち加速量を決定
                    SingletonMonoBehaviour<SceneManager>.Instance.m_SetyouzaiLv = SingletonMonoBehaviour<SceneManager>.Instance.GalviroRandomLvUp();
                    // The value returned by GalviroRandomLvUp is kept in m_SetyouzaiLv before the
                    // switch to sub state 100, so that state can read it.
                    SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(100);
                    Debug.Log("item seityou");
                    break;
                default:    break;
            }

            // 所有数追加
            if (add == false)
            {
                // Every paid item, level-up items included, has its owned count raised here;
                // store-handled ids are skipped.
                AddItemNum(item_id);
            }
            
            // New表示削除
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_Category == 1)
            {
                // Category 1 badges are keyed by item_id + 1, so item 5 removes key 6.
                UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, item_id + 1);
            }
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[item_id].m_Category == 2)
            {
                // Category 2 badges are keyed by item_id + 101, so item 21 removes key 122; items
                // in other categories keep their badge.
                UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, item_id + 100 + 1);
            }
            
            // 木のレベルアップ以外はショップへ戻る
            if (item_id >= 1 && item_id <= 8)
            {
                // For ids 1 to 8, the shop item, lock, New and sold objects are removed with key
                // 9999 and the window with key 0, so the shop list does not come back; this
                // happens whether or not the level-up above ran.
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 9999);
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK , 9999);
                UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 9999);
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0004_SOLD, 9999);
                UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
            }
            else if (add == false)  // 課金アイテムはバックショップしない
            {
                // Item 29 sets sub state 100 a second time instead of calling BackShop, which
                // keeps the flow in the state chosen inside the switch.
                if (item_id == 29) {
                    SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(100);
                }else{
                    BackShop();
                }
            }else{
                 // Store-handled ids end in sub state 3 and never call BackShop.
                 SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(3);   
            }
        }
        else
        {
            // Reached only when AddGalviroPoint reported -2. The notice is built with only the OK
            // button visible.
            StringManager.eMesID        mes_message_id = StringManager.eMesID.M005_10;   // お金が足りない
            
            // ダイアログ
            TextManager.MakeText("SHOP_NOTICE", GetMessage(StringManager.eMesID.M040_00, item_id) + GetMessage(mes_message_id), SceneManager.eFont.FT01);
            // The text is built from two messages, but its position, scale, anchor and color all
            // come from the M005_10 entry; z is -200, and it is turned 180 degrees around y like
            // the other dialogs in this class.
            TextManager.SetPosition("SHOP_NOTICE", GetMessageItem(mes_message_id).m_PosX, GetMessageItem(mes_message_id).m_PosY, -200.0f);
            TextManager.SetRotation("SHOP_NOTICE", 0.0f, 180.0f, 0.0f);
            TextManager.SetScale("SHOP_NOTICE", GetMessageItem(mes_message_id).m_SclX, GetMessageItem(mes_message_id).m_SclY, 0.0f);
            TextManager.SetTextAnchor("SHOP_NOTICE", GetMessageItem(mes_message_id).m_Anchor);
            TextManager.SetColor("SHOP_NOTICE", GetMessageItem(mes_message_id).m_ColR, GetMessageItem(mes_message_id).m_ColG, GetMessageItem(mes_message_id).m_ColB, 1.0f);

            // ウィンドウ
            UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
            // The window is deleted and then made again, so a confirm window left from the
            // purchase is replaced by a fresh one set to the ShopNotice process state.
            UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
            UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.ShopNotice, 0);
            UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
            UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
            UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
            UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);
        }
    }
    
    // SE設定バーを設定
    public static void SetSEVolume( float vol = 1.0f )
    {
        // Only the saved level is written here, with no clamping, so callers must pass the range
        // the volume bar expects; the default argument is 1.0.
        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.se_output_level        = vol;
    }
    
    // BGM設定バーを設定
    public static void SetBGMVolume( float vol = 1.0f )
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bgm_output_level       = vol;
    }
    
    // MASTER設定バーを設定
    public static void SetMasterVolume( float vol = 1.0f )
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.master_output_level    = vol;
    }
        
    /// <summary>
    /// Confirms the time-zone notice: the Cultivate scene is queued in m_NextScene and sub state
    /// 9999 is set before the dialog objects are removed and the CURTAIN blackout begins with the
    /// value 15.
    /// </summary>
    public static void ChangeTimeZoneOK()
    {
        //シーン
        SingletonMonoBehaviour<SceneManager>.Instance.m_NextScene                      = SceneManager.eSceneState.Cultivate;
        SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(9999);
        
        // メッセージ削除
        TextManager.DeleteTextObj("CHANGE_TIME_ZONE");
        
        // ウィンドウ
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0004_WINDOW, 0);
     
        //フェード
        FadeManager.BlackOut("CURTAIN", 15f);
    }
    
    // 時間帯変更
    public static void ChangeTimeZone()
    {
        // メッセージ削除
        TextManager.DeleteTextObj("BACK_TITLE");
        
        // UIオブジェクト削除
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 10);
        UIManager.DeleteUIObj(UIManager.eUIID.UI02LY0002_BTNZOOM, 0);
        UIManager.DeleteUIObj(UIManager.eUIID.UI09LY0000_KODAMANUM, 0);        

        // Every GUI object is cleared, and the main buttons and the window have their process
        // state set to Non, so no earlier button action stays active under the notice.
        UIManager.DeleteGUIObjAll();
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.Non, 0);
        
        // シーンの表示順序の変更(Z)
        UIManager.SetPositionZ(UIManager.eUIID.UI05LY0001_SHOPITEM, 0.0f, 1000);

        // ダイアログ
        StringManager.eMesID        mes_id = StringManager.eMesID.M000_00;
        
        // ダイアログ
        TextManager.MakeText("CHANGE_TIME_ZONE", GetMessage(StringManager.eMesID.M006_00), SceneManager.eFont.FT01);
        // mes_id is set to M006_00 before the layout calls so that position, scale, anchor and
        // color match the message just created.
        mes_id = StringManager.eMesID.M006_00;
        TextManager.SetPosition("CHANGE_TIME_ZONE",  GetMessageItem(mes_id).m_PosX, GetMessageItem(mes_id).m_PosY, -200.0f);
        TextManager.SetRotation("CHANGE_TIME_ZONE", 0.0f, 180.0f, 0.0f);
        TextManager.SetScale("CHANGE_TIME_ZONE", GetMessageItem(mes_id).m_SclX, GetMessageItem(mes_id).m_SclY, 0.0f );
        TextManager.SetTextAnchor("CHANGE_TIME_ZONE", GetMessageItem(mes_id).m_Anchor);
        TextManager.SetColor("CHANGE_TIME_ZONE", GetMessageItem(mes_id).m_ColR, GetMessageItem(mes_id).m_ColG, GetMessageItem(mes_id).m_ColB, 1.0f);

        // ウィンドウ
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.ChangeTimeZone, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);
        // Unlike the shop notice, this window also shows its page element together with the OK
        // button.
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "page", true);
        
        // Sub state 200 is set last, after the dialog is fully built.
        SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState(200);
    }
    
    // カメラズームズームイン
    public static void ZoomInCamera()
    {
        // カメラの距離セット
        CameraManager.SetCameraDistance( SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomIn );
    }
    
    // カメラズームズームアウト
    public static void ZoomOutCamera()
    {
        // カメラの距離セット
        CameraManager.SetCameraDistance( SingletonMonoBehaviour<SceneManager>.Instance.m_CameraZoomOut );
    }
    
    // 「カメラ操作を無効にする」をOFF
    public static void OffZoomBarCamera()
    {
        // The zoom bar and the zoom buttons each have their own flag, m_IsOnZoomBarCamera and
        // m_IsOnZoomCamera; these two setters and the two below write different fields even though
        // their Japanese comments are the same.
        SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnZoomBarCamera = false;
    }
    
    // 「カメラ操作を無効にする」をON
    public static void OnZoomBarCamera()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnZoomBarCamera = true;
    }
    
    // 「カメラ操作を無効にする」をOFF
    public static void OffZoomCamera()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnZoomCamera = false;
    }
    
    // 「カメラ操作を無効にする」をON
    public static void OnZoomCamera()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnZoomCamera = true;
    }
    
    // 「カメラ操作を無効にする」のチェック
    public static bool IsOnZoomBarCamera()
    {
        // Only the bar flag has a getter in this class; m_IsOnZoomCamera is only written here.
        return SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnZoomBarCamera;
    }
    
    // 探す・こさがしモードかをチェック
    public static bool IsGalviroSearchMode()
    {
        // Modes 0 and 2 count as search modes; any other value of m_BonsaiMode returns false.
        if ( SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiMode == 0
        ||   SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiMode == 2
        )
        {
            return true;
        }
        return false;
    }
    
    // 指定されたコダマをつかまえたかをチェック
    public static bool ExistGetGalviro()
    {
        // Indexes get_galviro_num by m_PlayGalviroId, so the current galviro id must be within the
        // save array.
        if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] > 0 )
        {
            // Any count above zero counts as caught; zero or a negative count returns false.
            return true;
        }
        return false;
    }
    
    // バー操作を無効にする
    public static void OffBarSound(SoundManager.eVolume vol_kind)
    {
        // Each volume kind has its own bar flag; a value outside SE, BGM and Master changes
        // nothing.
        switch (vol_kind)
        {
            case SoundManager.eVolume.SE:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundSE = false;
                break;
            case SoundManager.eVolume.BGM:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundBGM = false;
                break;
            case SoundManager.eVolume.Master:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundMaster = false;
                break;
            default:
                break;
        }
    }

    // バー操作を有効にする
    public static void OnBarSound(SoundManager.eVolume vol_kind)
    {
        // Mirror of OffBarSound, setting the same three flags to true.
        switch (vol_kind)
        {
            case SoundManager.eVolume.SE:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundSE = true;
                break;
            case SoundManager.eVolume.BGM:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundBGM = true;
                break;
            case SoundManager.eVolume.Master:
                SingletonMonoBehaviour<SceneManager>.Instance.m_IsOnBarSoundMaster = true;
                break;
            default:
                break;
        }
    }
    
    // 図鑑NO.を取得
    public static int GetBookNumber()
    {
        // Uses the current m_PlayGalviroId as the index into m_GalviroInfo, so that id must be
        // valid.
        return SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId].m_BookNumber;
    }

    // コダマ取得数を取得
    public static int GetGalviroNum()
    {
        return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId];
    }

    /// <summary>
    /// This overload takes an explicit id instead of m_PlayGalviroId and has the same bounds
    /// requirement on get_galviro_num.
    /// </summary>
    public static int GetGalviroNum(int id)
    {
        return SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[(int) id];
    }
    
    // はじめからもってるコダマのこだまポイント量 
    public static int GetBasicGalviroPoint()
    {
        // Passes the current galviro id and false to CharacterManager.GetAllNoteGalviroPoint and
        // returns that total unchanged.
        return CharacterManager.GetAllNoteGalviroPoint( SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId, false );
    }

    /// <summary>
    /// Forwards to the int overload with the current m_PlayGalviroId.
    /// </summary>
    public static int GetAddGalviroPoint()
    {
        return GetAddGalviroPoint((int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId);
    }
    
    // 図鑑解放状況を取得
    public static int GetGalviroBookState()
    {
        // The int overload may be called twice; its results 1 and 2 are passed through, and any
        // other value, such as 3, is returned as 0.
        if ( GetGalviroBookState((int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId) == 1)
        {
            return 1;
        }
        else if ( GetGalviroBookState((int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId) == 2)
        {
            return 2;
        }
        return 0;
    }
    
    // 図鑑オープン
    public static bool IsOpenEchoBook()
    {
        return SingletonMonoBehaviour<SceneManager>.Instance.m_IsOpenEchoBook;
    }
    /// <summary>
    /// Stores the open flag and, on open, updates the current galviro's book bits, shows its name
    /// if read and clears the global New flag; on close, it removes the info texts and sets the
    /// flag again.
    /// </summary>
    public static void SetOpenEchoBook(bool is_open = true)
    {
        SingletonMonoBehaviour<SceneManager>.Instance.m_IsOpenEchoBook = is_open;
        // The bits are kept in pairs, where bit 1 promotes to bit 2 and bit 4 promotes to bit 8,
        // so the high bit of each pair is only set once its low bit already exists.
        if ( SingletonMonoBehaviour<SceneManager>.Instance.m_IsOpenEchoBook == true )
        {
            // 開いた時点で一瞬でもフラグOnであれば既読扱い
            if ( (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] & 1) != 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] |= 2;
            }
            // The second pair works the same way as the first, with bit 4 promoting to bit 8 while
            // the book is open.
            if ( (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] & 4) != 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] |= 8;
            }

            // 既読であれば名称を表示
            if ( (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId] & 2) != 0)
            {
                // A name is shown only once bit 2 is set, which the promotion above can do during
                // this same call.
                UIManager.SetDisp(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, "nameCLOSE", false);
                UIManager.SetBookName(UIManager.eUIID.UI06LY0003_ZUKANINFO, 0, (int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId);
            }
            
            // 図鑑を開けばNewは必ず消えるため、UIも消しておく
            UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
            // Element 0 of galviro_book_state doubles as a global flag. Bit 128 is cleared while
            // the book is open and set again on close, which drives the book's New badge (UI key
            // 2000).
            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[0] &= 127;
        }
        else
        {
            TextManager.DeleteTextObj("GALVIRO_INFO_A");
            TextManager.DeleteTextObj("GALVIRO_INFO_B");
            // Closing sets bit 128 of element 0 again, and the info texts are removed so that they
            // do not stay on screen after the book is closed.
            SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_book_state[0] |= 128;
        }
    }
    
    /// <summary>
    /// Draws the description texts for the current galviro: A whenever its book number is above
    /// zero, and B as well when its level is above 1; when EnableEchoBook is false, both texts are
    /// removed instead.
    /// </summary>
    public static void DispGalviroDiscription()
    {
        // 一瞬でも図鑑が解放されていれば表示する
        if (!EnableEchoBook())
        {
            TextManager.DeleteTextObj("GALVIRO_INFO_A");
            TextManager.DeleteTextObj("GALVIRO_INFO_B");
        }
        else if ( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId].m_BookNumber > 0 )
        {
            // The message offset is (book number - 1) * 2, so book number 3 passes 4 to both the A
            // and the B message; a book number of 0 or less leaves any existing texts untouched.
            StringManager.eMesID        mes_id = StringManager.eMesID.M000_00;
            
            // ダイアログ
            TextManager.MakeText("GALVIRO_INFO_A", GetMessage(StringManager.eMesID.M011_00, ((SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId].m_BookNumber - 1) * 2)), SceneManager.eFont.FT01);
            mes_id = StringManager.eMesID.M011_00;
            TextManager.SetPosition("GALVIRO_INFO_A",  GetMessageItem(mes_id).m_PosX, GetMessageItem(mes_id).m_PosY, -200.0f);
            TextManager.SetRotation("GALVIRO_INFO_A", 0.0f, 180.0f, 0.0f);
            TextManager.SetScale("GALVIRO_INFO_A", GetMessageItem(mes_id).m_SclX, GetMessageItem(mes_id).m_SclY, 0.0f );
            TextManager.SetTextAnchor("GALVIRO_INFO_A", GetMessageItem(mes_id).m_Anchor);
            TextManager.SetColor("GALVIRO_INFO_A", GetMessageItem(mes_id).m_ColR, GetMessageItem(mes_id).m_ColG, GetMessageItem(mes_id).m_ColB, 1.0f);
            TextManager.SetStretchPos("GALVIRO_INFO_A", false);

            // レベル2以上であれば表示する
            if (GetGalviroLevel((int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId) > 1)
            {
                // ダイアログ
                TextManager.MakeText("GALVIRO_INFO_B", GetMessage(StringManager.eMesID.M011_01, ((SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[(int) SingletonMonoBehaviour<SceneManager>.Instance.m_PlayGalviroId].m_BookNumber - 1) * 2)), SceneManager.eFont.FT01);
                // B reuses the same offset with the M011_01 base and is created only when
                // GetGalviroLevel returns 2 or more.
                mes_id = StringManager.eMesID.M011_01;
                TextManager.SetPosition("GALVIRO_INFO_B",  GetMessageItem(mes_id).m_PosX, GetMessageItem(mes_id).m_PosY, -200.0f);
                TextManager.SetRotation("GALVIRO_INFO_B", 0.0f, 180.0f, 0.0f);
                TextManager.SetScale("GALVIRO_INFO_B", GetMessageItem(mes_id).m_SclX, GetMessageItem(mes_id).m_SclY, 0.0f );
                TextManager.SetTextAnchor("GALVIRO_INFO_B", GetMessageItem(mes_id).m_Anchor);
                TextManager.SetColor("GALVIRO_INFO_B", GetMessageItem(mes_id).m_ColR, GetMessageItem(mes_id).m_ColG, GetMessageItem(mes_id).m_ColB, 1.0f);
                TextManager.SetStretchPos("GALVIRO_INFO_B", false);
            }
        }
    }

    // アイテム効果ティック判定
    private static void CheckItemEffectTicks()
    {
        // For each timed effect, an effect is ended whenever the clock is outside its start to end
        // window, and change records whether any owned count actually had to be cleared.
        bool    change = false;
        
        // 殺虫剤判定
        if ( System.DateTime.Now.Ticks < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks  || System.DateTime.Now.Ticks >= SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks  )
        {
            // The window is half-open: with start 100 and end 200, a time of 150 is active and 200
            // ends it, and a clock set back before start also ends it; with both ticks at 0 the
            // test always passes, but the counts are already 0, so nothing changes.
            change = false;
            if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[21] > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[21] = 0;
                change = true;
            }
            if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[22] > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[22] = 0;
                change = true;
            }
            if ( change )
            {
                // The ticks and index are reset only when a count was cleared, so repeated calls
                // after expiry leave the save data alone.
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks   = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index       = 0;
                // Shop item key 1000 belongs to the insect-pest effect, 2000 to the rare effect
                // and 3000 to item 28, and each is removed only when its own effect is cleared.
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 1000);
            }
        }
        
        // レア判定
        if ( System.DateTime.Now.Ticks < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks  || System.DateTime.Now.Ticks >= SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks  )
        {
            // Same half-open window test and reset for the rare slot, which covers items 26 and
            // 27.
            change = false;
            if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[26] > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[26] = 0;
                change = true;
            }
            if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[27] > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[27] = 0;
                change = true;
            }
            if ( change )
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks   = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index       = 0;
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 2000);
            }
        }
        
        // もちもち判定
        if ( System.DateTime.Now.Ticks < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks  || System.DateTime.Now.Ticks >= SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_end_ticks  )
        {
            // Item 28 has no index field, so only its count and ticks are reset, and only when the
            // count is above zero.
            if ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[28] > 0)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[28] = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_start_ticks = 0;
                SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.moti_end_ticks   = 0;
                UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 3000);
            }
        }
    }
}
