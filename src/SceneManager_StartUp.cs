/*
 * Runs the startup part of SceneManager's state machine and two helpers for a counting-up points
 * display. Init sets up screen scaling and a white curtain and starts reading the data pack. Logo
 * waits for that read, then loads the master tables and sorts generation-rate records into
 * level-by-spuit buckets. Title builds the title screen, waits for a tap and switches to
 * m_NextScene. Each state reads m_StateManager's substate, moves on with NextSubState, SetSubState
 * or SetMainState, and sends unknown substates to StateError. CalcChangeGalviroPoint picks a step
 * from the size of the gap and CalcDispGalviroPoint moves m_NowGalviroPoint toward
 * m_TargetGalviroPoint by it, so they are called in that order.
 */
using UnityEngine;

/// <summary>
/// シーンマネージャ.
/// </summary>
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    /// <summary>
    /// 描画用こだま数算出
    /// </summary>
    private void CalcDispGalviroPoint()
    {
        //表示中のこだま数と目的数が一致したら表示こだま数の値調整しない
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint == SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint)
        {
            return;
        }

        int diff_num = Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint - SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint);
        // The step comes from CalcChangeGalviroPoint, which must run before this call for it to
        // match the current gap; a zero step leaves the display where it is.
        int change_num = (int)SingletonMonoBehaviour<SceneManager>.Instance.m_ChangeGalviroPoint;

        // Clamping the step to the gap stops the counter from overshooting: now 995, target 1000
        // gives a step of 10, which is cut to 5 and lands exactly on 1000.
        if (change_num > diff_num)
        {
            change_num = diff_num;
        }

        //今のこだま数のほうが多い場合は計算中のこだまポイントから減らす
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint > SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint)
        {
            // A clamped step can reach the target but never pass it, so the equality check at the
            // top ends the approach.
            SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint -= change_num;
        }
        //今のこだま数のほうが少ない場合は計算中のこだまポイントに足す
        else
        {
            SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint += change_num;
        }
    }

    /// <summary>
    /// 描画用こだまポイント増減値算出
    /// </summary>
    private static void CalcChangeGalviroPoint()
    {
        //表示中のこだま数と目的数が一致したら増減値の値調整しない
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint == SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint)
        {
            return;
        }

        int diff_num = Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_NowGalviroPoint - SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint);

        // Slots run from hundred-thousands down to ones; slot 0 takes everything from 100000 up,
        // so a gap of 1,234,567 puts 12 there.
        int[] num_keta_list = new int[6];         //各桁の数値
        num_keta_list[0] = diff_num / 100000;
        // c_PresentationGalviroPoint divides the ten-thousands slot, so this digit list splits the
        // gap into decimal places only while that constant equals 10000.
        num_keta_list[1] = (diff_num % 100000) / c_PresentationGalviroPoint;
        num_keta_list[2] = (diff_num % c_PresentationGalviroPoint) / 1000;
        num_keta_list[3] = (diff_num % 1000) / 100;
        num_keta_list[4] = (diff_num % 100) / 10;
        num_keta_list[5] = diff_num % 10;

        //最大桁
        int max_keta = 0;

        // The first non-zero slot i sets the step: a gap of 12345 starts in slot 1 and gives 1000,
        // 5000 gives 100, 345 gives 10, and 200000 or more gives 10000.
        for (int i = 0; i < (int)num_keta_list.Length; i++)
        {
            if (num_keta_list[i] > 0)
            {
                // Length 6 minus (i + 2) is 4 - i; slots 3 to 5 would give 1, 0 or -1, which the
                // floor below raises to 1, making 10 the smallest step.
                int temp_keta = (int)(num_keta_list.Length - (i + 2));
                if (temp_keta < 1)
                {
                    temp_keta = 1;
                }

                max_keta = (int)System.Math.Pow(10, temp_keta);

                break;              //一番大きな数値を調べたらループ抜ける
            }
        }

        // When the gap is 1 to 9, every digit but the last is zero and the step is still 10;
        // CalcDispGalviroPoint clamps it to the gap.
        SingletonMonoBehaviour<SceneManager>.Instance.m_ChangeGalviroPoint = max_keta;
    }

    /// <summary>
    /// 画面比率再計算
    /// </summary>
    private void CalcScreenRate()
    {
        float width, height, fix_width, fix_height;

        // Portrait keeps the configured width and height as they are; landscape swaps them, so the
        // same formulas below serve both orientations.
        if (m_IsPortrait == true)
        {
            fix_width = (float)m_FixWidth;
            fix_height = (float)m_FixHeight;
        }
        else
        {
            fix_height = (float)m_FixWidth;
            fix_width = (float)m_FixHeight;
        }

        // Zero marks the size as not yet chosen, which the width == 0 test further down relies on.
        width = 0;
        height = 0;

        // 縮小用の値
        float resize1 = ((float)Screen.width / (float)fix_height) * (float)fix_width;
        float resize2 = ((float)Screen.height / (float)fix_width) * (float)fix_height;

        // resize1 is Screen.width scaled by fix_width/fix_height. With fix_width 1280, fix_height
        // 720 and a 1000 by 1000 screen it is about 1777.8, above 1000, so the rectangle is 1000
        // by about 1777.8 and overflows vertically.
        if (resize1 > Screen.height)
        {
            {
                width = Screen.width;
                height = resize1;
            }
        }

        // This test and the one above cannot both pass: the first means Screen.height <
        // Screen.width·fix_width/fix_height and this one the reverse. So at most one block sets
        // the size, and the result covers the screen on one axis while filling it on the other. In
        // the example resize2 is 562.5 and changes nothing.
        if (resize2 > Screen.width)
        {
            {
                width = resize2;
                height = Screen.height;
            }
        }
        // Width is still zero only when neither side overflows, that is, when the screen ratio
        // matches the fixed one. Then the rectangle is chosen to fit inside the screen, with the
        // second test's result taking precedence when both pass.
        if (width == 0)
        {
            resize1 = ((float)Screen.width / (float)fix_height) * (float)fix_width;

            if (resize1 <= Screen.height)
            {
                width = Screen.width;
                height = resize1;
            }
            resize1 = ((float)Screen.height / (float)fix_width) * (float)fix_height;
            if (resize1 <= Screen.width)
            {
                width = resize1;
                height = Screen.height;
            }
        }


        // サイズ反映
        m_ScreenWidth = width;
        m_ScreenHeight = height;
        // The rectangle keeps width over height equal to fix_height/fix_width, so these two rates
        // come out equal; in the example both are about 1.389.
        m_ScreenRateWidth = width / fix_height;
        m_ScreenRateHeight = height / fix_width;
        // The real rates use the raw screen size, so they differ whenever the screen ratio
        // differs: 1000/720 ≈ 1.389 against 1000/1280 ≈ 0.781 in the example.
        m_ScreenRealRateWidth = (float)Screen.width / (float)fix_height;
        m_ScreenRealRateHeight = (float)Screen.height / (float)fix_width;

        float reWidth = (float)fix_height * (float)Screen.height / (float)fix_width;
        // reHeight reduces to Screen.height, so both 16x9 rates equal Screen.height / fix_width, a
        // scale taken from the screen height alone (about 0.781 in the example).
        float reHeight = ((float)fix_width * (float)reWidth) / (float)fix_height;
        m_Screen16x9RateWidth = (float)reWidth / (float)fix_height;
        m_Screen16x9RateHeight = (float)reHeight / (float)fix_width;
    }


    // ゲーム処理
    private void Init()
    {
        int ssta = m_StateManager.GetSubState();
        // Only substate 0 is handled; Init finishes and hands over to Logo within that single
        // call.
        if (ssta == 0)
        {
            // 画面サイズの初期設定
            CalcScreenRate();

            // The curtain is made and whited out with a 0 argument here; Title's first substate
            // later calls WhiteIn on the same "CURTAIN" name.
            FadeManager.MakeFade("CURTAIN");
            FadeManager.WhiteOut("CURTAIN", 0f);
            // Logo's substate 1 polls CheckReadEnd with this same folder and file name, so the
            // names must stay identical in every call.
            FileManager.ReadAsync(FileManager.eAppPath.streamingAssets, FileManager.eFolderR.Bin, "file.pkd");

            // ステート移行
            m_StateManager.SetMainState((int)eSceneState.Logo);
        }
        else StateError(m_StateManager.GetMainState(), m_StateManager.GetSubState());

    }

    /// <summary>
    /// Substate 0 records language and DPI and requests the pack. Substate 1 returns early on every
    /// call until the read ends, then loads every table and moves to Title in that same call.
    /// </summary>
    private void Logo()
    {
        switch (m_StateManager.GetSubState())
        {
            case 0:
                // The flag is reset first so that only a Japanese system language leaves it true.
                m_IsLanguageJapan = false;
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    m_IsLanguageJapan = true;
                }
                m_ScreenDPI = Screen.dpi;

                FileManager.ReadAsync(FileManager.eAppPath.streamingAssets, FileManager.eFolderR.Bin, "file.pkd");

                // ステートを進める
                m_StateManager.NextSubState();
                break;
            case 1:
                {
                    // 読み込みが終わったらクリエイトしてハンドルレスアクセス開始
                    if (FileManager.CheckReadEnd(FileManager.eFolderR.Bin, "file.pkd") == true)
                    {
                        // FilePackManager is initialized from the loaded bytes before any
                        // BinaryManager below is created. Until CheckReadEnd is true, the break
                        // keeps the substate at 1 and the next call checks again.
                        FilePackManager.Initialize(FileManager.GetBinData(FileManager.eFolderR.Bin, "file.pkd"));
                    }
                    else
                        break;

                    //噴霧器情報
                    BinaryManager<SpuitInfo.BODY> sp_bin = new BinaryManager<SpuitInfo.BODY>(SpuitInfo.FILENAME, true, "/Bin/");
                    // Every table uses the same pattern: when the header ID check fails, its Max
                    // count and array are left as they were, and loading goes on with the next
                    // table.
                    if (sp_bin != null && sp_bin.CheckHeaderID(SpuitInfo.ID) == true)
                    {
                        sp_bin.Read(0);
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitMax = sp_bin.GetDataNum();
                        SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitInfo = new SpuitInfo.BODY[SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitMax];
                        for (int no = 0; no < SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitMax; no++)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_SpuitInfo[no] = sp_bin.GetData(no);
                        }
                    }

                    //盆栽情報
                    BinaryManager<BonsaiInfo.BODY> bs_bin = new BinaryManager<BonsaiInfo.BODY>(BonsaiInfo.FILENAME, true, "/Bin/");
                    if (bs_bin != null && bs_bin.CheckHeaderID(BonsaiInfo.ID) == true)
                    {
                        bs_bin.Read(0);
                        SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiMax = bs_bin.GetDataNum();
                        SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo = new BonsaiInfo.BODY[SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiMax];
                        for (int no = 0; no < SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiMax; no++)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[no] = bs_bin.GetData(no);
                        }
                    }

                    //こだま情報
                    BinaryManager<GalviroInfo.BODY> kdm_bin = new BinaryManager<GalviroInfo.BODY>(GalviroInfo.FILENAME, true, "/Bin/");
                    if (kdm_bin != null && kdm_bin.CheckHeaderID(GalviroInfo.ID) == true)
                    {
                        kdm_bin.Read(0);
                        SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroMax = kdm_bin.GetDataNum();
                        SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo = new GalviroInfo.BODY[SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroMax];
                        for (int no = 0; no < SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroMax; no++)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[no] = kdm_bin.GetData(no);
                        }
                    }

                    //アイテム情報
                    BinaryManager<ItemInfo.BODY> item_bin = new BinaryManager<ItemInfo.BODY>(ItemInfo.FILENAME, true, "/Bin/");
                    if (item_bin != null && item_bin.CheckHeaderID(ItemInfo.ID) == true)
                    {
                        item_bin.Read(0);
                        SingletonMonoBehaviour<SceneManager>.Instance.m_ItemMax = item_bin.GetDataNum();
                        SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo = new ItemInfo.BODY[SingletonMonoBehaviour<SceneManager>.Instance.m_ItemMax];
                        for (int no = 0; no < SingletonMonoBehaviour<SceneManager>.Instance.m_ItemMax; no++)
                        {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[no] = item_bin.GetData(no);
                        }
                    }

                    //出現率情報
                    BinaryManager<GenerationRate.BODY> gr_bin = new BinaryManager<GenerationRate.BODY>(GenerationRate.FILENAME, true, "/Bin/");
                    // Buckets are indexed by m_Level and m_Spuit_ID. Because the local cursor
                    // array num is sized eScale.Max by 6, any accepted record with a level of
                    // eScale.Max or more, or a spuit ID of 6 or more, throws
                    // IndexOutOfRangeException in the fill pass.
                    if (gr_bin != null && gr_bin.CheckHeaderID(GenerationRate.ID) == true)
                    {
                        gr_bin.Read(0);
                        // One pass over all records is made per rarity, and each pass adds that
                        // rarity's own rate column into m_GenMaxRate[level][spuit][rare], giving a
                        // per-bucket total for Normal, Upx1 and Upx2.
                        for (int rare = 0; rare < (int)eRare.Max; rare++)
                        {
                            for (int no = 0; no < gr_bin.GetDataNum(); no++)
                            {
                                // A record with zero level, spuit ID or galviro ID is skipped in
                                // both passes, so the counts and the fill stay in step.
                                if (gr_bin.GetData(no).m_Level == 0 ||
                                    gr_bin.GetData(no).m_Spuit_ID == 0 ||
                                    gr_bin.GetData(no).m_Galviro_ID == 0)
                                {
                                    continue;
                                }

                                switch ((eRare)rare)
                                {
                                    case eRare.Normal:
                                        m_GenMaxRate[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID][rare] += gr_bin.GetData(no).m_RateA;
                                        // Counting only in the Normal pass counts each record
                                        // once, even though the records are walked once per
                                        // rarity. Two records for level 1 and spuit 2 with RateA
                                        // 30 and 70 give a count of 2 and a Normal total of 100.
                                        m_GenRateNum[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID]++;
                                        break;
                                    case eRare.Upx1:
                                        m_GenMaxRate[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID][rare] += gr_bin.GetData(no).m_RateB;
                                        break;
                                    case eRare.Upx2:
                                        m_GenMaxRate[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID][rare] += gr_bin.GetData(no).m_RateC;
                                        break;
                                    // Rarities past Upx2 match no case, so their totals are not
                                    // touched.
                                    default:
                                        break;
                                }
                            }
                        }
                        for (int scale = 0; scale < (int)eScale.Max; scale++)
                        {
                            for (int sp = 0; sp < 6; sp++)
                            {
                                // A bucket with no records gets no new array and keeps whatever
                                // m_GenRateInfo held for it.
                                if (m_GenRateNum[scale][sp] == 0)
                                {
                                    continue;
                                }
                                m_GenRateInfo[scale][sp] = new GenerationRate.BODY[m_GenRateNum[scale][sp]];
                            }
                        }
                        // num is a write cursor per bucket: each accepted record goes into its
                        // bucket's next slot, so records keep file order within a bucket.
                        int[][] num = new int[(int)eScale.Max][];
                        for (int i = 0; i < (int)eScale.Max; i++)
                        {
                            num[i] = new int[6];
                        }
                        for (int no = 0; no < gr_bin.GetDataNum(); no++)
                        {
                            if (gr_bin.GetData(no).m_Level == 0 ||
                                    gr_bin.GetData(no).m_Spuit_ID == 0 ||
                                    gr_bin.GetData(no).m_Galviro_ID == 0)
                            {
                                continue;
                            }
                            m_GenRateInfo[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID][num[gr_bin.GetData(no).m_Level][gr_bin.GetData(no).m_Spuit_ID]++] = gr_bin.GetData(no);
                        }
                    }

                    // Title is entered even when a table failed its header check, because this
                    // state change sits outside every check.
                    m_StateManager.SetMainState((int)eSceneState.Title);
                    break;
                }
            default:
                StateError(m_StateManager.GetMainState(), m_StateManager.GetSubState());
                break;
        }
    }


    /// <summary>
    /// Substate 0 builds the title screen in one call, substate 1 waits for a tap, and 9999 tears
    /// the screen down and switches to m_NextScene.
    /// </summary>
    private void Title()
    {
        switch (m_StateManager.GetSubState())
        {
            case 0:
                CheckSaveData();
                {
                    bool isPI = true;
                    if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.butterfly_net_capture_num & 1) != 0)
                    {
                        isPI = false;
                    }
                    // The ad object is created only while m_GalviroAdManage is null and is
                    // parented under the singleton's transform, so a later return to Title reuses
                    // the existing one.
                    if (m_GalviroAdManage == null)
                    {
                        m_GalviroAdManage = Instantiate(m_Ad, Vector3.zero, Quaternion.identity) as GameObject;      // 広告
                        m_GalviroAdManage.transform.parent = SingletonMonoBehaviour<SceneManager>.Instance.transform;                                           // 広告
                    }
                }

                UIManager.MakeUI(UIManager.eUIID.UI00LY0000_TITLE);
                UIManager.SetProcessState(UIManager.eUIID.UI00LY0000_TITLE, UIManager.eProcessState.Title);
                UIManager.SetStretchTex(UIManager.eUIID.UI00LY0000_TITLE, 0, false);

                UIManager.MakeUI(UIManager.eUIID.UI00LY0001_BTNMORE);
                UIManager.SetPosition(UIManager.eUIID.UI00LY0001_BTNMORE, -0.2f, -0.45f);
                UIManager.SetScale(UIManager.eUIID.UI00LY0001_BTNMORE, 0.75f, 0.75f);
                UIManager.SetProcessState(UIManager.eUIID.UI00LY0001_BTNMORE, UIManager.eProcessState.ButtonMore);
                UIManager.SetPositionZ(UIManager.eUIID.UI00LY0001_BTNMORE, 10.0f);
                UIManager.SetStretchTex(UIManager.eUIID.UI00LY0001_BTNMORE, 0, false);

                MesWindow.Initialize();

                // The curtain whited out in Init is faded in here with a 30 argument, uncovering
                // the title built above.
                FadeManager.WhiteIn("CURTAIN", 30.0f);

                SoundManager.PlayBGM(SoundManager.eBGMLine.LINE_0, SoundManager.eBGM.KO_TITLE, true, 1.0f, true);
                SoundManager.SetEnableBGMLine(SoundManager.eBGMLine.LINE_0);

                m_StateManager.NextSubState();
                break;
            case 1:
                // Touch is polled on every call. Only a single touch counts, and only once it
                // reaches Ended, so the tap fires on release and multi-touch is ignored.
                TapManager.TOUCH tch = TapManager.GetTouch(false);
                if (tch.num == 1)
                {
                    if (tch.info[0].phase == UnityEngine.TouchPhase.Ended)
                    {
                        m_NextScene = eSceneState.Cultivate;
                        // m_NextScene is set before jumping to 9999 because that case reads it to
                        // pick the next main state.
                        m_StateManager.SetSubState(9999);
                        SoundManager.PlaySE(SoundManager.eSE.KO_SE_START);
                    }
                }
                break;
            case 9999:
                // UI, text and GUI objects are all removed, so none of the title's objects carry
                // into m_NextScene; the BlackOut fade is started and the main state changes in the
                // same call.
                UIManager.DeleteUIObjAll();
                TextManager.DeleteTextObjAll();
                UIManager.DeleteGUIObjAll();
                FadeManager.BlackOut("CURTAIN", 30.0f);

                m_StateManager.SetMainState((int)m_NextScene);
                break;
            default:
                StateError(m_StateManager.GetMainState(), m_StateManager.GetSubState());
                break;
        }
    }
}
