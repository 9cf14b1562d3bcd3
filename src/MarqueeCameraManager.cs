/*
 * Creates a camera on its own GameObject that draws only layer 12, draws last and never clears,
 * and keeps its viewport letterboxed to the fixed design aspect every frame. The static setters
 * only store look-at, distance, rotation, field of view and clip values on the singleton. The
 * no-argument CalcCameraParameter then turns those values into the transform's position and
 * rotation and the camera's settings. The three-argument overload turns a position, rotation and
 * distance back into stored values, so the no-argument call must follow it. m_Camera exists only
 * after Start, so CalcCameraParameter and CalcRay need Start to have run first.
 */
using UnityEngine;

public class MarqueeCameraManager : SingletonMonoBehaviour<MarqueeCameraManager> {

	// クラス名取得用
	private const string c_ClassName = "MarqueeCameraManager";

	// カメラクラス
	private Camera m_Camera = null;

	// クリアカラー
	private Color m_BackGroundColor;

	// 注視点
	private Vector3		m_LookAt;

	// 距離
	private float		m_Distance;

	// 回転
	private Vector3		m_Rotate;

	// カメラの上
	private Vector3 m_Up;

	// 視野角度
	private float		m_Fov;

	// ニアクリップ
	private float		m_NearClip;

	// ファークリップ
	private float		m_FarClip;

	// ビルボード回転行列
	private Vector3 m_BillBoardRot;

	// レゾリューションスケール
	public static float s_ResolutionScale = -1.0f;

	// 起動時
	void Start() {
		m_Camera = this.gameObject.AddComponent<Camera>();				// カメラクラスを追加
		this.gameObject.AddComponent<GUILayer>();						// GUIレイヤー追加
		this.m_BackGroundColor = new Color( 0.25f, 0.5f, 0.5f, 0.0f );
		m_Camera.backgroundColor = this.m_BackGroundColor;				// クリアカラー設定

		// Orthographic sorting orders transparent objects by depth along the view direction, not
		// by distance from the camera position.
		m_Camera.transparencySortMode = TransparencySortMode.Orthographic;	// 透明の処理
		// The viewport uses the fixed design size; LateUpdate repeats this every frame so screen
		// size changes are followed.
		m_Camera.rect = this.CalcAspect(
			SceneManager.GetFixWidth(),
			SceneManager.GetFixHeight()
		);
		m_Camera.cullingMask = 1 << 12;									// レイヤー12だけを映す
		// With no clear, this camera draws over whatever lower-depth cameras already rendered, and
		// depth 200 puts it after them.
		m_Camera.clearFlags = CameraClearFlags.Nothing;					// クリアしない
		m_Camera.depth = 200;											// 一番最後に描画(大きい程後になる)

		// バナー表示の時は位置調整
		if( SceneManager.IsDownBanner() == true ){
			// When SceneManager reports a bottom banner, the camera is shifted down 11.5 world
			// units; otherwise it sits at the origin.
			this.transform.position = new Vector3( 0.0f, -11.5f, 0.0f );
		}else{
			this.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
		}
	}

	// 最後
	void LateUpdate(){
		// 毎フレームビューポートを再計算
		m_Camera.rect = this.CalcAspect(
			SceneManager.GetFixWidth(),
			SceneManager.GetFixHeight()
		);
	}

	// 更新
	void FixedUpdate() {
	}

	// 毎フレーム
	void Update() {
	}

	// カメラの注視点を設定
	public static void SetCameraLookAt( float x, float y, float z ){

		// 設定
		MarqueeCameraManager.Instance.m_LookAt = new Vector3( x, y, z );
	}

	// カメラの距離を設定
	public static void SetCameraDistance( float dist ){

		// 設定
		MarqueeCameraManager.Instance.m_Distance = dist;
	}

	// カメラのカメラの回転を設定
	public static void SetCameraRotate( float x, float y, float z ){

		// 設定
		MarqueeCameraManager.Instance.m_Rotate = new Vector3( x, y, z );
	}

