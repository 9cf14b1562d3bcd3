/*
 * Static entry points on the SceneManager singleton that change shared state on
 * SceneManager.Instance, and for some of them ask the state manager to re-enter a scene. Level,
 * time-zone and character changes write a field, set m_NextScene to the current main state and set
 * sub-state 9999. The Echo transitions use the same sub-state but set m_NextScene to Echo. Zoom
 * and Y-rotation toggles flip a flag without any restart, and motion calls play an animation on
 * the selected character and record it. Message calls forward to StringManager, and the three
 * description transitions tear down the menu UI and build a window with two positioned texts.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// シーンマネージャー
/// ゲーム全体の流れの制御および呼出しの一元管理クラス
/// </summary>
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    /// <summary>
    /// Raises m_BonsaiLevel by one and restarts the current scene, but only while the level is
    /// below 9, so 9 is the ceiling. From 8 it becomes 9 and restarts; at 9 the call does nothing
    /// at all, not even a restart.
    /// </summary>
    public static void PlusLevel()
    {
        // レベルを上げる
        if (SceneManager.Instance.m_BonsaiLevel < 9)
        {
            ++SceneManager.Instance.m_BonsaiLevel;

            // 再起動する
            SceneManager.Instance.m_NextScene = (eSceneState)SceneManager.Instance.m_StateManager.GetMainState();
            // Setting m_NextScene to the current main state and then sub-state 9999 is the restart
            // pair this file repeats. Because the next scene equals the current one, the same
            // scene is entered again with the new level; the two writes belong together.
            SceneManager.Instance.m_StateManager.SetSubState(9999);
        }
    }
    /// <summary>
    /// Only writes 0.5f into slot 0 of m_RegFloat; no other field is touched and nothing else is
    /// called. m_RegFloat must already hold at least one element, or the index throws.
    /// </summary>
    public static void Save()
    {
        SceneManager.Instance.m_RegFloat[0] = 0.5f;
    }
    #region 時間帯
    /// <summary>
    /// Cycles m_TimeZone through 0, 1, 2 and back to 0, then restarts the current scene with the
    /// same pair as PlusLevel. Example: 2 is incremented to 3, fails the range check and is set to
    /// 0.
    /// </summary>
    public static void ChangeTime()
    {
        // 時間帯を変える
        ++SceneManager.Instance.m_TimeZone;
        if (SceneManager.Instance.m_TimeZone > 2)
        {
            SceneManager.Instance.m_TimeZone = 0;
        }

        // 再起動する
        SceneManager.Instance.m_NextScene = (eSceneState)SceneManager.Instance.m_StateManager.GetMainState();
        SceneManager.Instance.m_StateManager.SetSubState(9999);
    }
    #endregion
    #region ズーム
    /// <summary>
    /// Flips m_EnableZoom; the if/else is a plain negation. No restart is requested, so the new
    /// value applies wherever m_EnableZoom is next read in the running scene.
    /// </summary>
    public static void EnableZoom()
    {
        // カメラズームを変える
        if (SceneManager.Instance.m_EnableZoom)
        {
            SceneManager.Instance.m_EnableZoom = false;
        }
        else
        {
            SceneManager.Instance.m_EnableZoom = true;
        }
        // 再起動はしない
    }
    #endregion
    #region Y回転
    /// <summary>
    /// Same toggle shape as EnableZoom, applied to m_EnableMoveY and again without a restart.
    /// </summary>
    public static void EnableMoveY()
    {
        // Yの回転を変える
        if (SceneManager.Instance.m_EnableMoveY)
        {
            SceneManager.Instance.m_EnableMoveY = false;
        }
        else
        {
            SceneManager.Instance.m_EnableMoveY = true;
        }
        // 再起動はしない
    }
    #endregion

    #region キャラクター選択
    /// <summary>
    /// Steps m_CharacterID down through the range 0 to 32, which is 33 IDs, wrapping at the bottom.
    /// Example: 0 becomes -1, fails the check and is set to 32.
    /// </summary>
    public static void MinusChar()
    {
        // キャラクターを変える
        --SceneManager.Instance.m_CharacterID;
        if (SceneManager.Instance.m_CharacterID < 0)
        {
            SceneManager.Instance.m_CharacterID = 32;
        }
        // The recorded animation is reset to TOUJOU together with the character, so
        // m_CharacterAnimID does not carry the previous character's motion into the restarted
        // scene.
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TOUJOU;

        // 再起動する
        SceneManager.Instance.m_NextScene = (eSceneState)SceneManager.Instance.m_StateManager.GetMainState();
        SceneManager.Instance.m_StateManager.SetSubState(9999);
    }
    /// <summary>
    /// Mirror of MinusChar: 32 becomes 33, fails the check and wraps to 0. The bound 32 appears in
    /// both methods, and the motion methods cast m_CharacterID straight to eCharaID, so a change to
    /// the range must be made in all of them.
    /// </summary>
    public static void PlusChar()
    {
        // キャラクターを変える
        ++SceneManager.Instance.m_CharacterID;
        if (SceneManager.Instance.m_CharacterID > 32)
        {
            SceneManager.Instance.m_CharacterID = 0;
        }
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TOUJOU;

        // 再起動する
        SceneManager.Instance.m_NextScene = (eSceneState)SceneManager.Instance.m_StateManager.GetMainState();
        SceneManager.Instance.m_StateManager.SetSubState(9999);
    }
    #endregion
    #region モーション再生
    /// <summary>
    /// Every motion method has one shape. It plays the named animation for the character in
    /// m_CharacterID, with index 0 and the top UV animation script data, then stores the same ID in
    /// m_CharacterAnimID so the field matches the last motion requested. None of them restarts the
    /// scene.
    /// </summary>
    public static void Toujou()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.TOUJOU, SceneManager.GetUVAnimScriptDataTop(), false);
        // Written after PlayAnimation, so if that call throws, m_CharacterAnimID keeps the
        // previous motion.
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TOUJOU;
    }
    public static void Taiki()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.TAIKI, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TAIKI;
    }
    public static void TalkA()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.TALK_A, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TALK_A;
    }
    public static void TalkB()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.TALK_B, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TALK_B;
    }
    public static void TalkC()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.TALK_C, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.TALK_C;
    }
    public static void Panic()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.PANIC, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.PANIC;
    }
    public static void Listen()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.LISTEN, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.LISTEN;
    }
    public static void Escape()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.ESCAPE, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.ESCAPE;
    }
    public static void SpecialA()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.SPECIAL_A, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.SPECIAL_A;
    }
    public static void SpecialB()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.SPECIAL_B, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.SPECIAL_B;
    }
    public static void SpecialC()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.SPECIAL_C, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.SPECIAL_C;
    }
    public static void SpecialD()
    {
        CharacterManager.PlayAnimation((CharacterManager.eCharaID)SceneManager.Instance.m_CharacterID, 0, CharacterManager.eAnimID.SPECIAL_D, SceneManager.GetUVAnimScriptDataTop(), false);
        SceneManager.Instance.m_CharacterAnimID = CharacterManager.eAnimID.SPECIAL_D;
    }
    #endregion

    #region 演奏会シーン
    /// <summary>
    /// Records the echo ID and the character in shared fields, then requests a scene change. This
    /// overload is the one that sets m_PlayGalviroId, which the parameterless overload reads back.
    /// </summary>
    public static void NextSceneEcho(int echo_id, CharacterManager.eCharaID char_id)
    {
        SceneManager.Instance.m_EchoID = echo_id;
        SceneManager.Instance.m_PlayGalviroId = char_id;

        // Echo is chosen directly here, not the current main state as in the restart methods,
        // while sub-state 9999 is the same.
        SceneManager.Instance.m_NextScene = eSceneState.Echo;
        SceneManager.Instance.m_StateManager.SetSubState(9999);
    }
    /// <summary>
    /// 演奏会シーンに進行する
    /// </summary>
    public static void NextSceneEcho()
    {
        // This overload reuses the character set earlier as the echo ID. It relies on a prior call
        // having set m_PlayGalviroId.
        SceneManager.Instance.m_EchoID = (int)SceneManager.Instance.m_PlayGalviroId;

        // Same request as the two-argument overload; only the source of m_EchoID differs.
        SceneManager.Instance.m_NextScene = eSceneState.Echo;
        SceneManager.Instance.m_StateManager.SetSubState(9999);
    }
    #endregion
    #region メッセージ取得
    /// <summary>
    /// Thin forwarders to StringManager with the same arguments and results. offset defaults to 0,
    /// which is the value every call in this file passes.
    /// </summary>
    public static string GetMessage(StringManager.eMesID id, int offset = 0)
    {
        return StringManager.GetMessage(id, offset);
    }
    public static StringManager.MessageItem GetMessageItem(StringManager.eMesID id, int offset = 0)
    {
        return StringManager.GetMessageItem(id, offset);
    }
    /// <summary>
    /// Byte length (int) and width (float) of a string are both computed entirely by StringManager.
    /// </summary>
    public static int GetMessageLengthByte(string message)
    {
        return StringManager.GetMessageLengthByte(message);
    }
    public static float GetMessageWidthByte(string message)
    {
        return StringManager.GetMessageWidthByte(message);
    }
    #endregion

    #region 商店説明に遷移する
    /// <summary>
    /// Switches from the menu to the shop description. It clears the processing state of the three
    /// menu buttons, sets m_DescriptionState to 1 and sub-state 100, and deletes the description
    /// texts and the large-button and NEW UI objects. It then builds the heading image and an
    /// OK-only window and creates two texts from M002_00 and M002_01. The cultivate and book
    /// methods below repeat this exactly, differing only in the state value (2, 3) and the message
    /// pairs.
    /// </summary>
    public static void NextDescriptionOfShop()
    {
        // ボタンの処理中を解除しておく
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

        // 説明ステートを変える
        SceneManager.Instance.m_DescriptionState = 1;

        // 教えてもらうサブステートを飛ばす
        SceneManager.Instance.m_StateManager.SetSubState(100);

        // テキストを破棄する
        TextManager.DeleteTextObj("DESCRIPTION_SHOP");
        // The six text keys are removed from a fixed list; a new description key must be added
        // here and in the two sibling methods.
        TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
        TextManager.DeleteTextObj("DESCRIPTION_BOOK");
        TextManager.DeleteTextObj("DESCRIPTION_SOUND");
        TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
        TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

        // Dlgを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

        // Titleを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
        // The large buttons are removed by indices 0 to 5 and the NEW objects by indices 2000 to
        // 2005, each as a fixed run of six calls.
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

        // 画像系のUIを用意しておく
        UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
        // The heading image is placed at (0, 0.30, 20) and given process state Non, the same state
        // just set on the menu buttons.
        UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, +0.00f, +0.30f, +20.0f, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

        // 他
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.00f, 0.00f, 0.0f, 0);
        // Among the UI objects set up here, only the window gets DescriptionBack as its process
        // state; the others get Non.
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        // Of the window's three buttons only btn_ok is shown, so a single choice is offered.
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);

        // 用意したテキストを反映する
        StringManager.eMesID ID_000 = StringManager.eMesID.M000_00;

        // The first text is created under the key DESCRIPTION_SHOP and filled with M002_00. Its
        // position, scale, anchor and RGB colour come from the same message's item, with z fixed
        // at -200, a 180 degree turn about Y, scale z of 0 and alpha of 1.
        TextManager.MakeText("DESCRIPTION_SHOP", SceneManager.GetMessage(StringManager.eMesID.M002_00), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_00;
        // GetMessageItem is called again for each field rather than stored, so every read goes
        // back to StringManager with the same id and offset 0.
        TextManager.SetPosition("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_SHOP", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);

        // The second text uses the key DESCRIPTION_IMAGE with M002_01 and is laid out the same way
        // from that message's item.
        TextManager.MakeText("DESCRIPTION_IMAGE", SceneManager.GetMessage(StringManager.eMesID.M002_01), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_01;
        TextManager.SetPosition("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_IMAGE", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);
    }
    #endregion

    #region 栽培説明に遷移する
    /// <summary>
    /// Same sequence as NextDescriptionOfShop, with m_DescriptionState 2 and messages M002_02 and
    /// M002_03.
    /// </summary>
    public static void NextDescriptionOfCultivate()
    {
        // ボタンの処理中を解除しておく
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

        // 説明ステートを変える
        SceneManager.Instance.m_DescriptionState = 2;

        // 教えてもらうサブステートを飛ばす
        SceneManager.Instance.m_StateManager.SetSubState(100);

        // テキストを破棄する
        TextManager.DeleteTextObj("DESCRIPTION_SHOP");
        TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
        TextManager.DeleteTextObj("DESCRIPTION_BOOK");
        TextManager.DeleteTextObj("DESCRIPTION_SOUND");
        TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
        TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

        // Dlgを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

        // Titleを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

        // 画像系のUIを用意しておく
        UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
        UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, +0.00f, +0.30f, +20.0f, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

        // 他
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.00f, 0.00f, 0.0f, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);

        // 用意したテキストを反映する
        StringManager.eMesID ID_000 = StringManager.eMesID.M000_00;

        // The text keys stay DESCRIPTION_SHOP and DESCRIPTION_IMAGE in this method too; only the
        // message IDs change.
        TextManager.MakeText("DESCRIPTION_SHOP", SceneManager.GetMessage(StringManager.eMesID.M002_02), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_02;
        TextManager.SetPosition("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_SHOP", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);

        TextManager.MakeText("DESCRIPTION_IMAGE", SceneManager.GetMessage(StringManager.eMesID.M002_03), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_03;
        TextManager.SetPosition("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_IMAGE", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);
    }
    #endregion

    #region コダマ図鑑説明に遷移する
    /// <summary>
    /// Same sequence again, with m_DescriptionState 3 and messages M002_04 and M002_05. Within this
    /// file m_DescriptionState is the only field that records which of the three descriptions was
    /// chosen.
    /// </summary>
    public static void NextDescriptionOfBook()
    {
        // ボタンの処理中を解除しておく
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);

        // 説明ステートを変える
        SceneManager.Instance.m_DescriptionState = 3;

        // 教えてもらうサブステートを飛ばす
        SceneManager.Instance.m_StateManager.SetSubState(100);

        // テキストを破棄する
        TextManager.DeleteTextObj("DESCRIPTION_SHOP");
        TextManager.DeleteTextObj("DESCRIPTION_CULTIVATE");
        TextManager.DeleteTextObj("DESCRIPTION_BOOK");
        TextManager.DeleteTextObj("DESCRIPTION_SOUND");
        TextManager.DeleteTextObj("DESCRIPTION_ABOUTMIC");
        TextManager.DeleteTextObj("DESCRIPTION_ENJOYMENT");

        // Dlgを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 0);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 1);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 2);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 3);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 4);
        UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0003_BTNLARGE, 5);

        // Titleを破棄する
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2000);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2001);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2002);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2003);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2004);
        UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 2005);

        // 画像系のUIを用意しておく
        UIManager.MakeUI(UIManager.eUIID.UI08LY0000_MIDASHI, 0, true);
        UIManager.SetPosition(UIManager.eUIID.UI08LY0000_MIDASHI, +0.00f, +0.30f, +20.0f, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI08LY0000_MIDASHI, UIManager.eProcessState.Non, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI08LY0000_MIDASHI, 0, false);

        // 他
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetPosition(UIManager.eUIID.UI00LY0004_WINDOW, 0.00f, 0.00f, 0.0f, 0);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.DescriptionBack, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);
        
        // 用意したテキストを反映する
        StringManager.eMesID ID_000 = StringManager.eMesID.M000_00;

        // Example for this method: the first text reads M002_04 for both its string and its
        // layout.
        TextManager.MakeText("DESCRIPTION_SHOP", SceneManager.GetMessage(StringManager.eMesID.M002_04), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_04;
        TextManager.SetPosition("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_SHOP", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_SHOP", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);

        // The second text reads M002_05 in the same way.
        TextManager.MakeText("DESCRIPTION_IMAGE", SceneManager.GetMessage(StringManager.eMesID.M002_05), SceneManager.eFont.FT01, true);
        ID_000 = StringManager.eMesID.M002_05;
        TextManager.SetPosition("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_PosX, SceneManager.GetMessageItem(ID_000, 0).m_PosY, -200);
        TextManager.SetRotation("DESCRIPTION_IMAGE", 0, 180, 0);
        TextManager.SetScale("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_SclX, SceneManager.GetMessageItem(ID_000, 0).m_SclY, 0);
        TextManager.SetTextAnchor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_Anchor);
        TextManager.SetColor("DESCRIPTION_IMAGE", SceneManager.GetMessageItem(ID_000, 0).m_ColR, SceneManager.GetMessageItem(ID_000, 0).m_ColG, SceneManager.GetMessageItem(ID_000, 0).m_ColB, 1);
    }
    #endregion
}
