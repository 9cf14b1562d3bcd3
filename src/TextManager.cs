/*
 * Keeps a named list of Unity TextMesh objects under the singleton manager and positions them each
 * frame. MakeText builds a TextObj, which parses any <img ...> tags out of the message and asks
 * UIManager to place one image per tag. The remaining text goes into a TextMesh parented under the
 * manager. The static setters find an entry by name, change its stored position, rotation, scale
 * or flags and set m_IsRenew; Update then copies those values onto the transform, and recomputes
 * every frame for billboard or camera-fixed entries. The list exists only after Start runs, so
 * calls made earlier find nothing and MakeText returns false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/**
	文字列管理クラス

	統一的に画面上に文字を表示するためのクラス
*/
public class TextManager : SingletonMonoBehaviour<TextManager> {
	const string c_ClassName = "TextManager";

	// データ -------------
	public enum eImgTag {
		/// <summary>
		/// Each value indexes both m_ImgTag and ImgData.m_Index, so this order must match the order
		/// of the strings in m_ImgTag; Max is the array length of 9.
		/// </summary>
		Start = 0,
		End,
		ParamEnd,
		Src,
		X,
		Y,
		Z,
		W,
		H,

		Max
	};

	/// <summary>
	/// One parsed image tag. m_Index holds where each tag string was found in the message, with -1
	/// meaning not searched yet or not found. The float fields keep their defaults (position 0,
	/// size 1) when a parameter is absent.
	/// </summary>
	public class ImgData {
		public int[]	m_Index;
		public string	m_SrcName;
		public float	m_PositionX;
		public float	m_PositionY;
		public float	m_PositionZ;
		public float	m_Width;
		public float	m_Height;
		public int		m_IndexUI;

		public ImgData() {
			m_Index	= new int[(int)eImgTag.Max];
			for (int i=0; i<(int)eImgTag.Max; i++) {
				m_Index[i] = -1;
			}
			m_SrcName	= null;
			m_PositionX	= 0.0f;
			m_PositionY	= 0.0f;
			m_PositionZ	= 0.0f;
			m_Width		= 1.0f;
			m_Height	= 1.0f;
			m_IndexUI	= 0;
		}
	}

	//文字列情報のクラス
	public class TextObj {
		public GameObject				m_Obj;				//文字列が入ったゲームオブジェクト
		public string					m_Name;				//文字列名前
		public string					m_Message;			//文字列
		public bool						m_EnableDisp;		//表示フラグ

		public bool						m_IsRenew;			//更新フラグ
		public Vector3					m_Position;			//位置
		public Vector3					m_Rotation;			//回転
		public Vector3					m_Scale;			//大きさ

		public bool 					m_IsBillBoard;		//ビルボード行うフラグ
		public bool						m_IsCameraFix;		//カメラに表示固定するフラグ
		/// <summary>
		/// Offset that Update rotates by the camera rotation; it is only read while m_IsCameraFix
		/// is set.
		/// </summary>
		public Vector3					m_FixPosition;		//カメラに表示固定するときのゲーム内相対距離
		public SceneManager.eFont		m_FontId;			//フォントID
		public GameObject[]				m_OutlineObj;		//アウトライン用オブジェクト
		public float					m_OutlineSize;		//アウトライン太さ
		public Color					m_OutlineColor;		//アウトライン色
		/// <summary>
		/// When set, Update scales only the x coordinate by the screen width ratio; y and z are
		/// never stretched.
		/// </summary>
		public bool						m_EnableStretchPos;	//解像度を拡大して座標を補正するフラグ
		/// <summary>
		/// Null when the message had no '&lt;img'; otherwise one entry per counted tag, which
		/// DeleteTextObj walks to remove the UI images.
		/// </summary>
		public ImgData[]				m_ImgData;