	// カメラの上を設定
	public static void SetCameraUp( float x, float y, float z ){

		// 設定
		MarqueeCameraManager.Instance.m_Up = new Vector3( x, y, z );
	}

	// カメラの視野角を設定
	public static void SetCameraFOV( float fov ){
		// 設定
		MarqueeCameraManager.Instance.m_Fov = fov;
	}

	// カメラのニアクリップを設定
	public static void SetCameraNearClip( float near_clip ){
		// 設定
		MarqueeCameraManager.Instance.m_NearClip = near_clip;
	}

	// カメラのファークリップを設定
	public static void SetCameraFarClip( float far_clip ){
		// 設定
		MarqueeCameraManager.Instance.m_FarClip = far_clip;
	}

	// カメラの注視点を取得
	public static Vector3 GetCameraLookAt(){
		// The getters return the stored values, which reach the camera only when
		// CalcCameraParameter runs.
		return MarqueeCameraManager.Instance.m_LookAt;
	}

	// カメラの距離を取得
	public static float GetCameraDistance(){
		return MarqueeCameraManager.Instance.m_Distance;
	}

	// カメラの回転を取得
	public static Vector3 GetCameraRotate(){
		return MarqueeCameraManager.Instance.m_Rotate;
	}

	// カメラの上を取得
	public static Vector3 GetCameraUp(){

		return MarqueeCameraManager.Instance.m_Up;
	}

	// カメラの位置を取得
	public static Vector3 GetCameraPosition(){
		// This reads the transform, so it reflects the last CalcCameraParameter call, or the Start
		// placement before any call.
		return MarqueeCameraManager.Instance.transform.position;
	}

	// カメラの回転を取得
	public static Quaternion GetCameraRotation(){
		return MarqueeCameraManager.Instance.transform.rotation;
	}

	// カメラのビルボード回転を取得
	public static Vector3 GetCameraBillBoardRotation(){
		// Holds the stored rotation with X negated, set only by CalcCameraParameter; it stays zero
		// before the first call.
		return MarqueeCameraManager.Instance.m_BillBoardRot;
	}

	// カメラの視野角を取得
	public static float GetCameraFOV(){
		return MarqueeCameraManager.Instance.m_Fov;
	}

	// カメラのニアクリップを取得
	public static float GetCameraNearClip(){
		return MarqueeCameraManager.Instance.m_NearClip;
	}
	
	// カメラのファークリップを取得
	public static float GetCameraFarClip(){
		return MarqueeCameraManager.Instance.m_FarClip;
	}

	// カメラのパラメータを再計算する
	public static void CalcCameraParameter(){

		// 向きベクトルを生成
		Vector3 direct = new Vector3( 0.0f, 0.0f, MarqueeCameraManager.Instance.m_Distance );
		// カメラの回転分向きベクトルを回転させるのだ
		direct = Quaternion.Euler( MarqueeCameraManager.Instance.m_Rotate.x, MarqueeCameraManager.Instance.m_Rotate.y, MarqueeCameraManager.Instance.m_Rotate.z ) * direct;

		// カメラのトランスフォーム位置を設定
		MarqueeCameraManager.Instance.transform.position = new Vector3(
			-MarqueeCameraManager.Instance.m_LookAt.x + direct.x,
			-(-MarqueeCameraManager.Instance.m_LookAt.y + direct.y),
			-MarqueeCameraManager.Instance.m_LookAt.z + direct.z
		);

		// カメラのトランスフォーム回転を設定
		MarqueeCameraManager.Instance.transform.rotation = Quaternion.Euler(
			MarqueeCameraManager.Instance.m_Rotate.x,
			MarqueeCameraManager.Instance.m_Rotate.y + 180.0f,
		   -MarqueeCameraManager.Instance.m_Rotate.z
		);

		// ビルボード用カメラ回転行列設定
		MarqueeCameraManager.Instance.m_BillBoardRot = new Vector3(
				-MarqueeCameraManager.Instance.m_Rotate.x,
				 MarqueeCameraManager.Instance.m_Rotate.y,
				 MarqueeCameraManager.Instance.m_Rotate.z
		  );

		// 視野角を設定
		MarqueeCameraManager.Instance.m_Camera.fieldOfView = MarqueeCameraManager.Instance.m_Fov;

		// ニアクリップを設定
		MarqueeCameraManager.Instance.m_Camera.nearClipPlane = MarqueeCameraManager.Instance.m_NearClip;

		// ファークリップを設定
		MarqueeCameraManager.Instance.m_Camera.farClipPlane = MarqueeCameraManager.Instance.m_FarClip;
	}

