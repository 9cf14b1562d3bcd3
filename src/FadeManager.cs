/*
 * Manages named full-screen fade overlays. MakeFade instantiates the UI fader prefab under this
 * object on the overlay layer and registers it by name. Setters give each overlay a current color,
 * a target color and a per-frame step. Update moves each channel toward its target every frame and
 * writes the result to the GUITexture. The preset helpers set start and target colors with alpha
 * between 0 and 0.5, then derive the step from a frame count, and IsEndFade reports when current
 * equals target. Start must run before MakeFade because it creates the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	private const string c_ClassName = "FadeManager";

	//フェード管理リスト
	private List<FadeObj>	m_FadeObj;

	//--------------------------------------------------+
	//フェードオブジェクト構造体						|
	//--------------------------------------------------+
	private	class FadeObj
	{
		public	GameObject		m_Obj;					//ゲームオブジェクト
		public	string			m_Name;					//名前
		/// <summary>
		/// Set by the setters and by any channel that ConvergenceValue reports on, and cleared by
		/// Update only when the overlay is drawn visible.
		/// </summary>
		public	bool			m_IsRenew;				//値更新しているかどうか
		public	Vector3			m_Position;				//位置
		public	Color			m_Color;				//色
		public	Color			m_TargetColor;			//目標色
		/// <summary>
		/// Per-channel step passed to MathManager.ConvergenceValue each frame; Color.clear means no
		/// movement.
		/// </summary>
		public	Color			m_ChangeColor;			//変化色
		public	eState			m_State;				//状態

		public FadeObj( string name )
		{
			// If no fader prefab is found, every field keeps its default, including a null m_Name,
			// so FindFadeObj can never match this entry.
			GameObject	fade = SceneManager.GetUIObj( (int)SceneManager.eTypeUI.ImageFader );
			if ( fade != null ) {
				m_Obj = Instantiate( fade, SingletonMonoBehaviour<FadeManager>.Instance.transform.position, SingletonMonoBehaviour<FadeManager>.Instance.transform.rotation ) as GameObject;
				m_Obj.transform.parent = SingletonMonoBehaviour<FadeManager>.Instance.transform;
				ChangeLayerNum( m_Obj, (int)SceneManager.eAboveLayer.Overlay );
				m_Name = name;
				m_IsRenew = false;
				// The GUITexture position is in viewport units, so (0.5, 0.5) centers the overlay.
				m_Position = new Vector3( 0.5f, 0.5f, 0.0f );
				m_Color = new Color( 0.0f, 0.0f, 0.0f, 0.25f );
				m_TargetColor = m_Color;
				m_ChangeColor = Color.clear;
				m_State = eState.Non;
				// Starts hidden at 25% black and stays hidden until Update draws a change.
				m_Obj.GetComponentInChildren<GUITexture>().enabled = false;
				m_Obj.GetComponentInChildren<GUITexture>().color = m_Color;
				m_Obj.transform.position = new Vector3( m_Position.x, m_Position.y, 0.0f );
			}
		}
	}

	void Start()
	{
		m_FadeObj = null;
		m_FadeObj = new List<FadeObj>();
	}

	void LateUpdate()
	{
	}

	void FixedUpdate()
	{
	}

	void Update()
	{
		// Fades stop advancing once SceneManager reports the end.
		if ( SceneManager.IsEnd() == true ) {
			return;
		}

		if ( m_FadeObj != null && m_FadeObj.Count>0 ) {
			//色の取得(R)
			float	r;
			//色の取得(G)
			float	g;
			//色の取得(B)
			float	b;
			//色の取得(A)
			float	a;
			for ( int i=0; i<m_FadeObj.Count; ++i ) {
				//色の取得(R)
				r = m_FadeObj[i].m_Color.r;
				//色の取得(G)
				g = m_FadeObj[i].m_Color.g;
				//色の取得(B)
				b = m_FadeObj[i].m_Color.b;
				//色の取得(A)
				a = m_FadeObj[i].m_Color.a;
				// Each channel moves separately toward its target by its own step, and any channel
				// for which ConvergenceValue returns true flags the overlay for redraw.
				if ( MathManager.ConvergenceValue( ref r, m_FadeObj[i].m_TargetColor.r, m_FadeObj[i].m_ChangeColor.r ) == true ) {
					m_FadeObj[i].m_IsRenew = true;
				}
				if ( MathManager.ConvergenceValue( ref g, m_FadeObj[i].m_TargetColor.g, m_FadeObj[i].m_ChangeColor.g ) == true ) {
					m_FadeObj[i].m_IsRenew = true;
				}
				if ( MathManager.ConvergenceValue( ref b, m_FadeObj[i].m_TargetColor.b, m_FadeObj[i].m_ChangeColor.b ) == true ) {
					m_FadeObj[i].m_IsRenew = true;
				}
				if ( MathManager.ConvergenceValue( ref a, m_FadeObj[i].m_TargetColor.a, m_FadeObj[i].m_ChangeColor.a ) == true ) {
					m_FadeObj[i].m_IsRenew = true;
				}
				//描画内容を更新するかどうか
				if ( m_FadeObj[i].m_IsRenew == true ) {
					// At exactly zero alpha the color snaps to the target and the overlay is
					// hidden. The flag is not cleared here, so this branch runs again every frame
					// while alpha stays 0.
					if ( a == 0.0f ) {
						m_FadeObj[i].m_Color = m_FadeObj[i].m_TargetColor;
						m_FadeObj[i].m_ChangeColor = Color.clear;
						m_FadeObj[i].m_Obj.GetComponentInChildren<GUITexture>().enabled = false;
					} else {
						// A visible result is written to the texture and repositioned, with z
						// forced to 0.
						m_FadeObj[i].m_Color = new Color( r, g, b, a );
						m_FadeObj[i].m_Obj.GetComponentInChildren<GUITexture>().color = m_FadeObj[i].m_Color;
						m_FadeObj[i].m_Obj.transform.position = new Vector3( m_FadeObj[i].m_Position.x, m_FadeObj[i].m_Position.y, 0.0f );
						m_FadeObj[i].m_IsRenew = false;
						m_FadeObj[i].m_Obj.GetComponentInChildren<GUITexture>().enabled = true;
					}
				}
			}
		}
	}

	//--------------------------------------------------+
	//フェード作成										|
	//--------------------------------------------------+
	public static bool MakeFade( string name )
	{
		// Returns false when Start has not yet created the list or the name is already registered;
		// names act as unique keys.
		if ( Instance.m_FadeObj != null ) {
			FadeObj	kData = FindFadeObj( name );
			if ( kData==null ) {
				//フェード作成
				Instance.m_FadeObj.Add( new FadeObj( name ) );
				return true;
			}
		}
		return false;
	}

	//--------------------------------------------------+
	//フェード位置設定									|
	//--------------------------------------------------+
	public static bool SetPosition( string name, float x, float y, float z=0 )
	{
		FadeObj kData = FindFadeObj( name );
		if ( kData !=null ) {
			//位置設定
			kData.m_Position = new Vector3( x,y,z );
			kData.m_IsRenew = true;
			return true;
		}
		return false;
	}

	//--------------------------------------------------+
	//フェード色設定									|
	//--------------------------------------------------+
	public static bool SetColor( string name, float r, float g, float b, float a )
	{
		FadeObj kData = FindFadeObj( name );
		if ( kData !=null ) {
			//色設定
			kData.m_Color = new Color( r, g, b, a );
			kData.m_IsRenew = true;
			return true;
		}
		return false;
	}
	public static bool SetTargetColor( string name, float r, float g, float b, float a )
	{
		FadeObj kData = FindFadeObj( name );
		if ( kData !=null ) {
			//目標色設定
			kData.m_TargetColor = new Color( r, g, b, a );
			kData.m_IsRenew = true;
			return true;
		}
		return false;
	}
	public static bool SetChangeColor( string name, float r, float g, float b, float a )
	{
		FadeObj kData = FindFadeObj( name );
		if ( kData != null ) {
			//変化色設定
			kData.m_ChangeColor = new Color( r, g, b, a );
			kData.m_IsRenew = true;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Reads the current and target colors, so it must follow SetColor and SetTargetColor. The step
	/// is (current - target) / frame for each channel; for example, BlackOut over 30 frames gives
	/// an alpha step of (0 - 0.5) / 30 ≈ -0.0167. A frame count of 0 snaps straight to the target.
	/// </summary>
	public static bool SetChangeColor( string name, float frame )
	{
		FadeObj kData = FindFadeObj( name );
		if ( kData != null ) {
			//変化色設定
			if ( frame == 0.0f ) {
				kData.m_Color = kData.m_TargetColor;
				kData.m_ChangeColor = Color.clear;
			} else {
				kData.m_ChangeColor = new Color( (kData.m_Color.r-kData.m_TargetColor.r)/frame, (kData.m_Color.g-kData.m_TargetColor.g)/frame, (kData.m_Color.b-kData.m_TargetColor.b)/frame, (kData.m_Color.a-kData.m_TargetColor.a)/frame );
			}
			return true;
		}
		return false;
	}

	//--------------------------------------------------+
	//フェード終了かどうか								|
	//--------------------------------------------------+
	public static bool IsEndFade( string name )
	{
		FadeObj kData = FindFadeObj( name );
		// Exact Color equality; an unknown name also returns false.
		if ( ( kData != null ) && ( kData.m_Color == kData.m_TargetColor ) ) {
			return true;
		}
		return false;
	}

	//フェード検索
	private static FadeObj FindFadeObj( string name )
	{
		// Linear search in which the first match wins; MakeFade refuses to add duplicate names.
		if ( Instance.m_FadeObj != null && Instance.m_FadeObj.Count>0 ) {
			//フェードオブジェクトが存在するかどうか調べる
			for ( int i=0; i<Instance.m_FadeObj.Count; ++i ) {
				if ( Instance.m_FadeObj[i].m_Name == name ) {
					return Instance.m_FadeObj[i];
				}
			}
		}
		return null;
	}

	//フェードインアウトに伴って調整するパラメータここから

	/// <summary>
	/// ホワイトフェードイン
	/// </summary>
	public static void WhiteIn( string name, float frame )
	{
		// The In presets run alpha from 0.5 to 0 and the Out presets from 0 to 0.5. The call order
		// matters because SetChangeColor derives the step from the two colors set just before it.
		SetColor( name, 0.5f, 0.5f, 0.5f, 0.5f );
		SetTargetColor( name, 0.5f, 0.5f, 0.5f, 0.0f );
		SetChangeColor( name, frame );
	}

	/// <summary>
	/// ホワイトフェードアウト
	/// </summary>
	public static void WhiteOut( string name, float frame )
	{
		SetColor( name, 0.5f, 0.5f, 0.5f, 0.0f );
		SetTargetColor( name, 0.5f, 0.5f, 0.5f, 0.5f );
		SetChangeColor( name, frame );
	}

	/// <summary>
	/// ブラックフェードイン
	/// </summary>
	public static void BlackIn( string name, float frame )
	{
		SetColor( name, 0.0f, 0.0f, 0.0f, 0.5f );
		SetTargetColor( name, 0.0f, 0.0f, 0.0f, 0.0f );
		SetChangeColor( name, frame );
	}

	/// <summary>
	/// ブラックフェードアウト
	/// </summary>
	public static void BlackOut( string name, float frame )
	{
		SetColor( name, 0.0f, 0.0f, 0.0f, 0.0f );
		SetTargetColor( name, 0.0f, 0.0f, 0.0f, 0.5f );
		SetChangeColor( name, frame );
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	public static void FadeIn( string name, float r, float g, float b, float frame )
	{
		SetColor( name, r, g, b, 0.5f );
		SetTargetColor( name, r, g, b, 0.0f );
		SetChangeColor( name, frame );
	}
	/// <summary>
	/// フェードアウト
	/// </summary>
	public static void FadeOut( string name, float r, float g, float b, float frame )
	{
		SetColor( name, r, g, b, 0.0f );
		SetTargetColor( name, r, g, b, 0.5f );
		SetChangeColor( name, frame );
	}
	//フェードインアウトに伴って調整するパラメータここまで

	//対象のオブジェクトの子供まで対象のレイヤー番号を変更
	static void ChangeLayerNum( GameObject game_obj, int layer_num )
	{
		// Recursively puts the object and all its descendants on the layer; null input is ignored.
		if ( null == game_obj ) {
			return;
		}
		game_obj.layer = layer_num;
		foreach ( Transform child in game_obj.transform ) {
			if ( child == null ) {
				continue;
			}
			ChangeLayerNum( child.gameObject, layer_num );
		}
	}
	//対象の子供まで対象のレイヤー番号を変更
	static bool CheckChangeLayerNum( GameObject game_obj, int src_layer, int dst_layer )
	{
		// Walks the children depth first. A child already on src_layer has its whole subtree moved
		// to dst_layer and is not searched further, while other children are searched recursively.
		// The object passed in is never checked itself. Returns true if any object changed.
		bool	is_change	= false;
		if ( null == game_obj ) {
			return is_change;
		}
		bool	is_return;
		GameObject	p_obj	= game_obj;
		foreach ( Transform child in game_obj.transform ) {
			if ( child == null ) {
				if ( p_obj.layer == src_layer ) {
					ChangeLayerNum( p_obj, dst_layer );
					if ( false == is_change ) {
						is_change = true;
					}
				}
				continue;
			}
			p_obj = child.gameObject;
			if ( p_obj.layer == src_layer ) {
				ChangeLayerNum( p_obj, dst_layer );
				if ( false == is_change ) {
					is_change = true;
				}
				continue;
			}
			is_return = CheckChangeLayerNum( p_obj, src_layer, dst_layer );
			if ( false == is_change ) {
				is_change = is_return;
			}
		}
		return is_change;
	}

	public enum eState
	{
		Non = 0,			//なし
		FadeIn1st,			//フェードイン開始
		FadeIn,				//フェードイン
		FadeInEnd,			//フェードイン終了
		FadeOut1st,			//フェードアウト開始
		FadeOut,			//フェードアウト
		FadeOutEnd,			//フェードアウト終了
		Max,
	}
}
