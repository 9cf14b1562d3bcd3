/*
 * Creates and drives the scene camera. On Start it adds a Camera and an AudioListener to this
 * object, and every Update it recomputes the viewport rectangle and rebuilds the transform from
 * stored orbit values. The static setters only store look-at, distance, Euler rotation, field of
 * view, clip distances and background color on the singleton instance. Those values reach the
 * Camera on the next Update or on an explicit CalcCameraParameter call. The three-argument
 * CalcCameraParameter works the other way, turning a camera position and rotation into stored
 * orbit values. The remaining helpers wrap the Camera's screen/world conversions and switch its
 * draw depth and clear mode.
 */
using UnityEngine;

/// <summary>
/// カメラ管理
/// </summary>
public class CameraManager : SingletonMonoBehaviour<CameraManager> {
  //--------------------------------------------------
  //内部定数

  private const string c_ClassName = "CameraManager";

  //--------------------------------------------------
  //内部変数

  //カメラ
  private Camera m_Camera = null;
  //背景色
  private Color m_BackGroundColor;

  //カメラ値
  private Vector3 m_LookAt;
  /// <summary>
  /// Distance from the look-at point along the camera's rotated local z axis; Start sets it to 300.
  /// </summary>
  private float m_Distance;
  /// <summary>
  /// Euler angles in degrees. They are applied through Quaternion.Euler both to the orbit offset
  /// and, with 180 added to y and z negated, to the transform's rotation.
  /// </summary>
  private Vector3 m_Rotate;
  private Vector3 m_Up;
  /// <summary>
  /// Vertical field of view in degrees, copied into Camera.fieldOfView by CalcCameraParameter.
  /// </summary>
  private float m_Fov;
  private float m_NearClip;
  private float m_FarClip;
  /// <summary>
  /// Derived rather than set: every CalcCameraParameter call rewrites it as the stored rotation
  /// with x negated.
  /// </summary>
  private Vector3 m_BillBoardRot;
  //存在バグ解消用
  private CameraClearFlags m_CameraClearFlags;

  //--------------------------------------------------
  //グローバル変数

  #region 非同期読み込み時、真っ白になる現象用
  public static float s_ResolutionScale = -1;
  #endregion

  //--------------------------------------------------
  //内部関数

  /// <summary>
  /// Start
  /// </summary>
  private void Start() {
    //カメラ取得
    m_Camera = gameObject.AddComponent<Camera>();
    //カメラの音声受信者
    gameObject.AddComponent<AudioListener>();
    //背景色設定
    m_BackGroundColor = new Color( 0.0f, 0.0f, 0.0f );
    // Start sets black here, but Update reassigns m_BackGroundColor every frame, so a
    // SetBackGroundColor call takes effect from the next frame on.
    m_Camera.backgroundColor = m_BackGroundColor;
    //描画比率設定
    m_Camera.rect = CalcAspect( SceneManager.GetFixWidth(), SceneManager.GetFixHeight() );
    //カメラ値保存（カメラ視点座標）
    m_LookAt = Vector3.zero;
    //カメラ値保存（カメラの距離）
    m_Distance = 300.0f;
    //カメラ値保存（カメラの回転値）
    m_Rotate = Vector3.zero;
    //カメラ値保存（カメラの上ベクトル）
    m_Up = new Vector3( 0.0f, 1.0f, 0.0f );
    //カメラ値保存（カメラ視点座標）
    m_LookAt = new Vector3( 0.0f, 0.0f, 0.0f );
    //カメラ値保存（ビュー角度）
    m_Fov = 60;
    //カメラ値保存（クリップ距離（近）、近くをクリップ除外する距離）
    m_NearClip = 0.3f;
    //カメラ値保存（クリップ距離（遠）、遠くをクリップ除外する距離）
    m_FarClip = 2000.0f;
    //定数を変更してる
    m_Camera.transparencySortMode = TransparencySortMode.Orthographic;
    //カメラ値更新
    CalcCameraParameter();
    //使用しないレイヤー除外
    m_Camera.cullingMask &= ~( 0x01 << 8 );
    // Each statement in this group clears one bit of the culling mask, so layers 8 through 12 are
    // not rendered by this camera while the other bits keep their default.
    m_Camera.cullingMask &= ~( 0x01 << 9 );
    m_Camera.cullingMask &= ~( 0x01 << 10 );
    m_Camera.cullingMask &= ~( 0x01 << 11 );
    m_Camera.cullingMask &= ~( 0x01 << 12 );
    //存在バグ解消用にclearFlagsを保存
    m_CameraClearFlags = m_Camera.clearFlags;
    //描画順設定
    m_Camera.depth = 0.0f;
  }

