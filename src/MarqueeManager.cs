using UnityEngine;
using System.Collections.Generic;

/**
	テロップ管理クラス

	名前付きの横スクロール文字列(テロップ)を管理する。
	TextManager と同じく TextMesh で文字を作るが、レイヤー12に置いて
	MarqueeCameraManager のカメラだけに映す。
*/
public class MarqueeManager : SingletonMonoBehaviour<MarqueeManager> {
	const string c_ClassName = "MarqueeManager";

	// テロップカメラの画角(MarqueeCameraManager は設定しないので Camera の初期値)
	private const float c_CameraFov		= 60.0f;
	// 1文字あたりの幅(拡大率1のとき)。TextMesh から幅は取れないので目安の値
	private const float c_CharWidth		= 1.0f;

	// データ -------------
	// 情報表示状態
	public enum eState {
		Off = 0,		// 非表示
		On,				// 表示してスクロール

		Max
	};

	//テロップ情報のクラス
	public class MarqueeObj {
		public GameObject				m_Obj;				//文字列が入ったゲームオブジェクト
		public string					m_Name;				//テロップ名前
		public string					m_Message;			//文字列
		public eState					m_State;			//情報表示状態

		public bool						m_IsRenew;			//更新フラグ
		public Vector3					m_Position;			//位置
		public Vector3					m_Scale;			//大きさ
		public TextAnchor				m_Anchor;			//アンカー
		public Color					m_TextColor;		//文字色
		public Color					m_BoardColor;		//背景(ボード)色
		public float					m_ScrollSpeed;		//スクロール速度(1フレームあたり)
		public float					m_ScrollOffset;		//現在のスクロール量
		public SceneManager.eFont		m_FontId;			//フォントID

		public MarqueeObj(string name, string message, SceneManager.eFont font_id = SceneManager.eFont.FT01)
		{
			m_Obj = new GameObject("Marquee" + "*" + name);

			if (null != m_Obj) {
				//レイヤーナンバー設定(テロップカメラはレイヤー12だけを映す)
				m_Obj.transform.parent = SingletonMonoBehaviour<MarqueeManager>.Instance.transform;
				MarqueeManager.ChangeLayerNum(m_Obj, SceneManager.c_LayerMarquee);

				//名前設定
				m_Name		= name;
				m_Message	= message;

				//使用するフォントを設定
				m_FontId = font_id;

				//文字列設定
				TextMesh text = (TextMesh)m_Obj.AddComponent(typeof(TextMesh));
				text.text = m_Message;
				text.font = SceneManager.GetFont((int)m_FontId);

				//レンダラーに文字送りに必要なフォントのマテリアルを設定
				MeshRenderer renderer = (MeshRenderer)m_Obj.GetComponent(typeof(MeshRenderer));
				if (null == renderer) {
					renderer = (MeshRenderer)m_Obj.AddComponent(typeof(MeshRenderer));
				}
				if (null != text.font) {
					renderer.material = text.font.material;
				}
				if (null != renderer.material) {
					renderer.material.shader = Shader.Find("MELLETIA/TextShader");
				}

				// A new marquee is hidden until SetInfoState turns it on.
				m_State			= eState.Off;
				renderer.enabled = false;

				//3D情報初期化
				m_Position		= Vector3.zero;
				m_Scale			= Vector3.one;
				m_Anchor		= TextAnchor.MiddleCenter;
				text.anchor		= m_Anchor;
				m_TextColor		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
				// Board colour (0,0,0,0) means no board, as in StringManager.MessageItem.
				m_BoardColor	= new Color(0.0f, 0.0f, 0.0f, 0.0f);
				m_ScrollSpeed	= 0.0f;
				m_ScrollOffset	= 0.0f;

				//更新フラグを立てて更新時に3D情報を反映
				m_IsRenew = true;
			}
		}

		// 文字列の幅(目安)
		public float GetWidth() {
			int len = (null == m_Message) ? 0 : m_Message.Length;
			return len * c_CharWidth * Mathf.Abs(m_Scale.x);
		}
	}

