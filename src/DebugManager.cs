/*
 * Keeps a MachineOperationInfo reference on the singleton and exposes it through static accessors
 * that go through Instance, so callers need no object reference. Start sets the reference to null
 * and nothing in this class assigns it afterwards, so EnableMachineOperationInfo reports false
 * until something else sets it. The logging methods and the nested CheckTime timer keep their
 * public signatures, and CheckTime's getters return 0.0f.
 */
using UnityEngine;

public class DebugManager : SingletonMonoBehaviour<DebugManager>
{
	private const string c_ClassName = "DebugManager";

	//参照中
	private MachineOperationInfo	m_MachineOperationInfo;


	void Start()
	{
		m_MachineOperationInfo = null;
	}

	void LateUpdate()
	{
	}

	void FixedUpdate()
	{
	}

	void Update()
	{
	}

	public static MachineOperationInfo GetMachineOperationInfo()
	{
		return Instance.m_MachineOperationInfo;
	}

	/// <summary>
	/// Lets callers check for the reference before calling GetMachineOperationInfo, which would
	/// otherwise hand back null.
	/// </summary>
	public static bool EnableMachineOperationInfo()
	{
		return (Instance.m_MachineOperationInfo!=null) ? true : false;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public static	void	Initialize()
	{
	}

	/// <summary>
	/// ログ出力関数
	/// </summary>
	public static	void	DBL( object message, string	tag = "", bool	enable_disp = false )
	{
	}

	/// <summary>
	/// ワーニング出力関数
	/// </summary>
	public static	void	DBW( object message, string	tag = "", bool	enable_disp = false )
	{
	}

	/// <summary>
	/// エラー出力関数
	/// </summary>
	public static	void	DBE( object message, string	tag = "", bool	enable_disp = false )
	{
	}

	/// <summary>
	/// コンソールクリア関数
	/// </summary>
	public static void DBC()
	{
	}

	/// <summary>
	/// The start and result getters return 0.0f whatever order UpdateStartTime and CalcResultTime
	/// are called in.
	/// </summary>
	public class CheckTime
	{
		public CheckTime()
		{
		}

		public void UpdateStartTime()
		{
		}

		public void CalcResultTime()
		{
		}

		public void DispResultTime( string title, string tag, bool	enable_disp = false )
		{
		}

		public float GetStartTime()
		{
			return 0.0f;
		}

		public float GetResultTime()
		{
			return 0.0f;
		}
	}
}
