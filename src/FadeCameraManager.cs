/*
 * Adds a second camera at runtime that draws only one layer on top of the other cameras, and
 * letterboxes its viewport to the fixed design aspect every frame. Callers store orbit parameters
 * through the static setters (look-at point, distance, Euler rotation, field of view and clip
 * planes), then call the parameterless CalcCameraParameter to push them onto the transform and
 * Camera. The setters alone change nothing on screen. The overload that takes position, rotation
 * and distance works the other way round: it derives the stored look-at and rotation. CalcRay
 * casts through this camera.
 */
using UnityEngine;

public class FadeCameraManager : SingletonMonoBehaviour<FadeCameraManager>
{
	private const string c_ClassName = "FadeCameraManager";

	public static float s_ResolutionScale = -1;

	//参照中
	private Camera				m_Camera;
	private Color				m_BackGroundColor;
	private Vector3				m_LookAt;				//注視点
	private float				m_Distance;				//視点から注視点への距離
	private Vector3				m_Rotate;				//回転
	private Vector3				m_Up;					//カメラの上向きベクトル
	private float				m_Fov;					//視野角
	private float				m_NearClip;				//クリッピング距離（近）
	private float				m_FarClip;				//クリッピング距離（遠）
	/// <summary>
	/// Written only by the parameterless CalcCameraParameter, as the stored rotation with x
	/// negated.
	/// </summary>
	private Vector3				m_BillBoardRot;			//ビルボード用の回転

	void Start()
	{
		m_Camera = gameObject.AddComponent<Camera>();
		gameObject.AddComponent<GUILayer>();
		m_BackGroundColor = new Color( 0.25f, 0.50f, 0.50f, 0.00f );
		m_Camera.backgroundColor = m_BackGroundColor;
		// The viewport keeps the fixed width/height aspect inside the real screen and pads the
		// rest.
		m_Camera.rect = CalcAspect( SceneManager.GetFixWidth(), SceneManager.GetFixHeight() );
		// Only objects on layer 11 are drawn by this camera.
		m_Camera.cullingMask = (1<<11);
		// Nothing is cleared, so this camera draws over whatever lower-depth cameras already
		// rendered.
		m_Camera.clearFlags = CameraClearFlags.Nothing;
		//depthを大きくしないと背景下に表示されない
		m_Camera.depth = 100;
	}

	void LateUpdate()
	{
		// Recomputed each frame so that a change in screen size takes effect without a restart.
		m_Camera.rect = CalcAspect( SceneManager.GetFixWidth(), SceneManager.GetFixHeight() );
	}

	void FixedUpdate()
	{
	}

	void Update()
	{
	}

	#region カメラ操作系
	public static void SetCameraLookAt( float x, float y, float z )
	{
		Instance.m_LookAt = new Vector3( x, y, z );
	}

	public static void SetCameraDistance( float dist )
	{
		Instance.m_Distance = dist;
	}

	public static void SetCameraRotate( float x, float y, float z )
	{
		Instance.m_Rotate = new Vector3( x, y, z );
	}

	public static void SetCameraUp( float x, float y, float z )
	{
		Instance.m_Up = new Vector3( x, y, z );
	}

	public static void SetCameraFOV( float fov )
	{
		Instance.m_Fov = fov;
	}

	public static void SetCameraNearClip( float near_clip )
	{
		Instance.m_NearClip = near_clip;
	}

	public static void SetCameraFarClip( float far_clip )
	{
		Instance.m_FarClip = far_clip;
	}

	public static Vector3 GetCameraLookAt()
	{
		return Instance.m_LookAt;
	}

	public static float GetCameraDistance()
	{
		return Instance.m_Distance;
	}

	public static Vector3 GetCameraRotate()
	{
		return Instance.m_Rotate;
	}

	public static Vector3 GetCameraUp()
	{
		return Instance.m_Up;
	}

	public static Vector3 GetCameraPosition()
	{
		return Instance.transform.position;
	}

	public static Quaternion GetCameraRotation()
	{
		return Instance.transform.rotation;
	}

	public static Vector3 GetCameraBillBoardRotation()
	{
		return Instance.m_BillBoardRot;
	}

	public static float GetCameraFOV()
	{
		return Instance.m_Fov;
	}

	public static float GetCameraNearClip()
	{
		return Instance.m_NearClip;
	}