	private List<MarqueeObj>	m_MarqueeObj	= null;			//テロップ

	//----------------------------------------------
	// 初期化
	void Start()
	{
		// Until Start runs, the list is null. MakeMarquee then returns false, as in TextManager.
		m_MarqueeObj = new List<MarqueeObj>();
	}

	// 更新
	void Update() {
		if (null == m_MarqueeObj) {
			return;
		}
		//シーン上で使われているすべてのテロップを操作
		for (int i=0; i<m_MarqueeObj.Count; i++) {
			MarqueeObj obj = m_MarqueeObj[i];

			//表示中のみスクロール
			if (eState.On == obj.m_State && 0.0f != obj.m_ScrollSpeed) {
				obj.m_ScrollOffset -= obj.m_ScrollSpeed;
				WrapScroll(obj);
				obj.m_IsRenew = true;
			}

			//情報変更があった場合のみ再設定
			if (obj.m_IsRenew) {
				// The marquee camera looks along +z from its start position and is not turned
				// round like the text camera, so x is used as given and z is negated as in
				// TextManager: (0, -19.5, -100) puts the text 100 in front of the camera.
				obj.m_Obj.transform.position	= new Vector3(obj.m_Position.x + obj.m_ScrollOffset,
																obj.m_Position.y,
															   -obj.m_Position.z);
				obj.m_Obj.transform.rotation	= Quaternion.Euler(0.0f, 0.0f, 0.0f);
				obj.m_Obj.transform.localScale	= new Vector3(obj.m_Scale.x, obj.m_Scale.y, obj.m_Scale.z);
				//情報確定なので更新フラグを折る
				obj.m_IsRenew = false;
			}
		}
	}

	// スクロールが画面外に出たら反対側へ戻す
	private static void WrapScroll(MarqueeObj obj)
	{
		Vector3 camera_pos = MarqueeCameraManager.GetCameraPosition();
		float depth = -obj.m_Position.z - camera_pos.z;
		if (depth <= 0.0f) {
			return;
		}
		//見えている横幅の半分
		float aspect = (float)SceneManager.GetFixWidth() / (float)SceneManager.GetFixHeight();
		float half_view = depth * Mathf.Tan(c_CameraFov * 0.5f * Mathf.PI / 180.0f) * aspect;
		float width = obj.GetWidth();

		//アンカーから左端までの割合(TextAnchor は 左・中央・右 の順に3つずつ並ぶ)
		float left_rate = ((int)obj.m_Anchor % 3) * 0.5f;
		float x		= obj.m_Position.x + obj.m_ScrollOffset - camera_pos.x;
		float left	= x - width * left_rate;
		float right	= left + width;

		// Once the whole text has left one side, it is moved by one view width plus its own
		// width, so it comes back in at the other side.
		if (right < -half_view) {
			obj.m_ScrollOffset += half_view * 2.0f + width;
		}
		else if (left > half_view) {
			obj.m_ScrollOffset -= half_view * 2.0f + width;
		}
	}

	// テロップ作成	\return true:生成成功 false:生成失敗
	public static bool MakeMarquee(string name, string message, SceneManager.eFont font_id = SceneManager.eFont.FT01)
	{
		if (null != SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj) {
			// Names are unique keys. A second MakeMarquee with an existing name is rejected,
			// leaving the existing marquee unchanged.
			if (null == FindMarqueeObj(name)) {
				SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj.Add(new MarqueeObj(name, message, font_id));
				return true;
			}
		}
		return false;
	}