	// カメラのパラメータを再計算する
	public static void CalcCameraParameter( Vector3 pos, Vector3 rot, float dist ){
		// 向きベクトルを生成
		Vector3 direct = new Vector3( 0.0f, 0.0f, dist );
		// カメラの回転分向きベクトルを回転させるのだ
		direct = Quaternion.Euler( rot.x, rot.y - 180.0f, rot.z ) * direct;		// カメラ回転を考慮

		// カメラのトランスフォーム位置を設定
		direct = new Vector3( direct.x - pos.x, pos.y + direct.y, direct.z - pos.z );

		// The look-at point undoes the no-argument overload's mapping, so that overload rebuilds
		// the given position from it.
		MarqueeCameraManager.Instance.m_LookAt	= direct;
		MarqueeCameraManager.Instance.m_Distance = dist;
		// Example: pos (1,2,3), rot (0,0,0), dist 10 gives stored rotation (0,-180,0) and direct
		// (0,0,-10), so look-at is (-1,2,-13). The no-argument call then rebuilds position (1,2,3)
		// and adds 180 back to Y, giving transform rotation (rot.x, rot.y, -rot.z).
		MarqueeCameraManager.Instance.m_Rotate	= new Vector3( rot.x, rot.y - 180.0f, rot.z );
	}

	// 光線（スクリーンの一点 -> 3Dの世界）を求める
	// X,Y -> スクリーンの位置
	// Z   -> 未使用
	public static Ray CalcRay( float x, float y, float z = 0.0f ){
		// カメラとスクリーン座標無から光線を求める
		Ray ray = MarqueeCameraManager.Instance.m_Camera.ScreenPointToRay( new Vector2( x, y ) );

		// x and y are screen pixel coordinates passed to Unity's ScreenPointToRay; z has no
		// effect.
		return ray;
	}

	// カメラに画面比を考慮したビューポートを設定
	Rect CalcAspect(float width, float height)
	{
		// 基準とする画面比
		float targetaspect = width / height;
		// 実際の画面比
		float screenaspect = SceneManager.GetScreenWidth() / SceneManager.GetScreenHeight();
		// 実際の画面比を基準とした画面比に合わせるように比率を調整
		float viewScale = screenaspect / targetaspect;

		// 基準の中央位置を求める
		Rect tRect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
		// A scale below 1 means the screen is narrower than the target, so bars go above and
		// below. Example: target 16:9 (1.778) on a 4:3 screen (1.333) gives 0.75, so y is 0.125
		// and height is 0.75.
		if( 1.0f > viewScale ){
			tRect.x = 0.0f;
			tRect.width = 1.0f;
			tRect.y = ( 1.0f - viewScale ) / 2.0f;
			tRect.height = viewScale;
		}else{
			// Otherwise the screen is wider, so bars go left and right. Example: screen 2.0
			// against 1.778 gives 1.125, inverted to 0.889, so x is about 0.056 and width is
			// 0.889.
			viewScale = 1.0f / viewScale;
			tRect.x = ( 1.0f - viewScale ) / 2.0f;
			tRect.width = viewScale;
			tRect.y = 0.0f;
			tRect.height = 1.0f;
		}

		// The rect is in normalized viewport units (0 to 1) and centered on the screen.
		return tRect;
	}
}
