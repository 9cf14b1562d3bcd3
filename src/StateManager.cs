/*
 * Keeps an integer main state and sub state, together with the previous pair and a separately
 * saved pair. SetMainState moves the current main and sub into the before slots and resets sub to
 * 0. SetSubState and NextSubState record only the old sub. The Hold methods copy current values
 * into the hold slots without changing the current state, and each getter returns one slot.
 * eItemState is a separate bit-flag set that the rest of the class does not use.
 */
using UnityEngine;

internal class StateManager
{
    private const string c_ClassName = "StateManager";

    /// <summary>
    /// アイテムの状態フラグ(item_state のビット)
    /// </summary>
    public enum eItemState
    {
        New = 1 << 0,           // NEW表示の対象
        NewRelease = 1 << 1,    // NEW表示済み
    }

    /// <summary>
    /// Current main and sub state; both start at 0.
    /// </summary>
    private int m_MainState;
    private int m_SubState;
    /// <summary>
    /// Values just before the last change. Only SetMainState updates m_BeforeMainState.
    /// </summary>
    private int m_BeforeMainState;
    private int m_BeforeSubState;
    /// <summary>
    /// Snapshot taken by the Hold methods. It keeps its value until a Hold method is called again.
    /// </summary>
    private int m_HoldMainState;
    private int m_HoldSubState;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StateManager()
    {
        m_MainState = 0;
        m_SubState = 0;
        m_BeforeMainState = 0;
        m_BeforeSubState = 0;
        m_HoldMainState = 0;
        m_HoldSubState = 0;
    }
    /// <summary>
    /// メインステート設定
    /// </summary>
    public void SetMainState(int mState=0)
    {
        // The old sub is captured before it is reset. Example: main 3, sub 2, then SetMainState(5)
        // gives before 3/2 and current 5/0.
        this.m_BeforeMainState = this.m_MainState;
        this.m_BeforeSubState = this.m_SubState;
        this.m_MainState = mState;
        this.m_SubState = 0;
    }
    /// <summary>
    /// サブステート設定
    /// </summary>
    public void SetSubState(int sState = 0)
    {
        this.m_BeforeSubState = this.m_SubState;
        this.m_SubState = sState;
    }
    /// <summary>
    /// サブステートのNext
    /// </summary>
    public void NextSubState()
    {
        this.m_BeforeSubState = this.m_SubState;
        // Increments with no upper bound. Callers decide what each sub value means.
        this.m_SubState += 1;
    }
    /// <summary>
    /// メインステートをホールド
    /// </summary>
    public void HoldMainState()
    {
        this.m_HoldMainState = this.m_MainState;
    }
    /// <summary>
    /// サブステートをホールド
    /// </summary>
    public void HoldSubState()
    {
        this.m_HoldSubState = this.m_SubState;
    }
    /// <summary>
    /// ステートをホールド
    /// </summary>
    public void HoldState()
    {
        // Captures both values from the same moment, so a later GetHoldMainState/GetHoldSubState
        // pair stays consistent.
        this.HoldMainState();
        this.HoldSubState();
    }
    /// <summary>
    /// メインステート取得
    /// </summary>
    public int GetMainState()
    {
        return(this.m_MainState);
    }
    /// <summary>
    /// サブステート取得
    /// </summary>
    public int GetSubState()
    {
        return(this.m_SubState);
    }
    /// <summary>
    /// ビフォーメインステート取得
    /// </summary>
    public int GetBeforeMainState()
    {
        return (this.m_BeforeMainState);
    }
    /// <summary>
    /// ビフォーサブステート取得
    /// </summary>
    public int GetBeforeSubState()
    {
        return (this.m_BeforeSubState);
    }
    /// <summary>
    /// ホールドメインステート取得
    /// </summary>
    public int GetHoldMainState()
    {
        return (this.m_HoldMainState);
    }
    /// <summary>
    /// ホールドサブステート取得
    /// </summary>
    public int GetHoldSubState()
    {
        return (this.m_HoldSubState);
    }
}
