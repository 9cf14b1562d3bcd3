/*
 * Drives a UI camera that draws only layer 9 and keeps the game's fixed aspect ratio by
 * letterboxing or pillarboxing its viewport every frame. The static setters only store values on
 * the singleton Instance. The transform and Camera change only when CalcCameraParameter() runs.
 * The three-argument overload just turns a position and rotation back into those stored values.
 */
using UnityEngine;

/// <summary>
/// UI用カメラマネージャ
/// </summary>
public class UIBackCameraManager : SingletonMonoBehaviour<UIBackCameraManager>
{
	#region メンバ変数

	private const string c_ClassName = "CameraManager";

	static public float		s_ResolutionScale = -1;

	private Camera			m_Camera;
	private Color			m_BackGroundColor;
	private Vector3			m_LookAt;
	private float			m_Distance;
	private Vector3			m_Rotate;
	private Vector3			m_Up;
	private float			m_Fov;
	private float			m_NearClip;
	private float			m_FarClip;
	private Vector3			m_BillBoardRot;

	#endregion

	#region public メソッド

	/// <summary>
	/// Creates the Camera, so CalcCameraParameter() and CalcRay need Start to have run first. Depth
	/// 10 with a solid clear puts it beneath any camera of higher depth.
	/// </summary>
	void Start()
	{
		// カメラ情報
		m_Camera = gameObject.AddComponent<Camera>();
		gameObject.AddComponent<GUILayer>();
		m_BackGroundColor = new Color(0.25f, 0.5f, 0.5f, 0.0f);
		m_Camera.backgroundColor = m_BackGroundColor;
		m_Camera.rect = CalcAspect(SceneManager.GetFixWidth(), SceneManager.GetFixHeight());
		// Only bit 9 is set, so only objects on layer 9 are drawn.
		m_Camera.cullingMask = 1 << 9;
		m_Camera.clearFlags = CameraClearFlags.SolidColor;
		m_Camera.depth = 10;
	}

    void LateUpdate()
    {
		// Recomputed every frame so that a change of screen size is followed.
		m_Camera.rect = CalcAspect(SceneManager.GetFixWidth(), SceneManager.GetFixHeight());
	}

	void FixedUpdate()
	{
	}

	void Update()
	{
	}

	static public void SetCameraLookAt(float x,  float y, float z)
	{
		Instance.m_LookAt = new Vector3(x, y, z);
	}

	static public void SetCameraDistance(float dist)
	{
		Instance.m_Distance = dist;
	}

	static public void SetCameraRotate(float x, float y, float z)
	{
		Instance.m_Rotate = new Vector3(x, y, z);
	}

	static public void SetCameraUp(float x, float y, float z)
	{
		Instance.m_Up = new Vector3(x, y, z);
	}

	static public void SetCameraFOV(float fov)
	{
		Instance.m_Fov = fov;
	}

	static public void SetCameraNearClip(float near_clip)
	{
		Instance.m_NearClip = near_clip;
	}

	static public void SetCameraFarClip(float far_clip)
	{
		Instance.m_FarClip = far_clip;
	}

	static public Vector3 GetCameraLookAt()
	{
		return Instance.m_LookAt;
	}

	static public float GetCameraDistance()
	{
		return Instance.m_Distance;
	}

	static public Vector3 GetCameraRotate()
	{
		return Instance.m_Rotate;
	}

	static public Vector3 GetCameraUp()
	{
		return Instance.m_Up;
	}

	static public Vector3 GetCameraPosition()
	{
		return Instance.transform.position;
	}

	static public Quaternion GetCameraRotation()
	{
		return Instance.transform.rotation;
	}

	static public Vector3 GetCameraBillBoardRotation()
	{
		return Instance.m_BillBoardRot;
	}

	static public float GetCameraFOV()
	{
		return Instance.m_Fov;
	}

	static public float GetCameraNearClip()
	{
		return Instance.m_NearClip;
	}