	public static float GetCameraFarClip()
	{
		return Instance.m_FarClip;
	}

	/// <summary>
	/// Rotates (0,0,distance) by the stored Euler angles and adds it to the look-at, with x and z
	/// negated and y kept. For example, look-at (1,2,3), distance 10 and rotate (0,0,0) give kPos
	/// (0,0,10) and position (-1, 2, 7).
	/// </summary>
	public static void CalcCameraParameter()
	{
		Vector3	kPos	= new Vector3( 0, 0, Instance.m_Distance );
		kPos = Quaternion.Euler( Instance.m_Rotate.x, Instance.m_Rotate.y, Instance.m_Rotate.z ) * kPos;
		Instance.transform.position = new Vector3( -Instance.m_LookAt.x + kPos.x, -(-Instance.m_LookAt.y + kPos.y), -Instance.m_LookAt.z + kPos.z );
		// Yaw gets 180 added and roll is negated so that the camera faces back along the offset.
		Instance.transform.rotation = Quaternion.Euler( Instance.m_Rotate.x, Instance.m_Rotate.y+180, -Instance.m_Rotate.z );
		Instance.m_BillBoardRot = new Vector3( -Instance.m_Rotate.x, Instance.m_Rotate.y, Instance.m_Rotate.z );
		Instance.m_Camera.fieldOfView	= Instance.m_Fov;
		Instance.m_Camera.nearClipPlane	= Instance.m_NearClip;
		Instance.m_Camera.farClipPlane	= Instance.m_FarClip;
	}

	/// <summary>
	/// カメラ位置・回転・距離から注視点を求めて設定する
	/// </summary>
	public static void CalcCameraParameter( Vector3 pos, Vector3 rot, float dist )
	{
		// The offset is rotated with 180 taken off the yaw, and m_Rotate keeps that same reduced
		// yaw, so a later parameterless CalcCameraParameter adds the 180 back. Nothing is applied
		// to the camera here; that parameterless call has to follow.
		Vector3	kPos	= new Vector3( 0, 0, dist );
		kPos = Quaternion.Euler( rot.x, rot.y-180, rot.z ) * kPos;
		kPos = new Vector3( kPos.x - pos.x, pos.y + kPos.y, kPos.z - pos.z );
		Instance.m_LookAt		= kPos;
		Instance.m_Distance		= dist;
		Instance.m_Rotate		= new Vector3( rot.x, rot.y-180, rot.z );
	}
	#endregion

	/// <summary>
	/// Only x and y, in screen pixels, are used to build the ray; z has no effect.
	/// </summary>
	public static Ray CalcRay( float x, float y, float z = 0 )
	{
		Ray r = Instance.m_Camera.ScreenPointToRay( new Vector2( x, y ) );
		return r;
	}

	/// <summary>
	/// For example, a fixed 16:9 aspect (1.778) on a 4:3 screen (1.333) gives a ratio of 0.75, so y
	/// is 0.125 and height is 0.75. On a screen with a ratio of 1.3125 the value is inverted to
	/// 0.762, giving x 0.119 and width 0.762.
	/// </summary>
	Rect CalcAspect( float width, float height )
	{
		//求めたいアスペクト比
		float	ideal_aspect	= width / height;

		//実際のアスペクト比
		float	real_aspect		= SceneManager.GetScreenWidth() / SceneManager.GetScreenHeight();

		//理想アスペクト比と実アスペクト比の比率
		float	aspect_ratio	= real_aspect / ideal_aspect;

		//補正後矩形を作る
		Rect	rect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );

		//実画面が理想より縦長か横長かを調べる
		if ( 1.0f > aspect_ratio ) {
			//縦長なら上下に余白を付ける
			//幅は同じ
			rect.x = 0;
			rect.width = 1;
			//余り分を2で割って上下に均等に分ける
			rect.y = ( 1.0f - aspect_ratio ) / 2.0f;
			//高さはそのまま表示領域の比率が入ればよい
			rect.height = aspect_ratio;
		} else {
			//横長なら左右に余白を付ける
			aspect_ratio = 1.0f / aspect_ratio;
			//余り分を2で割って左右に均等に分ける
			rect.x = ( 1.0f - aspect_ratio ) / 2.0f;
			//幅は表示領域の比率
			rect.width = aspect_ratio;
			//高さは同じ
			rect.y = 0;
			rect.height = 1;
		}

		return rect;
	}
}