  /// <summary>
  /// LateUpdate
  /// </summary>
  private void LateUpdate() {
  }

  /// <summary>
  /// FixedUpdate
  /// </summary>
  private void FixedUpdate() {
  }

  /// <summary>
  /// Update
  /// </summary>
  private void Update() {
    // Skips frames before Start has created the camera. After that, the viewport, transform and
    // background color are reapplied every frame, which is where values stored by the static
    // setters take effect.
    if ( m_Camera != null ) {
      //描画比率設定
      m_Camera.rect = CalcAspect( SceneManager.GetFixWidth(), SceneManager.GetFixHeight() );
      //カメラ値更新
      CalcCameraParameter();
      //背景色設定
      m_Camera.backgroundColor = m_BackGroundColor;
    }
  }

  /// <summary>
  /// カメラの注視点を設定する
  /// </summary>
  public static void SetCameraLookAt( float x, float y, float z ) {
    // This setter and the ones below only store a value on the singleton instance; nothing moves
    // until CalcCameraParameter runs, which Update does each frame.
    SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt = new Vector3( x, y, z );
  }

  /// <summary>
  /// カメラの注視点から離す距離を設定する
  /// </summary>
  public static void SetCameraDistance( float dist ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_Distance = dist;
  }

  /// <summary>
  /// カメラの回転を設定する
  /// </summary>
  public static void SetCameraRotate( float x, float y, float z ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate = new Vector3( x, y, z );
  }

  /// <summary>
  /// カメラの上ベクトルの設定
  /// </summary>
  public static void SetCameraUp( float x, float y, float z ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_Up = new Vector3( x, y, z );
  }

  /// <summary>
  /// カメラの視野
  /// </summary>
  public static void SetCameraFOV( float fov ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_Fov = fov;
  }

  /// <summary>
  /// カメラの近くの視野クリップ距離の設定
  /// </summary>
  public static void SetCameraNearClip( float near_clip ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_NearClip = near_clip;
  }

  /// <summary>
  /// カメラの遠くの視野クリップ距離の設定
  /// </summary>
  public static void SetCameraFarClip( float far_clip ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_FarClip = far_clip;
  }

  /// <summary>
  /// 背景色設定
  /// </summary>
  public static void SetBackGroundColor( Color color ) {
    SingletonMonoBehaviour<CameraManager>.Instance.m_BackGroundColor = color;
  }

  /// <summary>
  /// カメラ視点座標
  /// </summary>
  public static Vector3 GetCameraLookAt() {
    // The getters return the stored values, which can be ahead of the transform until the next
    // CalcCameraParameter call.
    return SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt;
  }