	// テロップ3D座標を設定(zは負の値でカメラの前方)
	public static bool SetPosition(string name, float x, float y, float z = -100)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			obj.m_Position	= new Vector3(x, y, z);
			obj.m_IsRenew	= true;
			return true;
		}
		return false;
	}

	// テロップ大きさ設定
	public static bool SetScale(string name, float x, float y, float z)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			obj.m_Scale		= new Vector3(x, y, z);
			obj.m_IsRenew	= true;
			return true;
		}
		return false;
	}

	// テロップで表示するメッセージを設定(スクロールは最初から)
	public static bool SetMessage(string name, string message)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			TextMesh text = (TextMesh)obj.m_Obj.GetComponent(typeof(TextMesh));
			if (null != text) {
				obj.m_Message		= message;
				text.text			= obj.m_Message;
				obj.m_ScrollOffset	= 0.0f;
				obj.m_IsRenew		= true;
				return true;
			}
		}
		return false;
	}

	// テロップのアンカーを設定
	public static bool SetTextAnchor(string name, TextAnchor text_anchor = TextAnchor.MiddleCenter)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			TextMesh text = (TextMesh)obj.m_Obj.GetComponent(typeof(TextMesh));
			if (null != text) {
				obj.m_Anchor	= text_anchor;
				text.anchor		= text_anchor;
				obj.m_IsRenew	= true;
				return true;
			}
		}
		return false;
	}

	// テロップの文字色を設定(各成分 0.0f～1.0f)
	public static bool SetTextColor(string name, float r, float g, float b, float a)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			MeshRenderer renderer = (MeshRenderer)obj.m_Obj.GetComponent(typeof(MeshRenderer));
			if (null != renderer) {
				// As in TextManager.SetColor, the colour goes on the renderer's material instance.
				obj.m_TextColor			= new Color(r, g, b, a);
				renderer.material.color	= obj.m_TextColor;
				obj.m_IsRenew			= true;
				return true;
			}
		}
		return false;
	}

	// テロップの背景(ボード)色を設定(各成分 0.0f～1.0f)
	public static bool SetBoardColor(string name, float r, float g, float b, float a)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			// There is no board object to colour; the value is only kept.
			obj.m_BoardColor = new Color(r, g, b, a);
			return true;
		}
		return false;
	}

	// テロップのスクロール速度を設定(1フレームあたり、正で左へ流れる)
	public static bool SetScrollSpeed(string name, float speed)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			obj.m_ScrollSpeed = speed;
			return true;
		}
		return false;
	}

	// テロップの情報表示状態を設定	On:表示してスクロール Off:非表示
	public static bool SetInfoState(string name, eState state)
	{
		MarqueeObj obj = FindMarqueeObj(name);
		if (null != obj) {
			MeshRenderer renderer = (MeshRenderer)obj.m_Obj.GetComponent(typeof(MeshRenderer));
			if (null != renderer) {
				// Turning it on again starts the scroll from the set position.
				if (eState.On == state && eState.On != obj.m_State) {
					obj.m_ScrollOffset = 0.0f;
				}
				obj.m_State			= state;
				renderer.enabled	= (eState.On == state);
				obj.m_IsRenew		= true;
				return true;
			}
		}
		return false;
	}

	// 数値で指定する版(0:Off 1:On)
	public static bool SetInfoState(string name, int state)
	{
		return SetInfoState(name, (eState)state);
	}

	// テロップ検索
	private static MarqueeObj FindMarqueeObj(string name)
	{
		if (null != SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj) {
			for (int i=0; i<SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj.Count; i++) {
				//名前が一致したら対象テロップを返す
				if (SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj[i].m_Name == name) {
					return SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj[i];
				}
			}
		}
		return null;
	}

	// テロップ破棄
	public static void DeleteMarqueeObj(string name)
	{
		if (null != SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj) {
			for (int i=0; i<SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj.Count; i++) {
				//名前が一致
				if (SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj[i].m_Name == name) {
					Destroy(SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj[i].m_Obj);
					//配列から外す
					SingletonMonoBehaviour<MarqueeManager>.Instance.m_MarqueeObj.RemoveAt(i);
					break;
				}
			}
		}
	}

	// レイヤーのレイヤー番号を変更(子供も変更)
	private static void ChangeLayerNum(GameObject game_obj, int layer_num) {
		if (null == game_obj) {
			return;
		}
		game_obj.layer = layer_num;
		foreach (Transform child in game_obj.transform) {
			if (null == child) {
				continue;
			}
			ChangeLayerNum(child.gameObject, layer_num);
		}
	}
}
