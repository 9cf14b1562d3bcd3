/*
 * Adds a perspective Camera to its GameObject that draws only layer 10 on top of lower-depth
 * cameras, fitted each LateUpdate to the fixed game aspect with bands at the edges. Look-at point,
 * distance, rotation, field of view and clip planes sit in fields set by static setters, and reach
 * the camera and transform only when CalcCameraParameter() runs. The overload taking a position
 * turns a wanted camera position into those fields. Screen points map to rays or world points
 * through this camera.
 */
using UnityEngine;

/// <summary>
/// テキスト描画用カメラ.
/// </summary>
public class TextCameraManager : SingletonMonoBehaviour<TextCameraManager> {
	/// <summary> クラス名取得 </summary>
	private const string c_ClassName = "TextCameraManager";

	public static float s_ResolutionScale = -1.0f;	///< 解像度補正倍率

	private Camera	m_Camera;						///< カメラ
    private Color	m_BackGroundColor;				///< 初期背景色

	private Vector3 m_LookAt;						///< 注視点
	private float m_Distance;						///< 注視点との距離
	private Vector3 m_Rotate;						///< 回転
	private Vector3 m_Up;							///< 方向
	private float m_Fov;							///< 画角
	private float m_NearClip;						///< ニアクリップ
	private float m_FarClip;						///< ファークリップ
	private Vector3	m_BillBoardRot;					///< ビルボード用回転
	
	/// <summary>
	/// 基本処理.
	/// </summary>
	void Start () {
		// The camera is created here, so static methods that use m_Camera depend on Start having
		// run.
		m_Camera = gameObject.AddComponent<Camera>();
		m_BackGroundColor = new Color(0.0f, 0.0f, 0.0f);
		m_Camera.backgroundColor = m_BackGroundColor;

		m_Camera.rect = CalcAspect(SceneManager.GetFixWidth(), SceneManager.GetFixHeight());

		m_LookAt = Vector3.zero;
		m_Distance = 300.0f;
		m_Rotate = Vector3.zero;
		m_Up = new Vector3(0.0f, 1.0f, 0.0f);
		if (SceneManager.IsDownBanner()) {
			m_LookAt = new Vector3(0.0f, -11.5f, 0.0f);
		} else {
			m_LookAt = new Vector3(0.0f, 0.0f, 0.0f);
		}

		m_Fov = 60.0f;

		// Clip面指定
		m_NearClip = 0.3f;
		m_FarClip = 2000.0f;

		// Orthographic sorting orders transparent objects by distance along the view direction,
		// not from the camera position.
		m_Camera.transparencySortMode = TransparencySortMode.Orthographic;

		// Runs after m_Camera and every field above are set, since it copies them onto the camera
		// and transform.
		CalcCameraParameter();

		//レイヤー指定
		m_Camera.cullingMask = 1024; //Layer10

		// クリアなし
		m_Camera.clearFlags = CameraClearFlags.Nothing;
		// フォアグラウンドのみ
		m_Camera.clearFlags = CameraClearFlags.Depth;

		// Depth 30 draws after every camera of lower depth; the Depth clear flag keeps their
		// colour so this camera draws over it.
		m_Camera.depth = 30.0f + 0.0f;
	}
	
	/// <summary>
	/// 後処理.
	/// </summary>
	void LateUpdate () {
		// アスペクト比考慮
		m_Camera.rect = CalcAspect(SceneManager.GetFixWidth(), SceneManager.GetFixHeight());
	}

	/// <summary>
	/// 固定時間処理.
	/// </summary>
	void FixedUpdate () {
	}

	/// <summary>
	/// メイン処理.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// 注視点設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="z">Z</param>
	public static void SetCameraLookAt(float x, float y, float z) {
		// Setters only store values; call CalcCameraParameter() afterwards for them to reach the
		// camera.
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt = new Vector3(x,y,z);
	}