		public TextObj(
						string				name,
						string				message, 
						SceneManager.eFont	font_id = SceneManager.eFont.FT01,
						bool				enable_disp = true)
		{
			// The object is parented under the manager, and layer 10 is then applied to it and to
			// any children.
			m_Obj = new GameObject("3DText" + "*" + name);

			if (null != m_Obj) {
				//レイヤーナンバー設定
				m_Obj.transform.parent = SingletonMonoBehaviour<TextManager>.Instance.transform;
				TextManager.ChangeLayerNum(m_Obj, 10);

				//名前設定
				m_Name		= name;
				m_Message	= message;

				m_ImgData 	= null;
				// Counts the tags before parsing so the array can be sized; for example
				// "a<imgb<imgc" gives 2 slots.
				int img_num = GetSearchMessageNum(message, TextManager.m_ImgTag[(int)eImgTag.Start]);

				if (0 < img_num) {
					m_ImgData 	= new ImgData[img_num];

					int 	i;
					int		index;

					for (i=0; i<img_num; i++) {
						m_ImgData[i] = new ImgData();
					}

					//文字列解析
					for(i=0; i<img_num; i++) {
						//imgタグidx0
						m_ImgData[i].m_Index[(int)eImgTag.Start] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.Start]);
						// Each pass takes the first '<img' in the current message. A successful
						// pass strips that tag below, so the next pass finds the following one.
						// Parameters are searched from just after '<img'.
						index = m_ImgData[i].m_Index[(int)eImgTag.Start] + TextManager.m_ImgTag[(int)eImgTag.Start].Length;
						//終端tagidx1
						m_ImgData[i].m_Index[(int)eImgTag.End] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], index);
						if (0 <= m_ImgData[i].m_Index[(int)eImgTag.End]) {
							int start_index, end_index;
							start_index	= -1;
							end_index	= -1;

							//画像名取得
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.Src]) {
								// A value runs from just after its key to the next space, or to
								// the tag's closing '>' when no space comes before it. For <img
								// src=a.png x=1.5> the src value stops at the space ('a.png') and
								// x stops at '>' ('1.5').
								m_ImgData[i].m_Index[(int)eImgTag.Src] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.Src], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.Src]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.Src] + TextManager.m_ImgTag[(int)eImgTag.Src].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									// A space found beyond the closing '>' belongs to text after
									// the tag, so it is dropped and the search falls back to the
									// '>'.
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										m_ImgData[i].m_SrcName = message.Substring(start_index, (end_index - start_index));
									}
									else {
										//エラー
									}
								}
							}

							//x座標
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.X]) {
								// Same extraction as src; an absent x= leaves m_PositionX at 0.
								m_ImgData[i].m_Index[(int)eImgTag.X] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.X], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.X]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.X] + TextManager.m_ImgTag[(int)eImgTag.X].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										// float.Parse throws on malformed text, and that aborts
										// the whole TextObj constructor. The parse always uses
										// "." as the decimal separator.
										m_ImgData[i].m_PositionX = float.Parse(message.Substring(start_index, (end_index - start_index)), CultureInfo.InvariantCulture);
									}
									else {
										//エラー
									}
								}
							}

							//y座標
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.Y]) {
								// Same extraction; an absent y= leaves m_PositionY at 0.
								m_ImgData[i].m_Index[(int)eImgTag.Y] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.Y], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.Y]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.Y] + TextManager.m_ImgTag[(int)eImgTag.Y].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										m_ImgData[i].m_PositionY = float.Parse(message.Substring(start_index, (end_index - start_index)), CultureInfo.InvariantCulture);
									}
									else {
										//エラー
									}
								}
							}

							//z座標
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.Z]) {
								// Same extraction; an absent z= leaves m_PositionZ at 0.
								m_ImgData[i].m_Index[(int)eImgTag.Z] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.Z], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.Z]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.Z] + TextManager.m_ImgTag[(int)eImgTag.Z].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										m_ImgData[i].m_PositionZ = float.Parse(message.Substring(start_index, (end_index - start_index)), CultureInfo.InvariantCulture);
									}
									else {
										//エラー
									}
								}
							}

							//横幅
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.W]) {
								// Same extraction; an absent w= leaves the width at 1, so the
								// image keeps unit scale on that axis.
								m_ImgData[i].m_Index[(int)eImgTag.W] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.W], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.W]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.W] + TextManager.m_ImgTag[(int)eImgTag.W].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										m_ImgData[i].m_Width = float.Parse(message.Substring(start_index, (end_index - start_index)), CultureInfo.InvariantCulture);
									}
									else {
										//エラー
									}
								}
							}

							//縦幅
							if (-1 == m_ImgData[i].m_Index[(int)eImgTag.H]) {
								// Same extraction; an absent h= leaves the height at 1.
								m_ImgData[i].m_Index[(int)eImgTag.H] = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.H], index);
								if (0 <= m_ImgData[i].m_Index[(int)eImgTag.H]) {
									start_index = m_ImgData[i].m_Index[(int)eImgTag.H] + TextManager.m_ImgTag[(int)eImgTag.H].Length;
									end_index   = message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.ParamEnd], start_index);
									if (end_index > m_ImgData[i].m_Index[(int)eImgTag.End]) {
										end_index = -1;
									}
									if (-1 == end_index) {
										end_index	= message.IndexOf(TextManager.m_ImgTag[(int)eImgTag.End], start_index);
									}
									if (0 <= end_index) {
										m_ImgData[i].m_Height = float.Parse(message.Substring(start_index, (end_index - start_index)), CultureInfo.InvariantCulture);
									}
									else {
										//エラー
									}
								}
							}

							//文字列から画像タグを抜き取る
							if (0 <= m_ImgData[i].m_Index[(int)eImgTag.Start]) {
								// Rebuilds the message as the text before '<img' plus the text
								// after '>'. For 'AB<img src=p>CD', Start is 2 and End is 12, so
								// the result is 'AB' + 'CD'. When '>' is the last character, the
								// suffix step is skipped and only the prefix remains.
								m_Message = message.Substring(0, m_ImgData[i].m_Index[(int)eImgTag.Start]);
							}
							if (m_ImgData[i].m_Index[(int)eImgTag.End] < (message.Length-1)) {
								m_Message	= m_Message + message.Substring(m_ImgData[i].m_Index[(int)eImgTag.End] + 1, (message.Length - m_ImgData[i].m_Index[(int)eImgTag.End] - 1));
							}
							// Feeds the shortened text into the next pass, so later tag indices
							// refer to the stripped string and not to the original.
							message = m_Message;
						}
						else {
							//エラー
						}

						//画像追加
						if (null != m_ImgData[i].m_SrcName) {
							// An image is made only when a src value was read; a tag without src=
							// is still stripped but shows nothing. The parsed position and size
							// are used, with stretching turned off for both the texture and the
							// position.
							m_ImgData[i].m_IndexUI = SceneManager.GetImgIndex(1);
							UIManager.MakeUI(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_IndexUI);
							UIManager.SetPosition(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_PositionX, m_ImgData[i].m_PositionY, m_ImgData[i].m_PositionZ, m_ImgData[i].m_IndexUI);
							UIManager.SetScale(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_Width, m_ImgData[i].m_Height, 0.0f, m_ImgData[i].m_IndexUI);
							UIManager.SetStretchTex(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_IndexUI, false);
							UIManager.SetStretchPos(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_IndexUI, false);
							UIManager.SetImage(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_IndexUI, m_ImgData[i].m_SrcName);

							//英語バージョンの場合日本語表記の上に覆いかぶせ
							if (!SceneManager.IsLanguageJapan()) {
								int 	id_text_jp;

								// Runs only when the name contains that substring after its first
								// character; IndexOf must be greater than 0, so a match at index 0
								// is ignored. A second UI goes in slot m_IndexUI + 1 with the same
								// position and size, using the name minus its first three
								// characters.
								id_text_jp = m_ImgData[i].m_SrcName.IndexOf("ui04tx0001", 0);
								if (0 < id_text_jp) {
									int 	index_conver;
									string	src_temp_str;
									index_conver	= m_ImgData[i].m_IndexUI + 1;
									src_temp_str = m_ImgData[i].m_SrcName.Substring(3);
									UIManager.MakeUI(UIManager.eUIID.UI00LY0005_BOX, index_conver);
									UIManager.SetPosition(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_PositionX, m_ImgData[i].m_PositionY, m_ImgData[i].m_PositionZ, index_conver);
									UIManager.SetScale(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_Width, m_ImgData[i].m_Height, 0.0f, index_conver);
									UIManager.SetStretchTex(UIManager.eUIID.UI00LY0005_BOX, index_conver, false);
									UIManager.SetStretchPos(UIManager.eUIID.UI00LY0005_BOX, index_conver, false);
									UIManager.SetImage(UIManager.eUIID.UI00LY0005_BOX, index_conver, src_temp_str);
									// After the second image is placed at the parsed position, the
									// first one is moved down 0.025 and 1.0 further along z.
									UIManager.SetPosition(UIManager.eUIID.UI00LY0005_BOX, m_ImgData[i].m_PositionX, m_ImgData[i].m_PositionY-0.025f, m_ImgData[i].m_PositionZ+1.0f, m_ImgData[i].m_IndexUI);
								}
							}
						}
					}
				}

				//使用するフォントを設定
				m_FontId = font_id;
				
				//文字列設定
				TextMesh text = (TextMesh)m_Obj.AddComponent(typeof(TextMesh));
				// The mesh shows the stripped message, so the tag text never appears on screen.
				text.text = m_Message;
				text.font = SceneManager.GetFont((int)m_FontId);
				
				//レンダラーに文字送りに必要なフォントのマテリアルを設定
				MeshRenderer renderer = (MeshRenderer)m_Obj.GetComponent(typeof(MeshRenderer));
				if (null == renderer) {
					renderer = (MeshRenderer)m_Obj.AddComponent(typeof(MeshRenderer));
				}
				// The font's own material is assigned so the glyph texture is available to the
				// renderer. Its shader is then replaced with the same shader SetZtest picks when
				// depth testing is off.
				renderer.material =	text.font.material;

				if (null != renderer) {
					renderer.material.shader = Shader.Find("MELLETIA/TextShader");
				}

				//表示フラグ設定
				m_EnableDisp = enable_disp;

				//更新フラグを立てて更新時に3D情報を反映
				m_IsRenew = true;
				
				//3D情報初期化
				m_Position	= Vector3.zero;
				// Starts at the origin with no rotation and unit scale; m_IsRenew, set above,
				// makes the first Update write these values again through its axis flips.
				m_Rotation	= Vector3.zero;
				m_Scale		= Vector3.one;
				m_Obj.transform.position	= new Vector3(m_Position.x, m_Position.y, m_Position.z);
				m_Obj.transform.rotation	= Quaternion.Euler(m_Rotation.x, m_Rotation.y, m_Rotation.z);
				m_Obj.transform.localScale	= new Vector3(m_Scale.x, m_Scale.y, m_Scale.z);

				//ビルボードフラグ初期化
				m_IsBillBoard	= false;

				//カメラに表示フラグ初期化
				m_IsCameraFix	= false;

				//カメラに表示時のゲーム内相対距離
				m_FixPosition	= Vector3.one;

				//アウトライン関連初期化
				m_OutlineObj	= null;
				// Outline settings get defaults of thickness 0.1 and half-transparent black; no
				// outline objects are created here, so m_OutlineObj stays null.
				m_OutlineSize	= 0.1f;
				m_OutlineColor	= new Color(0.0f, 0.0f, 0.0f, 0.5f);

				//解像度を拡大して座標を補正するフラグ初期化
				m_EnableStretchPos = false;
			}
		}

		public int GetSearchMessageNum(string message, string search_message) {
			// Counts non-overlapping matches by removing them and dividing the length lost by the
			// search length: 'a<imgb<imgc' has 11 characters and 3 after removal, so (11 - 3) / 4
			// = 2.
			return ((message.Length - message.Replace(search_message.ToString(), string.Empty).Length) / search_message.Length);
		}
	}

	/**
		 インスタンス生成	
	*/
	private static readonly string[] m_ImgTag 	= {"<img", ">", " ", "src=", "x=", "y=", "z=", "w=", "h="};
	/// <summary>
	/// Stays null until Start runs; each static method checks it and then does nothing or returns
	/// false, 0 or null.
	/// </summary>
	private List<TextObj>	m_TextObj	= null;				//3Dテキスト

	//----------------------------------------------
	/**
		初期化
	*/
	void Start()
	{
		//3Dテキスト初期化
		m_TextObj = null;
		m_TextObj = new List<TextObj>();
	}
	
	/**
		遅れた更新
	*/
	void LateUpdate() {
	}

	/**
		定期的処理
	*/
	void FixedUpdate() {
	}

	/**
		更新
	*/
	void Update() {
		//テキスト操作
		if (null != m_TextObj) {
			// Camera values are fetched once per frame and shared by every entry.
			if (0 < m_TextObj.Count) {
				int i;
				Vector3		bill_board;
				Vector3		camera_pos;
				Quaternion	camera_rotate;
				Vector3		camera_rotate_billboard;
				Vector3		temp_rotate;

				//カメラ情報を取得
				camera_pos				= TextCameraManager.GetCameraPosition();
				camera_rotate			= TextCameraManager.GetCameraRotation();
				// The billboard rotation is turned 180 degrees about y before use, and is then
				// added to the entry's own rotation.
				camera_rotate_billboard	= TextCameraManager.GetCameraBillBoardRotation();
				//180度回転
				camera_rotate_billboard.y -= 180.0f;

				//シーン上で使われているすべてのテキストを操作
				for (i=0; i<(int)m_TextObj.Count; i++) {
					//初期化
					bill_board = Vector3.zero;

					//ビルボードを行う場合
					if (m_TextObj[i].m_IsBillBoard) {
						// Billboard entries are rewritten every frame because the camera can turn
						// between frames.
						bill_board	= camera_rotate_billboard;
						//毎回ビルボードするのでつねに更新
						m_TextObj[i].m_IsRenew = true;
					}

					//カメラ固定を行う場合
					if (m_TextObj[i].m_IsCameraFix) {
						//回転を反映した位置
						temp_rotate = camera_rotate * m_TextObj[i].m_FixPosition;
						//カメラ情報に反映
						m_TextObj[i].m_Position.x = -(camera_pos.x + temp_rotate.x);
						// x and z are stored negated because the transform write below negates
						// them again. For example, camera (1,2,3) with a rotated offset of (0,0,5)
						// stores (-1,2,-8), which becomes the transform position (1 × stretch, 2,
						// 8).
						m_TextObj[i].m_Position.y = camera_pos.y + temp_rotate.y;
						m_TextObj[i].m_Position.z = -(camera_pos.z + temp_rotate.z);
						//カメラ固定も毎回更新なのでつねに更新
						m_TextObj[i].m_IsRenew = true;
					}

					//情報変更があった場合のみ再設定
					if (m_TextObj[i].m_IsRenew) {
						float stretch_rate;

						//解像度を拡大して座標を補正
						stretch_rate = 1.0f;
						//横解像度の値を変更
						if (m_TextObj[i].m_EnableStretchPos) {
							// stretch = ScreenRateWidth / Screen16x9RateWidth and applies only to
							// x. With ratios of 1.2 and 1.0, SetPosition(name, 100, 5) with the
							// default z of -200 lands at (-120, 5, 200).
							stretch_rate *= SceneManager.GetScreenRateWidth();
							stretch_rate /=	SceneManager.GetScreen16x9RateWidth();
						}

						// 3D情報を反映
						m_TextObj[i].m_Obj.transform.position	= new Vector3(-(m_TextObj[i].m_Position.x * stretch_rate),
																				m_TextObj[i].m_Position.y,
																			   -m_TextObj[i].m_Position.z);
						// The billboard term is zero unless the flag is set, so other text keeps
						// exactly its own rotation.
						m_TextObj[i].m_Obj.transform.rotation	= Quaternion.Euler(m_TextObj[i].m_Rotation.x + bill_board.x,
																				m_TextObj[i].m_Rotation.y + bill_board.y,
																				m_TextObj[i].m_Rotation.z + bill_board.z);
						m_TextObj[i].m_Obj.transform.localScale	= new Vector3(m_TextObj[i].m_Scale.x,
																				m_TextObj[i].m_Scale.y,
																				m_TextObj[i].m_Scale.z);
						//情報確定なので更新フラグを折る
						m_TextObj[i].m_IsRenew					= false;
					}
				}
			}
		}
	}

	/**
	 テキストオブジェクト作成
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	message	芽テキストオブジェクトの中で使われる文字列
	 * \return	true:生成成功	false:生成失敗
	 */
	public static bool MakeText(string name, string message, SceneManager.eFont font_id = SceneManager.eFont.FT01, bool enable_disp = true)
	{
		// Names must be unique: an existing entry with the same name makes this return false
		// without changing it. If the TextObj constructor throws, for example from float.Parse,
		// the exception propagates and nothing is added to the list.
		if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj) {
			//既に生成されているか検索
			TextObj obj;
			obj = FindTextObj(name);

			//生成されていない場合
			if (null == obj) {
				//テキスト情報を生成して新規追加
				SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Add(new TextObj(name, message, font_id, enable_disp));
				return true;
			}
		}
		return false;
	}

	/**
	 テキストオブジェクト3D座標を設定	
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	x		x座標
	 * @param	y		y座標
	 * @param	z		z座標
	 * \return	true:3D座標設定成功	false:3D座標設定失敗
	 */
	public static bool SetPosition(string name, float x, float y, float z = -200)
	{
		// Only the stored value changes here; the transform moves at the next Update, where x and
		// z are negated, so the default z of -200 becomes 200.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//3D座標設定
			obj.m_Position	= new Vector3(x, y, z);

			//更新フラグを立てて更新時に3D座標設定
			obj.m_IsRenew	= true;
			return true;
		}
		return false;
	}

	/**
	 * テキストオブジェクト回転設定
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	x		x軸の回転
	 * @param	y		y軸の回転
	 * @param	z		z軸の回転
	 * \return	true:テキストオブジェクト回転設定成功	false:テキストオブジェクト回転設定失敗
	 */
	public static bool SetRotation(string name, float x, float y, float z)
	{
		// Euler angles in degrees; if billboarding is on, Update adds the camera rotation on top.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//3D回転設定
			obj.m_Rotation	= new Vector3(x, y, z);

			//更新フラグを立てて更新時に3D回転設定
			obj.m_IsRenew	= true;
			return true;
		}
		return false;
	}

	/**
	 * テキストオブジェクト大きさ設定	
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	x		x軸の大きさ
	 * @param	y		y軸の大きさ
	 * @param	z		z軸の大きさ
	 * \return	true:テキストオブジェクト大きさ設定成功	false:テキストオブジェクト大きさ設定失敗
	 */
	public static bool SetScale(string name, float x, float y, float z)
	{
		// Applied directly as localScale at the next Update, without any stretch.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//3D大きさ設定
			obj.m_Scale		= new Vector3(x, y, z);

			//更新フラグを立てて更新時に3D大きさ設定
			obj.m_IsRenew	= true;
			return true;
		}
		return false;
	}

	/**
	 * テキストオブジェクトビルボードを行うかどうかを設定	
	 *
	 * @param	name			テキストオブジェクトの名前
	 * @param	is_billborad	true:ビルボードを行う	false:ビルボードを行わない
	 * \return	true:ビルボード設定成功	false:ビルボード設定失敗
	 */
	public static bool SetBillBoard(string name, bool is_billborad) {
		// Turning the flag off still sets m_IsRenew, so the next Update writes the rotation once
		// without the camera offset.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//ビルボードセット
			obj.m_IsBillBoard = is_billborad;

			//ビルボードを行う場合は毎回更新なので更新フラグを立てて更新
			obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	/**
	 * テキストオブジェクトカメラを固定して表示するかどうかを設定	
	 *
	 * @param	name        	テキストオブジェクトの名前
	 * @param	is_camerafix	true:カメラを固定して表示	false:カメラを固定しないで表示
	 * \return	true:カメラを固定して表示設定成功	false:カメラを固定して表示設定失敗
	 */
	public static bool SetCameraFix(string name, bool is_camerafix, float x = 0.0f, float y = 0.0f, float z = 0.0f) {
		// The offset is stored only when enabling. Disabling keeps the old m_FixPosition and
		// leaves m_Position at the last value computed from the camera until SetPosition is
		// called.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//カメラを固定して表示するかどうかフラグセット
			obj.m_IsCameraFix = is_camerafix;
			//標示する場合自機との相対位置座標を設定
			if (obj.m_IsCameraFix) {
				obj.m_FixPosition = new Vector3(x, y, z);
			}

			//カメラ固定は毎回更新なので更新フラグを立てて更新
			obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	/**
	 テキストオブジェクトで表示するメッセージを設定
	 *
	 * @param	name		テキストオブジェクトの名前
	 * @param	message		表示するメッセージ
	 * \return	true:メッセージ設定成功	false:メッセージ設定失敗
	 */
	public static bool SetMessage(string name, string message)
	{
		// The new text is shown as given: image tags are not parsed here, and images made at
		// construction stay. Outline meshes get the same string. If no TextMesh is found, false is
		// returned, but m_Message has already been replaced.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//メッセージ設定
			obj.m_Message	= message;
			TextMesh text = (TextMesh)obj.m_Obj.GetComponent(typeof(TextMesh));
			//ゲームオブジェクトのメッセージを設定
			if (null != text) {
				text.text = obj.m_Message;
				if (null != obj.m_OutlineObj) {
					int i;
					for (i=0; i<obj.m_OutlineObj.Length; i++) {
						TextMesh text_outline;
						text_outline			= (TextMesh)obj.m_OutlineObj[i].GetComponent(typeof(TextMesh));
						text_outline.text		= text.text;
					}
				}

				//更新フラグを立てて更新時にメッセージを設定
				obj.m_IsRenew	= true;
				return true;
			}
		}
		return false;
	}

	/**
	 テキストオブジェクトで表示されているメッセージを取得
	 *
	 * @param	name		テキストオブジェクトの名前
	 * \return	表示されているメッセージ
	 */
	public static string GetMessage(string name)
	{
		// Returns the stripped or last-set text, or null for an unknown name.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			return obj.m_Message;
		}
		return null;
	}

	/**
	 テキストオブジェクトが使用しているシェーダーの大元を検索	
	 *
	 * @param	name		テキストオブジェクトの名前
	 * @param	is_z_test	true:深度テストを行う	false:深度テストを行わない
	 * \return	true:成功 false:失敗
	 */
	public static bool SetZtest(string name, bool is_z_test = false)
	{
		// false selects the plain text shader and true selects the Z variant; outline objects copy
		// whichever shader the main renderer ends up with.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//レンダラーを検索
			MeshRenderer renderer = (MeshRenderer)obj.m_Obj.GetComponent(typeof(MeshRenderer));
			if (null != renderer) {
				if (!is_z_test) {
					renderer.material.shader	= Shader.Find("MELLETIA/TextShader");
				}
				else {
					renderer.material.shader	= Shader.Find("MELLETIA/TextShaderZ");
				}
				if (null != obj.m_OutlineObj) {
					int i;
					for (i=0; i<obj.m_OutlineObj.Length; i++) {
						MeshRenderer renderer_outline;
						renderer_outline = (MeshRenderer)obj.m_OutlineObj[i].GetComponent(typeof(MeshRenderer));
						renderer_outline.material.shader = renderer.material.shader;
					}
				}

				//更新フラグを立てて更新時にシェーダー設定を行う
				obj.m_IsRenew = true;
				return true;
			}
		}
		return false;		//文字列管理システムがまだ実装されていない場合エラー
	}

	/**
	 テキストオブジェクトで解像度を元に戻して表示するかを設定
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	flag	true:解像度を拡大して座標を補正	false:解像度を拡大せずに座標を補正する
	 * \return	true:成功	false:失敗
	 */
	public static bool SetStretchPos(string name, bool flag)
	{
		// m_IsRenew is not set here, so the new stretch takes effect only at the next Update that
		// rewrites the transform for another reason.
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//解像度を拡大して座標を補正するかを設定
			obj.m_EnableStretchPos = flag;

			return true;
		}
		return false;
	}

	/**
	 テキストオブジェクトのテキストのアンカー座標を指定
	 *
	 * @param	name		テキストオブジェクトの名前
	 * @param	text_anchor	テキストのアンカー
	 * \return	true:成功	false:失敗
	 */
	public static bool SetTextAnchor(string name, TextAnchor text_anchor = TextAnchor.MiddleCenter)
	{
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			// The anchor goes onto the main mesh, and each outline mesh copies it so the outlines
			// stay aligned with the text.
			TextMesh text = (TextMesh)obj.m_Obj.GetComponent(typeof(TextMesh));
			//ゲームオブジェクトのメッセージを設定
			if (null != text) {
				text.anchor = text_anchor;
				if (null != obj.m_OutlineObj) {
					int i;
					for (i=0; i<obj.m_OutlineObj.Length; i++) {
						TextMesh text_outline;
						text_outline	= (TextMesh)obj.m_OutlineObj[i].GetComponent(typeof(TextMesh));
						text_outline.anchor = text.anchor;
					}
				}

				//更新フラグを立てて更新時にメッセージを設定
				obj.m_IsRenew	= true;
				return true;
			}
		}
		return false;
	}

	/**
	 テキストオブジェクトで表示するテキストの文字色を設定
	 *
	 * @param	name	テキストオブジェクトの名前
	 * @param	r		文字のr成分(0.0f～1.0f)
	 * @param	g		文字のg成分(0.0f～1.0f)
	 * @param	b		文字のb成分(0.0f～1.0f)
	 * @param	a		透明度(0.0f～1.0f)
	 * \return	true:成功	false:失敗
	 */
	public static bool SetColor(string name, float r, float g, float b, float a)
	{
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			//レンダラーで色設定
			MeshRenderer renderer = (MeshRenderer)obj.m_Obj.GetComponent(typeof(MeshRenderer));
			if (null != renderer) {
				renderer.material.color = new Color(r, g, b, a);

				//更新フラグを立てて更新時にメッセージを設定
				obj.m_IsRenew	= true;
				return true;
			}
		}
		return false;		//文字列管理システムがまだ実装されていない場合エラー
	}

	/**
	 テキストオブジェクトのレイヤーナンバーを変更
	 *
	 * @param	name		テキストオブジェクトの名前
	 * @param	layer_num	適応するレイヤー番号
	 * \return	true:成功	false:失敗
	 */
	public static bool ChangeLayerNum(string name, int layer_num)
	{
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			// Applies to the text object and its whole child tree; outline objects are not
			// touched.
			ChangeLayerNum(obj.m_Obj, layer_num);
			return true;
		}
		return false;		//文字列管理システムがまだ実装されていない場合エラー
	}

	/**
	 テキストオブジェクト検索
	 *
	 * @param	name	テキストオブジェクトの名前
	 * \return	テキストオブジェクト
	 */
	private static TextObj FindTextObj(string name)
	{
		// Linear scan returning the first entry with this name; since MakeText refuses duplicates,
		// at most one entry matches.
		if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj) {
			//シーン上にあるテキストの数だけ検索
			if (0 < SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count) {
				int i;
				for (i=0; i<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count; i++) {
					//名前が一致したら対象文字列を返す
					if (SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_Name == name) {
						return SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i];
					}
				}
			}
		}
		return null;
	}

	/**
	 シーン上にあるテキストオブジェクト数を取得
	 *
	 * \return	シーン上にあるテキストオブジェクト数
	 */
	public static int GetTextNum()
	{
		// Returns 0 both before Start and when the list is empty.
		if (null == SingletonMonoBehaviour<TextManager>.Instance.m_TextObj) {
			return 0;
		}
		return SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count;
	}
	
	/**
	 テキストオブジェクト3D座標を取得	
	 *
	 * @param	name			テキストオブジェクトの名前
	 * \return	テキストオブジェクトの3D座標
	 */
	public static Vector3 GetPosition(string name) {
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			// Returns the stored logical value, not the transform: x and z are negated relative to
			// the world position, and for camera-fixed text it is the value Update last computed.
			return obj.m_Position;
		}
		return Vector3.zero;
	}

	/**
	 テキストオブジェクト回転を取得	
	 *
	 * @param	name			テキストオブジェクトの名前
	 * \return	テキストオブジェクトの回転
	 */
	public static Vector3 GetRotation(string name) {
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			// The stored Euler angles without any billboard offset; an unknown name gives zero.
			return obj.m_Rotation;
		}
		return Vector3.zero;
	}

	/**
	 テキストオブジェクト大きさを取得	
	 *
	 * @param	name			テキストオブジェクトの名前
	 * \return	テキストオブジェクトの大きさ
	 */
	public static Vector3 GetScale(string name) {
		TextObj obj;
		obj = FindTextObj(name);
		if (null != obj) {
			// An unknown name gives a zero scale, while a real entry starts at one.
			return obj.m_Scale;
		}
		return Vector3.zero;
	}

	/**
	 テキストオブジェクト破棄
	 *
	 * @param	name	テキストオブジェクトの名前
	 */
	public static void DeleteTextObj(string name)
	{
		//配列がある場合のみ適応
		if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj) {
			//テクストオブジェクトはいくつかあるか確認
			if (0 < SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count) {
				//テクストオブジェクトの数だけ検索
				int i;
				// Removes the first entry with a matching name; break stops the loop right after
				// RemoveAt, so no index past the removed slot is read.
				for (i=0; i<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count; i++) {
					//名前が一致
					if (SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_Name == name) {
						if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData) {
							for (int j=0; j<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData.Length; j++) {
								if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_SrcName) {
									// Both m_IndexUI and m_IndexUI + 1 are passed to DeleteUIObj
									// for each image with a src name, matching the two slots the
									// constructor can fill.
									UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0005_BOX, SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_IndexUI);

									//英語バージョンの場合日本語表記の上に覆いかぶせ
									UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0005_BOX, SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_IndexUI + 1);
								}
							}
						}
						//テクストオブジェクト破棄
						Destroy(SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_Obj);
						//アウトライン破棄
						if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj) {
							for (int j=0; j<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj.Length; j++) {
								Destroy(SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj[j]);
							}
						}

						//配列から外す
						SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.RemoveAt(i);
						break;
					}
				}
			}
		}
	}
	
	/**
	 全てのテキストオブジェクト破棄
	 */
	public static void DeleteTextObjAll()
	{
		//テクストオブジェクトはいくつかあるか確認
		if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj) {
			//テクストオブジェクトはいくつかあるか確認
			if (0 < SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count) {
				int i;
				// The i--, i++ step leaves i at 0, so each pass tears down and removes the current
				// first entry until Count reaches 0.
				for (i=0; i<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.Count; i--, i++) {
					//画像表示を生成している場合
					if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData) {
						for (int j=0; j<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData.Length; j++) {
							if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_SrcName) {
								UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0005_BOX, SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_IndexUI);
								UIManager.DeleteUIObj(UIManager.eUIID.UI00LY0005_BOX, SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_ImgData[j].m_IndexUI + 1);
							}
						}
					}
					//テクストオブジェクト破棄
					Destroy(SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_Obj);
					//アウトライン破棄
					if (null != SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj) {
						for (int j=0; j<SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj.Length; j++) {
							Destroy(SingletonMonoBehaviour<TextManager>.Instance.m_TextObj[i].m_OutlineObj[j]);
						}
					}

					//配列から外す
					SingletonMonoBehaviour<TextManager>.Instance.m_TextObj.RemoveAt(i);
				}
			}
		}
	}

	/**
	 レイヤーのレイヤー番号を変更
	 *
	 * @param	game_obj	変更する親のゲームオブジェクト
	 * @param	layer_num	適応するレイヤー番号
	 */
	private static void ChangeLayerNum(GameObject game_obj, int layer_num) {
		//ゲームオブジェクトがない場合は処理しない
		if (null == game_obj) {
			// A null object ends this branch; otherwise the layer is set first and then the call
			// recurses depth first into every child.
			return;
		}
		//レイヤー番号を変更
		game_obj.layer = layer_num;
		//子供も変更
		foreach (Transform child in game_obj.transform) {
			if (null == child) {
				continue;
			}
			ChangeLayerNum(child.gameObject, layer_num);
		}
	}

	/**
	 * レイヤーのレイヤー番号をチェックして違っていた場合指定されたレイヤー番号に変更する
	 *
	 * @param	game_obj	チェックするの親のゲームオブジェクト
	 * @param	src_layer	レイヤー番号
	 * @param	dst_layer	師範の子供につけるレイヤー番号
	 * @return	対象のレイヤー番号のオブジェクトを1つでも変更を行ったかどうか 
	 *			true:師範子供のレイヤーナンバーを1つでも変更した false:変更していない
	 */
	private static bool CheckChangeLayerNum(GameObject game_obj, int src_layer, int dst_layer) {
		//フラグ初期化
		bool is_found_dst = false;

		//ゲームオブジェクトがない場合は処理しない
		if (null == game_obj) {
			return is_found_dst;
		}

		//子供のフラグ
		bool is_found_dst_child;
		// Walks the direct children. A child already on src_layer is switched to dst_layer along
		// with its whole subtree, and is not searched further. Any other child is searched
		// recursively. The result becomes true once any switch happens here or below, and then
		// stays true.
		GameObject game_obj_prev;
		game_obj_prev = game_obj;
		foreach (Transform obj in game_obj.transform) {
			//子供の情報がない場合すでに最終研修の場合
			if (null == obj) {
				//最終階層でレイヤーナンバーが一致
				if (game_obj_prev.layer == src_layer) {
					// A null child entry switches the last visited object instead, which is
					// game_obj itself if no child has been seen yet.
					ChangeLayerNum(game_obj_prev, dst_layer);
					if (!is_found_dst) {
						is_found_dst = true;
					}
				}
				continue;
			}

			//最終階層になるまで次を検索
			game_obj_prev = obj.gameObject;
			//レイヤーナンバーが一致
			if (game_obj_prev.layer == src_layer) {
				ChangeLayerNum(game_obj_prev, dst_layer);
				if (!is_found_dst) {
					is_found_dst = true;
				}
				continue;
			}

			//対象のレイヤー番号のオブジェクトが判明しなかった場合次を検索
			is_found_dst_child = CheckChangeLayerNum(game_obj_prev, src_layer, dst_layer);
			if (!is_found_dst) {
				is_found_dst = is_found_dst_child;
			}
		}
		return is_found_dst;
	}
}
