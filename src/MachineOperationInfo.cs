/*
 * Gathers frame-rate, garbage-collection and managed-memory readings on each Update call and
 * rebuilds a debug text block, which it passes to TextManager under MACHINE_OPERATION_INFO. It is
 * not a component, so its owner must call Update once per frame for the frame counts to hold.
 * SetDispFloat supplies eight extra values, shown as lines D0 to D7. IsComputerName is a separate
 * static check on the persistent data path.
 */
using UnityEngine;
using System;

// @breif MachineOperationInfo
// @note  
public class MachineOperationInfo
{
    // クラス名
    private const string c_ClassName = "MachineOperationInfo";

    // デバッグ用浮動小数点上限数
    private const int c_DispFloatMax = 8;

    // マシンオペレーション特定
    public enum eComputerNameID
    {
        MELLETIA172 = 0,
        Max
    };

    // マシンネーム用
    public static string[] m_ComputerName = {
        "sample_user"
    };

    // チェック間隔
    public float m_UpdateInterval;

    // 表示用文字列
    private string m_Message;

    // フレーム合計数
    private float m_Accum;

    // フレーム数
    private float m_Frames;

    // チェック間隔 残り
    private float m_TimeLeft;

    // 平均FPS
    private float m_FPS;

    // 最期にガベコレ回ったときのゲーム時間
    private float m_LastCollect;

    // ガベコレ発生回数
    private float m_LastCollectNum;

    // 最期にガベコレ回ったときからのリアル時間
    private float m_Delta;

    // 最期に影響ったときの経過時間
    private float m_LastDeltaTime;

    // メモリ割り当て増加率
    private int m_AllocRate;

    // 最期に設定したメモリ量
    private int m_LastAllocMemory;

    // 最期に設定したときのリアルタイム
    private float m_LastAllocSet;

    // 使用メモリ量
    private int m_AllocMem;

    // ガベコレ直前のメモリ量
    private int m_CollectAlloc;

    // 最大使用メモリ量
    private int m_PeakAlloc;

    // ティックス
    private long m_Ticks;

    // デバッグ用浮動小数点
    private float[] m_DispFloat;

    // 生成
    public MachineOperationInfo()
    {
        // FPS is averaged over this many seconds. Each Update adds timeScale/deltaTime, and when
        // the interval runs out the total is divided by the frame count. For example, 30 frames of
        // 1/60 s at timeScale 1 give 1800/30 = 60 fps.
        m_UpdateInterval = 0.5f;
        m_Accum = 0f;
        m_Frames = 0f;
        m_TimeLeft = m_UpdateInterval;
        m_FPS = 0f;

        m_LastCollect = 0f;
        m_LastCollectNum = 0f;
        m_Delta = 0f;
        m_LastDeltaTime = 0f;

        m_AllocRate = 0;
        m_LastAllocMemory = 0;
        // Set far enough in the past that the first Update always takes a memory-rate sample.
        m_LastAllocSet = -9999f;

        m_AllocMem = 0;
        m_CollectAlloc = 0;
        m_PeakAlloc = 0;

        m_Ticks = DateTime.Now.Ticks;
        m_DispFloat = new float[c_DispFloatMax];
        Array.Clear(m_DispFloat, 0, c_DispFloatMax);
    }

    // @breif ローカル更新
    // @note  
    // param  
    // return 
    public void Update()
    {
        //タイムラグを足し込む
        m_TimeLeft -= Time.deltaTime;
        //FPS算出
        m_Accum += Time.timeScale / Time.deltaTime;
        //フレーム数をインクリメント
        m_Frames++;

        //指定時間ごとに更新
        if (m_TimeLeft <= 0)
        {
            //FPS算出
            m_FPS = m_Accum / m_Frames;
            //時間を戻す
            m_TimeLeft = m_UpdateInterval;
            //フレーム合計数を元に戻す
            m_Accum = 0f;
            //フレーム数を元に戻す
            m_Frames = 0f;
        }

        //LogCollectNumを基にメモリ回収検知
        int collcount = GC.CollectionCount(0);
        //回収がオチタ
        if (m_LastCollectNum != collcount)
        {
            //記録
            m_LastCollectNum = collcount;

            //ガベコレ前計測との差分を記録
            m_Delta = Time.realtimeSinceStartup - m_LastCollect;
            // A new gen-0 collection count means a collection has happened since the last call.
            // m_Delta keeps the real time between the last two detected collections, and
            // m_CollectAlloc keeps the reading taken just before it.
            m_LastCollect = Time.realtimeSinceStartup;
            //ガベコレ直前の経過時間を記録(Delta timeとガベコレ間隔をまとめてみる)
            m_LastDeltaTime = Time.deltaTime;
            //ガベコレ直前の使用量を記録
            m_CollectAlloc = m_AllocMem;
        }

        // Passing false reads the total without forcing a collection first.
        m_AllocMem = (int)GC.GetTotalMemory(false);
        //最大量を記録
        m_PeakAlloc = m_AllocMem > m_PeakAlloc ? m_AllocMem : m_PeakAlloc;

        //一定期間ごとにメモリの割り当て増加率を計算
        if (Time.realtimeSinceStartup - m_LastAllocSet > 0.3f)
        {
            // Sampled at most every 0.3 s of real time. A drop, as after a collection, keeps the
            // previous rate.
            int alloc = m_AllocMem - m_LastAllocMemory;
            m_LastAllocMemory = m_AllocMem;
            m_LastAllocSet = Time.realtimeSinceStartup;

            //増加していれば記録
            if (alloc >= 0)
            {
                m_AllocRate = alloc;
            }
        }

        // The text is rebuilt from scratch on each call, so GetMessage returns the latest block.
        m_Message = string.Empty;

        m_Message += Screen.width + "x" + Screen.height;

        m_Message += "\n";
        // The figure refreshes only when an interval completes, so it can lag by up to 0.5 s.
        m_Message += m_FPS.ToString("f2") + "fps\n";

        m_Message += 0.72f;
        for (int i = 0; i < c_DispFloatMax; ++i)
        {
            m_Message += "\n";
            m_Message += "D" + i.ToString() + ":" + m_DispFloat[i].ToString("F");
        }

        if(SceneManager.IsDebugReadSaveFD())
        {
            m_Message += "\n";
            m_Message += "--Save--";
        }
        else
        {
            m_Message += "\n";
            m_Message += "--App--";
        }


        TextManager.SetMessage("MACHINE_OPERATION_INFO", m_Message);
    }

    // @breif メッセージ取得
    // @note  
    // param  
    // return メッセージ
    public string GetMessage()
    {
        return m_Message;
    }

    // @breif デバッグ用浮動小数点セット
    // @note  
    // param  
    // return 
    public void SetDispFloat(int index, float disp_num)
    {
        // Indices 8 and above are ignored.
        if (index >= c_DispFloatMax)
        {
            // オーバーフロー
            return;
        }
        m_DispFloat[index] = disp_num;
    }

    //////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////
    // @breif ユーザー名チェック
    // @note  現在のユーザー名が必要な場合はMachineOperationInfo.m_ComputerNameを取得
    // param  マシン
    // return true：一致
    public static bool IsComputerName(eComputerNameID id)
    {
        bool ret = false;
        if((int)id < (int)eComputerNameID.Max)
        {
            // Matches when the name appears anywhere in the path. Ids at or above Max return false
            // without indexing the array.
            if(Application.persistentDataPath.Contains(m_ComputerName[(int)id]))
            {
                ret = true;
            }
        }
        return ret;
    }

}