	/// <summary>
	/// 距離設定
	/// </summary>
	/// <param name="dist">距離</param>
	public static void SetCameraDistance(float dist) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Distance = dist;
	}

	/// <summary>
	/// 角度設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="z">Z</param>
	public static void SetCameraRotate(float x, float y, float z) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate = new Vector3(x,y,z);
	}

	/// <summary>
	/// 方向設定
	/// </summary>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="z">Z</param>
	public static void SetCameraUp(float x, float y, float z) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Up = new Vector3(x,y,z);
	}

	/// <summary>
	/// 視野角設定
	/// </summary>
	/// <param name="fov">視野角</param>
	public static void SetCameraFOV(float fov) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Fov = fov;
	}

	/// <summary>
	/// ニアクリップ設定
	/// </summary>
	/// <param name="near_clip">クリップ(手前)</param>
	public static void SetCameraNearClip(float near_clip) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_NearClip = near_clip;
	}

	/// <summary>
	/// ファー設定
	/// </summary>
	/// <param name="far_clip">クリップ(奥)</param>
	public static void SetCameraFarClip(float far_clip) {
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_FarClip = far_clip;
	}
	
	/// <summary>
	/// 注視点取得
	/// </summary>
	/// <returns>注視点</returns>
	public static Vector3 GetCameraLookAt() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt;
	}

	/// <summary>
	/// 距離取得
	/// </summary>
	/// <returns>距離</returns>
	public static float GetCameraDistance() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_Distance;
	}

	/// <summary>
	/// 角度取得
	/// </summary>
	/// <returns>角度</returns>
	public static Vector3 GetCameraRotate() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate;
	}
	
	/// <summary>
	/// 方向取得
	/// </summary>
	/// <returns>方向</returns>
	public static Vector3 GetCameraUp() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_Up;
	}

	/// <summary>
	/// Reads the transform, so it reflects the last CalcCameraParameter() call, not pending setter
	/// values.
	/// </summary>
	public static Vector3 GetCameraPosition() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.transform.position;
	}

	public static Quaternion GetCameraRotation() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.transform.rotation;
	}

	public static Vector3 GetCameraBillBoardRotation() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_BillBoardRot;
	}
	
	/// <summary>
	/// 視野角取得
	/// </summary>
	/// <returns>視野角</returns>
	public static float GetCameraFOV() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_Fov;
	}
	
	/// <summary>
	/// ニアクリップ取得
	/// </summary>
	/// <returns>ニアクリップ</returns>
	public static float GetCameraNearClip() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_NearClip;
	}
	
	/// <summary>
	/// ファークリップ取得
	/// </summary>
	/// <returns>ファークリップ</returns>
	public static float GetCameraFarClip() {
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_FarClip;
	}

	/// <summary>
	/// カメラパラメータ計算
	/// </summary>
	public static void CalcCameraParameter() {
		// 位置の作成
		Vector3 pos = new Vector3(0, 0, SingletonMonoBehaviour<TextCameraManager>.Instance.m_Distance);

		// 回転
		pos = Quaternion.Euler(SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.x,SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.y,SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.z) * pos;

		// Offset (0,0,m_Distance) is rotated by m_Rotate, and the position becomes (pos.x -
		// lookAt.x, lookAt.y - pos.y, pos.z - lookAt.z); with zero rotation and distance 300 the
		// camera sits at (0,0,300), or (0,-11.5,300) in the banner case.
		SingletonMonoBehaviour<TextCameraManager>.Instance.transform.position = new Vector3(-SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt.x + pos.x,-(-SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt.y + pos.y),-SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt.z + pos.z);

		// Adding 180 degrees to y turns the default camera at (0,0,300) to face -Z toward the
		// origin; z is negated.
		SingletonMonoBehaviour<TextCameraManager>.Instance.transform.rotation = Quaternion.Euler(SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.x,SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.y + 180.0f,-SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.z);
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_BillBoardRot = new Vector3(-SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.x,SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.y,SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate.z);

		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Camera.fieldOfView = SingletonMonoBehaviour<TextCameraManager>.Instance.m_Fov;
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Camera.nearClipPlane = SingletonMonoBehaviour<TextCameraManager>.Instance.m_NearClip;
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Camera.farClipPlane = SingletonMonoBehaviour<TextCameraManager>.Instance.m_FarClip;
	}

	/// <summary>
	/// Stores only m_LookAt, m_Distance and m_Rotate; a following CalcCameraParameter() call places
	/// the camera exactly at pos, since it rotates the same offset and subtracts the look-at built
	/// here.
	/// </summary>
	public static void CalcCameraParameter(Vector3 pos, Vector3 rot, float dist) {
		// 位置の作成
		Vector3 lookpos = new Vector3(0.0f, 0.0f, dist);
		// y is shifted by -180 here and +180 in the parameterless method, so the final camera
		// rotation is (rot.x, rot.y, -rot.z).
		Vector3 dis = Quaternion.Euler(rot.x,rot.y - 180.0f,rot.z) * lookpos;
		// Example: rot (0,180,0) and dist 300 give dis (0,0,300); pos (10,20,300) gives look-at
		// (-10,20,0), which maps back to (10,20,300).
		dis = new Vector3(dis.x - pos.x, pos.y + dis.y, dis.z - pos.z);
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_LookAt = dis;
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Distance = dist;
		SingletonMonoBehaviour<TextCameraManager>.Instance.m_Rotate = new Vector3(rot.x, (rot.y -180.0f), rot.z);
	}
	
	/// <summary>
	/// カメラパラメータ計算からの、レイ計算
	/// </summary>
	/// <param name="x">スクリーン座標上でのX位置</param>
	/// <param name="y">スクリーン座標上でのy位置</param>
	/// <param name="z">スクリーン座標上でのZ位置(未使用)</param>
	/// <returns>生成したレイ.</returns>
	public static Ray CalcRay(float x, float y, float z = 0.0f) {
		// x and y are pixel coordinates; the ray starts on the near plane and passes through that
		// point, within the current viewport rect.
		Ray ray = SingletonMonoBehaviour<TextCameraManager>.Instance.m_Camera.ScreenPointToRay(new Vector2(x,y));
		return ray;
	}
	
	/// <summary>
	/// スクリーンからワールド計算
	/// </summary>
	/// <returns>The screen to world point.</returns>
	/// <param name="x">スクリーン座標上でのX位置</param>
	/// <param name="y">スクリーン座標上でのy位置</param>
	/// <param name="z">スクリーン座標上でのZ位置</param>
	public static Vector3 CalcScreenToWorldPoint(float x, float y, float z = 0.0f) {
		// z is the distance in world units in front of the camera; the default 0 yields the camera
		// position.
		return SingletonMonoBehaviour<TextCameraManager>.Instance.m_Camera.ScreenToWorldPoint(new Vector3(x, y, z));
	}

	/// <summary>
	/// アスペクト比指定
	/// </summary>
	/// <param name="width">ワールドサイズ横</param>
	/// <param name="height">ワールドサイズ縦</param>
	/// <returns>採用アスペクト</returns>
	private Rect CalcAspect(float width, float height) {
		// ゲーム内アスペクト
		float game_aspect = width / height; 

		// 対象デバイスのアスペクト
		float device_aspect = SceneManager.GetScreenWidth() / SceneManager.GetScreenHeight();
		// Below 1 the device is relatively taller than the game, so the view keeps full width and
		// shrinks in height; otherwise it keeps full height and narrows.
		float calc_rate = device_aspect / game_aspect;

		// 比率計算
		Rect rect = new Rect(0, 0, 1, 1);
		if(1 > calc_rate) {
			rect.x = 0;
			rect.width = 1;
			// Example: 16:9 game on a 4:3 device gives rate 0.75, so y is 0.125 and height 0.75,
			// with equal bands above and below.
			rect.y = (1 - calc_rate) / 2;
			rect.height = calc_rate;
		}
		else {
			// Example: a 2:1 device against 16:9 gives rate 1.125, inverted to about 0.889, so x
			// is about 0.056; equal aspects land here with a full rect.
			calc_rate = 1 / calc_rate;
			rect.x = (1 - calc_rate) / 2;
			rect.width = calc_rate;
			rect.y = 0;
			rect.height = 1;
		}

		return rect;
	}
};