  /// <summary>
  /// カメラの距離
  /// </summary>
  public static float GetCameraDistance() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Distance;
  }

  /// <summary>
  /// カメラの回転値
  /// </summary>
  public static Vector3 GetCameraRotate() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate;
  }

  /// <summary>
  /// カメラの上ベクトル
  /// </summary>
  public static Vector3 GetCameraUp() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Up;
  }

  /// <summary>
  /// カメラ座標
  /// </summary>
  public static Vector3 GetCameraPosition() {
    // Unlike the stored getters, this getter and the next read the transform, so they reflect the
    // last CalcCameraParameter call rather than pending setter values.
    return SingletonMonoBehaviour<CameraManager>.Instance.transform.position;
  }

  /// <summary>
  /// カメラの回転
  /// </summary>
  public static Quaternion GetCameraRotation() {
    return SingletonMonoBehaviour<CameraManager>.Instance.transform.rotation;
  }

  /// <summary>
  /// カメラの回転逆(ビルボード用)
  /// </summary>
  public static Vector3 GetCameraBillBoardRotation() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_BillBoardRot;
  }

  /// <summary>
  /// カメラの視野
  /// </summary>
  public static float GetCameraFOV() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Fov;
  }

  /// <summary>
  /// カメラの近くの視野クリップ距離
  /// </summary>
  public static float GetCameraNearClip() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_NearClip;
  }

  /// <summary>
  /// カメラの遠くの視野クリップ距離
  /// </summary>
  public static float GetCameraFarClip() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_FarClip;
  }

  /// <summary>
  /// 背景色取得
  /// </summary>
  public static Color GetBackGroundColor() {
    return SingletonMonoBehaviour<CameraManager>.Instance.m_BackGroundColor;
  }

  /// <summary>
  /// カメラ計算
  /// </summary>
  public static void CalcCameraParameter() {
    //視点をカメラの向きと距離で決める
    Vector3 local_pos = new Vector3( 0.0f, 0.0f, SingletonMonoBehaviour<CameraManager>.Instance.m_Distance );
    //カメラの回転値になるクオータニオン
    Quaternion local_rot = Quaternion.Euler(
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.x,
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.y,
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.z
    );
    //カメラの位置を決める
    local_pos = local_rot * local_pos;
    //バナー表示時はカメラ位置をずらす
    if(SceneManager.IsDownBanner() == true){
      // The position is the orbit offset p combined with look-at L as (p.x - L.x, L.y - p.y, p.z -
      // L.z). With L = (10, 20, 0), zero rotation and distance 300, p = (0, 0, 300) and the camera
      // sits at (-10, 20, 300). While the down banner is shown, y drops a further 10 units.
      SingletonMonoBehaviour<CameraManager>.Instance.transform.position = new Vector3( -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.x + local_pos.x, -( -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.y + local_pos.y ) - 10.0f, -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.z + local_pos.z );
    }else{
    // This is the same mapping without the banner shift. The rotation set next adds 180 to yaw, so
    // with zero stored rotation the camera at +z faces back along -z toward the origin.
    SingletonMonoBehaviour<CameraManager>.Instance.transform.position = new Vector3( -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.x + local_pos.x, -( -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.y + local_pos.y), -SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt.z + local_pos.z );  
    }
    //カメラの回転値を適用
    SingletonMonoBehaviour<CameraManager>.Instance.transform.rotation = Quaternion.Euler(
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.x,
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.y + 180.0f,
      -SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.z
    );
    //ビルボード用の回転値
    SingletonMonoBehaviour<CameraManager>.Instance.m_BillBoardRot = new Vector3(
      -SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.x,
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.y ,
      SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate.z
    );
    //ビュー角度
    SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.fieldOfView = SingletonMonoBehaviour<CameraManager>.Instance.m_Fov;
    //クリップ距離（近）
    SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.nearClipPlane = SingletonMonoBehaviour<CameraManager>.Instance.m_NearClip;
    //クリップ距離（遠）
    SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.farClipPlane = SingletonMonoBehaviour<CameraManager>.Instance.m_FarClip;
  }

  /// <summary>
  /// カメラ情報からカメラ計算
  /// </summary>
  public static void CalcCameraParameter( Vector3 pos, Vector3 rot, float dist ) {
    //視点をカメラの向きと距離で決める
    Vector3 local_pos = new Vector3( 0.0f, 0.0f, dist );
    //カメラの回転値になるクオータニオン
    Quaternion local_rot = Quaternion.Euler( rot.x, rot.y - 180.0f, rot.z );
    //カメラの位置を決める
    local_pos = local_rot * local_pos;
    // Look-at undoes the parameterless overload's mapping: x and z are the offset minus the given
    // position, y is the position plus the offset. The stored yaw is rot.y - 180, and
    // CalcCameraParameter adds 180 again, so the resulting transform yaw equals rot.y.
    local_pos = new Vector3( local_pos.x - pos.x, pos.y + local_pos.y, local_pos.z - pos.z );

    //カメラ視点座標
    SingletonMonoBehaviour<CameraManager>.Instance.m_LookAt = local_pos;
    //カメラの距離
    SingletonMonoBehaviour<CameraManager>.Instance.m_Distance = dist;
    //カメラの回転値
    SingletonMonoBehaviour<CameraManager>.Instance.m_Rotate = new Vector3( rot.x, rot.y - 180.0f, rot.z );
  }
  /// <summary>
  /// スクリーン座標からメッシュハンドルへのRayを取る
  /// </summary>
  public static Ray  CalcRay( float x, float y, float z = 0.0f, float length = 100.0f ) {
    // x and y are screen pixels; the ray starts on the near clip plane and points through that
    // pixel of the viewport set by CalcAspect.
    Ray ray = SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.ScreenPointToRay( new Vector2( x, y ) );
    // Debug.DrawRay only shows a yellow line of the given length in the editor's Scene view; the
    // returned ray itself is unbounded.
    Debug.DrawRay( ray.origin, ray.direction * length, Color.yellow );
    return ray;
  }

  /// <summary>
  /// Screen座標から2D空間へのRayを取る
  /// </summary>
  public static Vector3  CalcScreenToWorldPoint( float x, float y, float z = 0.0f ) {
    // For a perspective camera, z is the distance in world units in front of the camera, so the
    // default of 0 yields the camera's own position.
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.ScreenToWorldPoint( new Vector3( x, y, z ) );
  }

  /// <summary>
  /// World座標から2D空間へのRayを取る
  /// </summary>
  public static Vector3  CalcWorldToScreenPoint( float x, float y, float z ) {
    // The result holds pixel x and y, and in z the world-unit distance in front of the camera; a
    // negative z means the point is behind it.
    return SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.WorldToScreenPoint( new Vector3( x, y, z ) );
  }

  /// <summary>
  /// カメラが描画する深度を管理する（0:通常の深度　0以下:UI等を描画する深度）
  /// </summary>
  public static void SetDepth( float depth = 0.0f ) {
    // Only an exact 0 restores the clear flags saved in Start. Any other value, including negative
    // ones, makes the camera clear depth only, so it draws over what cameras with lower depth
    // already rendered.
    if ( depth == 0.0f ) {
      //バグ回避でclearFlagsを遷移前に戻す
      SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.clearFlags = SingletonMonoBehaviour<CameraManager>.Instance.m_CameraClearFlags;
      //元の深度へ
      SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.depth = depth;
    } else {
      //深度のみクリアする
      SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.clearFlags = CameraClearFlags.Depth;
      SingletonMonoBehaviour<CameraManager>.Instance.m_Camera.depth = depth;
    }
  }

  //--------------------------------------------------
  //エミュレータ対応

  /// <summary>
  /// Screen座標をカメラ空間にマッピングして座標取得を行うのでは、
  /// 開発画面の解像度とデバイスの画面解像度の割合が結果に影響を及ぼす。
  /// 
  /// そのためカメラの解像度を加味した割合に調整する必要がある。
  /// </summary>
  private Rect CalcAspect( float width, float height ) {
    // r1 is the design aspect from the fixed width and height, r2 the device screen aspect, and r3
    // their ratio. The returned normalized rect keeps the design aspect inside the screen.
    float r1 = ( width / height );
    float r2 = ( SceneManager.GetScreenWidth() / SceneManager.GetScreenHeight() );
    float r3 = ( r2 / r1 );
    Rect cur_rect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
    // When the screen is narrower than the design, the rect keeps full width, shrinks height to r3
    // and centres it with equal bars top and bottom. Example: a 640x960 design (0.667) on a
    // 750x1334 screen (0.562) gives r3 of about 0.843, so y is about 0.078 and height 0.843.
    if ( 1.0f > r3 ) {
      cur_rect.x = 0.0f;
      cur_rect.width = 1.0f;
      cur_rect.y = ( 1.0f - r3 ) / 2.0f;
      cur_rect.height = r3;
    } else {
      // When the screen is wider or equal, r3 is inverted and width shrinks instead. Example:
      // 640x960 on 1536x2048 gives r3 = 1.125, inverted to 0.889, so x is about 0.056 and width
      // 0.889. Equal aspects give r3 = 1 and the full rect.
      r3 = ( 1.0f / r3 );
      cur_rect.x = ( 1.0f - r3 ) / 2.0f;
      cur_rect.width = r3;
      cur_rect.y = 0.0f;
      cur_rect.height = 1.0f;
    }
    return cur_rect;
  }
}