	static public float GetCameraFarClip()
	{
		return Instance.m_FarClip;
	}

	/// <summary>
	/// Moves the camera m_Distance away from the look-at point along the rotated +Z axis, with
	/// look-at X and Z negated. Example: look-at (0,0,0), distance 10 and no rotation give position
	/// (0,0,10), with a 180 degree Y turn so the camera faces the origin.
	/// </summary>
	static public void CalcCameraParameter()
	{
		Vector3 dis = new Vector3(0, 0, Instance.m_Distance);
		dis = Quaternion.Euler(Instance.m_Rotate.x, Instance.m_Rotate.y, Instance.m_Rotate.z) * dis;

		Instance.transform.position = new Vector3(-Instance.m_LookAt.x + dis.x,
												  -(-Instance.m_LookAt.y + dis.y),
												  -Instance.m_LookAt.z + dis.z);
		Instance.transform.rotation = Quaternion.Euler(Instance.m_Rotate.x, Instance.m_Rotate.y + 180, -Instance.m_Rotate.z);	// カメラ回転調整
		Instance.m_BillBoardRot = new Vector3(-Instance.m_Rotate.x, Instance.m_Rotate.y, Instance.m_Rotate.z);

		Instance.m_Camera.fieldOfView  = Instance.m_Fov;
		Instance.m_Camera.nearClipPlane = Instance.m_NearClip;
		Instance.m_Camera.farClipPlane = Instance.m_FarClip;
	}

	/// <summary>
	/// Subtracts 180 from Y to match the +180 that the no-argument overload adds. Only fields
	/// change, so CalcCameraParameter() must be called next to move the camera.
	/// </summary>
	static public void CalcCameraParameter(Vector3 pos, Vector3 rot, float dist)
	{
		Vector3 dis = new Vector3(0, 0, dist);
		Vector3 camera_at = Quaternion.Euler(rot.x, rot.y - 180, rot.z) * dis;
		camera_at = new Vector3(camera_at.x - pos.x, pos.y + camera_at.y, camera_at.z - pos.z);

		Instance.m_LookAt = camera_at;
		Instance.m_Distance = dist;
		Instance.m_Rotate = new Vector3(rot.x, rot.y - 180, rot.z);
	}

	/// <summary>
	/// x and y are screen pixels, and the ray follows this camera's current viewport and transform.
	/// </summary>
	static public Ray CalcRay(float x, float y, float z = 0)
	{
		var ray = Instance.m_Camera.ScreenPointToRay(new Vector2(x, y));
		return ray;
	}

	#endregion

	#region private メソッド

	/// <summary>
	/// changeAsp is the screen aspect divided by the game aspect. A 1280x720 game on a 1024x768
	/// screen gives 0.75, which is a letterbox with y 0.125 and height 0.75. On a 2560x1080 screen
	/// it is about 1.333, which is a pillarbox with width 0.75 and x 0.125. Equal aspects fall to
	/// the else branch and fill the whole screen.
	/// </summary>
	private Rect CalcAspect(float width, float height)
	{
		float game_aspect = width / height;
		float asp = (float)SceneManager.GetScreenWidth() / (float)SceneManager.GetScreenHeight();
		float changeAsp = asp / game_aspect;

		Rect rect =new Rect(0, 0, 1, 1);

		//求めたアスペクト比を１と比べて画面サイズを調整する
		if (1.0f > changeAsp)
		{
			rect.x = 0;
			rect.width = 1;

			//レターボックス調整
			rect.y = (1 - changeAsp) / 2.0f;
			rect.height = changeAsp;
		}
		else
		{
			//ピラーボックス調整
			float tmp = 1 / changeAsp;
			rect.x = (1 - tmp) / 2.0f;
			rect.width = tmp;

			rect.y = 0;
			rect.height = 1;
		}

		return rect;
	}

	#endregion
}
