/*
 * Keeps a list of particle effects and collectible notes, each spawned from a prefab and addressed
 * by an item id plus a caller-chosen index, and animates them every frame. The static methods go
 * through the singleton instance and find entries by the key "itemname*index". Callers create an
 * entry with MakeItem, then use the setters, which mostly raise m_IsRenew. Update moves positions
 * toward targets, applies camera fixing and billboarding, and writes to the transform only when
 * that flag is set (the TAIL effect also writes its position directly). Stored positions are
 * mirrored: world position is (-x, y, -z). Entries leave the list when their particles die,
 * through per-type timers and state machines, or through the Delete methods.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------------------------------------------------
//--- アイテムマネージャークラス ---
//---------------------------------------------------------------------------------------------------
public class ItemManager : SingletonMonoBehaviour<ItemManager>
{
	private const string	c_ClassName			= "ItemManager";

	/// <summary>
	/// Equals the count of the EF06_NOTE_00 to EF06_NOTE_06 ids, the seven note colours.
	/// </summary>
	public	const	int		c_NoteMax			= 7;		// 音符の最大数

	//---------------------------------------------------------------------------------------------------
	//--- アイテムオブジェクトの情報クラス ---
	//---------------------------------------------------------------------------------------------------
	private class ItemObj
	{
		/// <summary>
		/// The instance cloned from the prefab; it stays null when the prefab lookup fails.
		/// </summary>
		public	GameObject			m_Obj;				// ゲームオブジェクト
		/// <summary>
		/// Lookup key built as item name, "*", index, so id EF05_TWINCLE with index 3 gives
		/// "ef05_twincle*3".
		/// </summary>
		public	string				m_Name;				// 名前
		public	bool				m_EnableDisp;		// ゲーム上に表示するフラグ
		/// <summary>
		/// When set, the next Update copies position, rotation and scale to the transform and then
		/// clears the flag.
		/// </summary>
		public	bool				m_IsRenew;			// 更新取得用

		/// <summary>
		/// Stored mirrored: Update writes (-x, y, -z) to the world transform.
		/// </summary>
		public	Vector3				m_Position;			// 座標
		public	Vector3				m_Rotation;			// 回転
		public	Vector3				m_Scale;			// 拡大率
		public	bool				m_IsBillBoard;		// ビルボードの計算を行うフラグ
		/// <summary>
		/// When set, Update recomputes m_Position every frame from the camera pose and
		/// m_FixPosition. This overrides any convergence movement.
		/// </summary>
		public	bool				m_IsCameraFix;		// カメラからの相対位置に固定するフラグ
		public	Vector3				m_FixPosition;		// カメラからの固定座標
		public	Vector3				m_PositionBackup;	// 座標バックアップ
		/// <summary>
		/// The target that m_Position is moved toward each frame by MathManager.ConvergenceValue,
		/// with m_ChangePosition as the per-axis step.
		/// </summary>
		public	Vector3				m_TargetPosition;	// 補完先座標
		public	Vector3				m_ChangePosition;	// 変化座標

		public	ItemManager.eItemID	m_ID;				// アイテムID
		public	int					m_Index;			// インデックス
		/// <summary>
		/// For notes, 0 means collectable, 10 means being drawn in after GetNote, and 11 means
		/// arrived and due for removal. For the TAIL effect it steps through 0 to 3.
		/// </summary>
		public	int					m_State;			// 管理状態
		public	bool				m_RegBool;			// 汎用変数(ブール型)
		public	int					m_RegInt;			// 汎用変数(整数型)
		/// <summary>
		/// Used as a seconds timer: the stuck-note check on notes, the lifetime of EF01_GET, and
		/// the 0.4 second delay of TAIL.
		/// </summary>
		public	float				m_RegFloat;			// 汎用変数(少数型)
		public	ParticleSystem[]	m_ParticleSystem;	// パーティクル情報

		/// <summary>
		/// Base startRotation per particle system. Update adds m_Rotation.z to it rather than
		/// accumulating onto the live value.
		/// </summary>
		public	float[]				m_ParticleRotation;	// パーティクルの回転初期値
		public	float[]				m_ParticleSize;		// パーティクルの大きさ
		/// <summary>
		/// Instance id of the BoxCollider added by SetBoxCollider. It is 0 until then, and notes
		/// are matched to collisions by this value.
		/// </summary>
		public	int					m_ColID;			// 音符を判定するコライダーID
		public	bool				m_Big;				// おおきくなった音符用のフラグ

		//-----------------------------------------------------
		//--- アイテムオブジェクトを生成したときに呼び出す処理(コンストラクタ) ---
		//-----------------------------------------------------
		public ItemObj(ItemManager.eItemID id, int index, bool enable_disp = true)
		{
			// GODに配置しているオブジェクトを取得する
			if(id < ItemManager.eItemID.Max){

				// [フィールドパーツの格納]
				GameObject obj	= SceneManager.GetItemObj((int)id);
				// If the id is Max or beyond, or no prefab is returned, every field keeps its
				// default. The name stays null, so FindItemObj can never match the entry.
				if(obj != null){
					// Cloned at the manager's pose and parented to it. The world pose is then
					// reset to origin, identity rotation and unit scale.
					m_Obj					= (GameObject)GameObject.Instantiate(obj, SingletonMonoBehaviour<ItemManager>.Instance.transform.position, SingletonMonoBehaviour<ItemManager>.Instance.transform.rotation);
					m_Obj.transform.parent	= SingletonMonoBehaviour<ItemManager>.Instance.transform;

					m_Name				= m_ItemName[(int)id] + "*" + index;	// 名前
					m_EnableDisp		= enable_disp;								// 表示フラグ
					m_IsRenew			= true;									// 更新フラグ

					m_Position			= Vector3.zero;							// 座標
					m_Rotation			= Vector3.zero;							// 回転
					m_Scale				= Vector3.one;							// 拡大率
					m_PositionBackup	= m_Position;							// 座標バックアップ
					m_TargetPosition	= m_Position;							// 補完先座標
					m_ChangePosition	= Vector3.zero;							// 変化座標

					m_Obj.transform.position	= new Vector3(m_Position.x, m_Position.y, m_Position.z);								// 座標設定
					m_Obj.transform.rotation	= Quaternion.Euler(m_Rotation.x, m_Rotation.y, m_Rotation.z);							// 角度設定
					m_Obj.transform.localScale	= new Vector3(m_Scale.x, m_Scale.y, m_Scale.z);											// 拡大率設定

					m_IsBillBoard		= false;
					m_IsCameraFix		= false;
					m_FixPosition		= Vector3.one;

					m_ID				= id;										// アイテムID
					m_Index				= index;									// インデックス
					m_State				= 0;										// 管理状態
					m_RegBool			= false;									// 汎用変数(ブール型)
					m_RegInt			= 0;										// 汎用変数(整数型)
					m_RegFloat			= 0.0f;										// 汎用変数(少数型)

					m_ColID				= 0;										// 音符を判定するコライダーID
					m_Big				= false;									// おおきくなった音符用のフラグ

					// Gathers the particle systems on the clone and its children. Update deletes
					// the entry once none of them is alive, so an entry with none is removed on
					// its first Update.
					m_ParticleSystem	= m_Obj.GetComponentsInChildren<ParticleSystem>();
					m_ParticleRotation	= null;
					m_ParticleSize		= null;
					if(m_ParticleSystem != null && m_ParticleSystem.Length > 0){
						m_ParticleRotation	= new float[m_ParticleSystem.Length];
						m_ParticleSize		= new float[m_ParticleSystem.Length];
						for(int i = 0; i < m_ParticleSystem.Length; i++){
							// Base values are recorded once here so later rotation and scale
							// changes stay relative to the prefab's own settings.
							m_ParticleRotation[i]	= m_ParticleSystem[i].startRotation;
							m_ParticleSize[i]		= m_ParticleSystem[i].startSize;
						}
					}
				}
			}
		}
	};

	//---------------------------------------------------------------------------------------------------
	//--- フィールドアイテムの種類 ---
	//---------------------------------------------------------------------------------------------------
	public enum eItemID
	{
		/// <summary>
		/// Each value is used as an index into m_ItemName and passed to SceneManager.GetItemObj, so
		/// the order here must match the name array.
		/// </summary>
		EF07_TOUCH		= 0,					// 触れるとトランス状態になるフィールドアイテム
		EF08_BORN,
		EF09_ARROWB,
		EF10_ARROWT,
		EF01_GET,								// アイテム獲得演出
		EF00_TAIL,								// 精霊がお引越し演出
		EF02_NEW,								// new!文字演出
		EF03_DUST,								// 押し出された下の床の演出
		EF04_EXICON,							// 得点表示
		EF05_TWINCLE,							// 光る点エフェクト
		EF06_NOTE_00,							// 音符（色０　赤）エフェクト
		EF06_NOTE_01,							// 音符（色１　黄緑）エフェクト
		EF06_NOTE_02,							// 音符（色２　黄色）エフェクト
		EF06_NOTE_03,							// 音符（色３　緑）エフェクト
		EF06_NOTE_04,							// 音符（色４　オレンジ）エフェクト
		EF06_NOTE_05,							// 音符（色５　水色）エフェクト
		EF06_NOTE_06,							// 音符（色６　紫）エフェクト
		EF11_HEART,								// ハートエフェクト
		EF12_LVUP,								// ボンヌLVUPエフェクト
		/// <summary>
		/// Count of real ids, 19. Passing Max or a larger value to a lookup indexes past the end of
		/// m_ItemName and throws.
		/// </summary>
		Max,
	};

	//---------------------------------------------------------------------------------------------------
	//--- アイテム名 ---
	//---------------------------------------------------------------------------------------------------
	public static string[] m_ItemName =
	{
		"ef07_touch",
		"ef08_born",
		"ef09_arrowb",
		"ef10_arrowt",
		"ef01_get",
		"ef00_tail",
		"ef02_new",
		"ef03_dust",
		"ef04_exicon",
		"ef05_twincle",
		"ef06_note_00",
		"ef06_note_01",
		"ef06_note_02",
		"ef06_note_03",
		"ef06_note_04",
		"ef06_note_05",
		"ef06_note_06",
		"ef11_heart",
		"ef12_bonLvUP"
	};

	/// <summary>
	/// Stays null until Start runs. Until then MakeItem and the lookups report false, 0 or zero
	/// vectors.
	/// </summary>
	private List<ItemObj>	m_ItemObj;

	//-----------------------------
	//--- 開始時に呼び出す処理 ---
	//-----------------------------
	void Start()
	{
		m_ItemObj = null;

		//--- アイテムオブジェクトの生成 ---
		m_ItemObj = new List<ItemObj>();
	}

	//-----------------------------
	//--- 遅い更新処理 ---
	//-----------------------------
	void LateUpdate()
	{
	}

	//-----------------------------
	//--- 更新処理(時録ベース) ---
	//-----------------------------
	void FixedUpdate()
	{
	}

	//-----------------------------
	//--- 更新処理(フレームベース) ---
	//-----------------------------
	void Update()
	{
		// Camera values are read once per frame and shared by every entry in the loop.
		if(m_ItemObj != null && m_ItemObj.Count > 0){

			//--- カメラ位置、回転、ビルボードを取得 ---
			Vector3	cam_pos		= CameraManager.GetCameraPosition();
			Quaternion cam_rot	= CameraManager.GetCameraRotation();
			Vector3	billboard	= CameraManager.GetCameraBillBoardRotation();

			//--- アイテムオブジェクトの更新 ---
			int	conv_cnt	= 0;
			// Entries are removed inside the loop. Each removal decrements i, so the element that
			// slides into slot i is not skipped.
			for(int i = 0; i < m_ItemObj.Count; i++){
				// Counts the axes, out of three, for which ConvergenceValue returned false. A
				// count of 3 is the arrival test used by notes and TAIL.
				conv_cnt	= 0;

				//--- 位置から目標位置に近づける処理 ---
				if(MathManager.ConvergenceValue(ref m_ItemObj[i].m_Position.x, m_ItemObj[i].m_TargetPosition.x, m_ItemObj[i].m_ChangePosition.x)){
					m_ItemObj[i].m_IsRenew	= true;
				}else{
					conv_cnt++;
				}
				if(MathManager.ConvergenceValue(ref m_ItemObj[i].m_Position.y, m_ItemObj[i].m_TargetPosition.y, m_ItemObj[i].m_ChangePosition.y)){
					m_ItemObj[i].m_IsRenew	= true;
				}else{
					conv_cnt++;
				}
				if(MathManager.ConvergenceValue(ref m_ItemObj[i].m_Position.z, m_ItemObj[i].m_TargetPosition.z, m_ItemObj[i].m_ChangePosition.z)){
					m_ItemObj[i].m_IsRenew	= true;
				}else{
					conv_cnt++;
				}

				//--- パーティクルの再生状態を取得して、再生終了なら削除する ---
				if(m_ItemObj[i].m_ParticleSystem != null){
					// Set to false if any particle system is still alive. It stays true only when
					// every system has finished, or when there are none.
					bool	playing	= true;
					for(int j = 0; j < m_ItemObj[i].m_ParticleSystem.Length; j++){
						if(m_ItemObj[i].m_ParticleSystem[j].IsAlive()){
							playing	= false;
						}
					}

					//--- パーティクルが全て再生終了していたらオブジェクトを削除 ---
					if(playing){
						GameObject.Destroy(m_ItemObj[i].m_Obj);
						m_ItemObj.RemoveAt(i);
						i--;
						continue;
					}
				}

				//--- 吸い込みが終わった音符を削除する ---
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID >= ItemManager.eItemID.EF06_NOTE_00 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID <= ItemManager.eItemID.EF06_NOTE_06 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State == 11){
					GameObject.Destroy(m_ItemObj[i].m_Obj);
					m_ItemObj.RemoveAt(i);
					i--;
				}else{

					//--- 位置の収束フラグの計算結果から音符がマグネット状態かどうかを判定 ---
					if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID >= ItemManager.eItemID.EF06_NOTE_00 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID <= ItemManager.eItemID.EF06_NOTE_06 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State == 10 && conv_cnt == 3){
						SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State	= 11;
					}

					//--- 音符ジャマガチェック ---
					if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID >= ItemManager.eItemID.EF06_NOTE_00 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID <= ItemManager.eItemID.EF06_NOTE_06 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State < 10 && SceneManager.IsTutorial() == false){
						SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_RegFloat	+= Time.deltaTime;
						if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_RegFloat >= 5.0f){

							//--- ゲームシーンでハマったことを表示させる！ ---
							SceneManager.GetNote(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ColID);
						}
					}

					//--- level.9000で者たキの演出を消し忘れたとき用に強制的に消す ---
					if(m_ItemObj[i].m_ID == ItemManager.eItemID.EF01_GET){
						// EF01_GET uses m_RegFloat as a lifetime and is removed once 5 seconds
						// have passed.
						m_ItemObj[i].m_RegFloat	+= Time.deltaTime;
						if(m_ItemObj[i].m_RegFloat >= 5.0f){
							GameObject.Destroy(m_ItemObj[i].m_Obj);
							m_ItemObj.RemoveAt(i);
							i--;
							continue;
						}

					//--- 精霊がお引越し演出 ---
					}else if(m_ItemObj[i].m_ID == ItemManager.eItemID.EF00_TAIL){
						// TAIL sequence: 0 waits for arrival, 1 waits 0.4 seconds and then
						// retargets to a camera-relative point, 2 waits for arrival again, and 3
						// removes the entry.
						switch(m_ItemObj[i].m_State){
						case 0:
							if(conv_cnt == 3){
								m_ItemObj[i].m_State++;
								m_ItemObj[i].m_RegFloat	= 0.0f;
							}
							break;
						case 1:
							// In state 1, an item whose object has already been destroyed is
							// removed instead of waiting out the delay.
							if(m_ItemObj[i].m_Obj == null){
								GameObject.Destroy(m_ItemObj[i].m_Obj);
								m_ItemObj.RemoveAt(i);
								i--;
								continue;
							}else{
								m_ItemObj[i].m_RegFloat	+= Time.deltaTime;
								if(m_ItemObj[i].m_RegFloat >= 0.4f){
									m_ItemObj[i].m_State++;
									Vector3 cam_fix_pos	= cam_rot * m_ItemObj[i].m_FixPosition;
									// The target is mirrored in x and z like every stored
									// position. For example, a camera at (1,2,3) and a rotated fix
									// offset of (0,0,5) give the target (-1,2,-8), which is shown
									// at world (1,2,8).
									SetTargetPosition(m_ItemObj[i].m_ID, m_ItemObj[i].m_Index, -(cam_pos.x + cam_fix_pos.x), cam_pos.y + cam_fix_pos.y, -(cam_pos.z + cam_fix_pos.z));
									// Spreads the distance over 30 steps, with each axis step at
									// least 1 in size.
									SetChangePosition(m_ItemObj[i].m_ID, m_ItemObj[i].m_Index, 30.0f, 1.0f);
									m_ItemObj[i].m_PositionBackup	= m_ItemObj[i].m_Position;
								}
							}
							break;
						case 2:
							// Once the second move has arrived, the next frame's state 3 removes
							// the entry.
							if(conv_cnt == 3){
								m_ItemObj[i].m_State++;
							}
							break;
						case 3:
							GameObject.Destroy(m_ItemObj[i].m_Obj);
							m_ItemObj.RemoveAt(i);
							i--;
							continue;
						}
						// TAIL writes its transform position every frame, whether or not the renew
						// flag is set.
						m_ItemObj[i].m_Obj.transform.position	= new Vector3(-m_ItemObj[i].m_Position.x, m_ItemObj[i].m_Position.y, -m_ItemObj[i].m_Position.z);
					}

					//--- ビルボード情報を取得 ---
					Vector3	cam_add_rot	= Vector3.zero;
					// A billboarded item is refreshed every frame, because the camera's billboard
					// angles are added to its own Euler rotation.
					if(m_ItemObj[i].m_IsBillBoard){
						cam_add_rot				= billboard;
						m_ItemObj[i].m_IsRenew	= true;
					}

					//--- カメラ相対座標を取得 ---
					if(m_ItemObj[i].m_IsCameraFix){
						// The camera rotation turns the fixed offset, which is added to the camera
						// position and then mirrored in x and z to match the stored convention.
						Vector3 cam_fix_pos			= cam_rot * m_ItemObj[i].m_FixPosition;
						m_ItemObj[i].m_Position.x	= -(cam_pos.x + cam_fix_pos.x);
						m_ItemObj[i].m_Position.y	= cam_pos.y + cam_fix_pos.y;
						m_ItemObj[i].m_Position.z	= -(cam_pos.z + cam_fix_pos.z);
						m_ItemObj[i].m_IsRenew		= true;
					}

					//--- 更新フラグがついている場合のみ更新 ---
					if(m_ItemObj[i].m_IsRenew){
						// Converts stored coordinates back to world space by negating x and z.
						m_ItemObj[i].m_Obj.transform.position		= new Vector3(-m_ItemObj[i].m_Position.x, m_ItemObj[i].m_Position.y, -m_ItemObj[i].m_Position.z);
						m_ItemObj[i].m_Obj.transform.rotation		= Quaternion.Euler(m_ItemObj[i].m_Rotation.x + cam_add_rot.x, m_ItemObj[i].m_Rotation.y + cam_add_rot.y, m_ItemObj[i].m_Rotation.z + cam_add_rot.z);
						m_ItemObj[i].m_Obj.transform.localScale	= new Vector3(m_ItemObj[i].m_Scale.x, m_ItemObj[i].m_Scale.y, m_ItemObj[i].m_Scale.z);
						m_ItemObj[i].m_IsRenew						= false;

						//--- パーティクルの回転、拡大率の更新 ---
						if(m_ItemObj[i].m_ParticleSystem != null){
							for(int j = 0; j < m_ItemObj[i].m_ParticleSystem.Length; j++){
								// For example, a prefab start size of 2 with m_Scale.x of 1.5
								// gives 3, and a base rotation of 0.1 with m_Rotation.z of 0.2
								// gives 0.3.
								m_ItemObj[i].m_ParticleSystem[j].startRotation	= m_ItemObj[i].m_ParticleRotation[j] + m_ItemObj[i].m_Rotation.z;
								m_ItemObj[i].m_ParticleSystem[j].startSize		= m_ItemObj[i].m_ParticleSize[j] * m_ItemObj[i].m_Scale.x;
							}
						}
					}
				}
			}
		}
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの生成 ---
	//-----------------------------------------------------
	public static bool MakeItem(ItemManager.eItemID id, int index, bool enable_disp = true)
	{
		// The list is null until Start has run, and then the call returns false without creating
		// anything.
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null){
			// No duplicate check is made. A second entry with the same id and index is added, but
			// lookups only ever reach the first one.
			SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Add(new ItemManager.ItemObj(id, index, enable_disp));
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの位置を設定する ---
	//-----------------------------------------------------
	public static bool SetPosition(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			// Sets the stored, mirrored position directly. The target is left as it was.
			item_obj.m_Position	= new Vector3(x, y, z);
			item_obj.m_IsRenew	= true;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの目標位置を設定する ---
	//-----------------------------------------------------
	public static bool SetTargetPosition(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			// Only the destination changes. The step size comes from one of the SetChangePosition
			// overloads or from GetNote.
			item_obj.m_TargetPosition	= new Vector3(x, y, z);
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの変化位置を設定する ---
	//-----------------------------------------------------
	public static bool SetChangePosition(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			// Sets the per-axis step explicitly, with no minimum correction.
			item_obj.m_ChangePosition	= new Vector3(x, y, z);
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの固定位置を設定する ---
	//-----------------------------------------------------
	public static bool SetFixPosition(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			// Used by the TAIL retarget in Update and by camera fixing. SetCameraFix can also set
			// it.
			item_obj.m_FixPosition	= new Vector3(x, y, z);
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの変化位置を自動で設定する ---
	//-----------------------------------------------------
	public static bool SetChangePosition(ItemManager.eItemID id, int index, float frame, float move_min = 1.0f)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			// Zero frames means snap: the position jumps to the target and the step is cleared.
			if(frame == 0.0f){
				item_obj.m_Position			= item_obj.m_TargetPosition;
				item_obj.m_ChangePosition	= Vector3.zero;
			}else{

				//--- 移動量を算出 ---
				float	move_x	= ( item_obj.m_Position.x - item_obj.m_TargetPosition.x ) / frame;
				float	move_y	= ( item_obj.m_Position.y - item_obj.m_TargetPosition.y ) / frame;
				float	move_z	= ( item_obj.m_Position.z - item_obj.m_TargetPosition.z ) / frame;

				//--- 移動量の最小値補正 ---
				if(Mathf.Abs(move_x) < move_min){
					move_x	= move_min;
				}
				if(Mathf.Abs(move_y) < move_min){
					move_y	= move_min;
				}
				if(Mathf.Abs(move_z) < move_min){
					move_z	= move_min;
				}

				//--- 移動量を設定する ---
				item_obj.m_ChangePosition	= new Vector3(move_x, move_y, move_z);
			}
			// Returns true once the item is found, whichever branch ran.
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの回転を設定する ---
	//-----------------------------------------------------
	public static bool SetRotation(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			item_obj.m_Rotation	= new Vector3(x, y, z);
			item_obj.m_IsRenew	= true;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの拡大率を設定する ---
	//-----------------------------------------------------
	public static bool SetScale(ItemManager.eItemID id, int index, float x, float y, float z)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			item_obj.m_Scale	= new Vector3(x, y, z);
			item_obj.m_IsRenew	= true;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトのビルボードフラグを設定する ---
	//-----------------------------------------------------
	public static bool SetBillBoard(ItemManager.eItemID id, int index, bool is_billborad)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			item_obj.m_IsBillBoard	= is_billborad;
			item_obj.m_IsRenew		= true;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトのカメラ相対座標フラグを設定する ---
	//-----------------------------------------------------
	public static bool SetCameraFix(ItemManager.eItemID id, int index, bool is_camerafix, float x = 0.0f, float y = 0.0f, float z = 0.0f)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら更新する ---
		if(item_obj != null){
			item_obj.m_IsCameraFix	= is_camerafix;
			// The offset is only replaced when fixing is turned on. Turning it off keeps the old
			// offset and leaves the position where it was last placed.
			if(item_obj.m_IsCameraFix){
				item_obj.m_FixPosition	= new Vector3(x, y, z);
			}
			item_obj.m_IsRenew		= true;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトにレイヤーを反映させる ---
	//-----------------------------------------------------
	public static bool ChangeLayer(ItemManager.eItemID id, int index, int src_layer, int dst_layer)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら取得する ---
		if(item_obj != null){
			// Reports success once the item is found, even if no child was on the source layer.
			CheckChangeLayerNum(item_obj.m_Obj, src_layer, dst_layer);
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- パーティクルのループを設定する ---
	//-----------------------------------------------------
	public static bool SetParticleSystemLoop(ItemManager.eItemID id, int index, bool is_loop)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら取得する ---
		if(item_obj != null){
			if(item_obj.m_ParticleSystem != null){
				for(int i = 0; i < item_obj.m_ParticleSystem.Length; i++){
					// Applies the loop setting to every particle system of the item, including
					// those on its child objects.
					item_obj.m_ParticleSystem[i].loop	= is_loop;
				}
			}
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- アイテムの存在を確認する ---
	//-----------------------------------------------------
	public static bool ExistItem(ItemManager.eItemID id, int index)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら取得する ---
		if(item_obj != null){
			return true;
		}

		return false;
	}
	
	//-----------------------------------------------------
	//--- パーティクルの開始寿命設定する ---
	//-----------------------------------------------------
	public static bool SetParticleSystemStartLifeTime(ItemManager.eItemID id, int index, float start_life_time)
	{
		//--- アイテム情報を取得する ---
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);

		//--- アイテムが見つかったら取得する ---
		if(item_obj != null){
			if(item_obj.m_ParticleSystem != null){
				for(int i = 0; i < item_obj.m_ParticleSystem.Length; i++){
					// Sets the same start lifetime on every particle system of the item.
					item_obj.m_ParticleSystem[i].startLifetime	= start_life_time;
				}
			}
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- x,z軸のBOXコライダーを設定する ---
	//-----------------------------------------------------
	public static bool SetBoxCollider(ItemManager.eItemID id, int index, float size, string tag_name)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null && item_obj.m_ParticleSystem != null && item_obj.m_ParticleSystem.Length > 0){
			// The collider goes on the first particle system's GameObject, so the item needs at
			// least one particle system for this to work.
			BoxCollider collider		= item_obj.m_ParticleSystem[0].gameObject.AddComponent<BoxCollider>();
			// Calling this again adds another collider and replaces the stored id, so only the
			// newest collider is matched.
			item_obj.m_ColID			= collider.GetInstanceID();
			collider.center				= new Vector3(0.0f, 0.0f, 0.0f);
			// A flat box, size wide in x and z and 0.1 high in y, centred on the object.
			collider.size				= new Vector3(size, 0.1f, size);
			// Unity requires the tag to be defined in the project's tag list.
			item_obj.m_ParticleSystem[0].gameObject.tag	= tag_name;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------
	//--- おおきくする ---
	//-----------------------------------------------------
	public static void SetBig(ItemManager.eItemID id, int index)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null){
			// Only read by GetNote, which multiplies the reward of a big note by 5.
			item_obj.m_Big	= true;
		}
	}
	
	//-----------------------------------------------------
	//--- アイテムオブジェクトを取得する ---
	//-----------------------------------------------------
	private static ItemManager.ItemObj FindItemObj(eItemID id, int index)
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i++){
				// The first entry whose key matches is returned. Entries built from a bad id or a
				// missing prefab have a null name and never match.
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Name == m_ItemName[(int)id] + "*" + index){
					return SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i];
				}
			}
		}

		return null;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトの最大数を取得する ---
	//-----------------------------------------------------
	public static int GetItemIDMax()
	{
		// Counts ids, not live objects; GetItemNum gives the live count.
		return (int)ItemManager.eItemID.Max;
	}
	
	//-----------------------------------------------------
	//--- 生成アイテムオブジェクトの数を取得する ---
	//-----------------------------------------------------
	public static int GetItemNum()
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj == null){
			return 0;
		}

		return SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count;
	}

	//-----------------------------------------------------
	//--- 座標情報を取得する ---
	//-----------------------------------------------------
	public static Vector3 GetPosition(ItemManager.eItemID id, int index)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null){
			// The value is the stored, mirrored coordinate. A missing item returns zero, which
			// looks the same as an item at the origin.
			return item_obj.m_Position;
		}

		return Vector3.zero;
	}

	//-----------------------------------------------------
	//--- 回転情報を取得する ---
	//-----------------------------------------------------
	public static Vector3 GetRotation(ItemManager.eItemID id, int index)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null){
			return item_obj.m_Rotation;
		}

		return Vector3.zero;
	}

	//-----------------------------------------------------
	//--- 拡大率情報を取得する ---
	//-----------------------------------------------------
	public static Vector3 GetScale(ItemManager.eItemID id, int index)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null){
			return item_obj.m_Scale;
		}

		return Vector3.zero;
	}

	//-----------------------------------------------------
	//--- 音符判定用コライダーIDを取得する ---
	//-----------------------------------------------------
	public static int GetColID(ItemManager.eItemID id, int index)
	{
		ItemManager.ItemObj	item_obj	= FindItemObj(id, index);
		if(item_obj != null){
			// Returns 0 for a missing item and for an item with no collider yet.
			return item_obj.m_ColID;
		}

		return 0;
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトを削除する ---
	//-----------------------------------------------------
	public static void DeleteItemObj(ItemManager.eItemID id, int index)
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i++){
				// Only the first matching entry is removed, and the break stops the loop before
				// the shifted indices matter.
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Name == m_ItemName[(int)id] + "*" + index){

					//--- オブジェクトを削除する ---
					GameObject.Destroy(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Obj);

					//--- リストから要素を削除する ---
					SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.RemoveAt(i);
					break;
				}
			}
		}
	}

	//-----------------------------------------------------
	//--- アイテムオブジェクトを全削除する ---
	//-----------------------------------------------------
	public static void DeleteItemObjAll()
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			// The step "i--, i++" leaves i at 0, so each pass removes the current first element
			// until the list is empty.
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i--, i++){
				//--- オブジェクトを削除する ---
				GameObject.Destroy(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Obj);

				//--- リストから要素を削除する ---
				SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.RemoveAt(i);
			}
		}
	}

	//-----------------------------------------------------
	//--- 音符の数を取得する ---
	//-----------------------------------------------------
	public static int GetNoteNum()
	{
		//--- 獲得していない音符の数を調べる ---
		int	note_num	= 0;
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i++){
				// Counts only notes in state 0. Notes already being drawn in or arrived are
				// excluded.
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID >= ItemManager.eItemID.EF06_NOTE_00 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID <= ItemManager.eItemID.EF06_NOTE_06 && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State == 0){
					note_num++;
				}
			}
		}

		return note_num;
	}

	//-----------------------------------------------------
	//--- 音符を獲得させる ---
	//-----------------------------------------------------
	public static bool GetNote(int galviro_id, int col_id, ref int note_galviro_point)
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i++){
				// Matches the collider id and requires state 0, so each note pays out at most
				// once.
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ColID == col_id && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State == 0){

					//--- 音符の色に応じた精霊ポイントを取得する ---
					switch(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ID){
					case ItemManager.eItemID.EF06_NOTE_00:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(0);	break;
					case ItemManager.eItemID.EF06_NOTE_01:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(1);	break;
					case ItemManager.eItemID.EF06_NOTE_02:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(2);	break;
					case ItemManager.eItemID.EF06_NOTE_03:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(3);	break;
					case ItemManager.eItemID.EF06_NOTE_04:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(4);	break;
					case ItemManager.eItemID.EF06_NOTE_05:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(5);	break;
					case ItemManager.eItemID.EF06_NOTE_06:	note_galviro_point	= CharacterManager.GetNoteGalviroPoint(6);	break;
					// Reached when the collider belongs to a non-note item, and then uses point
					// slot 7.
					default: note_galviro_point = CharacterManager.GetNoteGalviroPoint(7);	break;
					}

					//--- おおきくなった音符だったら獲得ポイントを5倍する ---
					if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Big == true){
						// For example, a base of 10 points becomes 50 for a big note.
						note_galviro_point	*= 5;
					}

					//--- ゲット対象の精霊に反映する ---
					SceneManager.AddGalviroPoint(note_galviro_point, false);

					// The draw-in move is split into 20 steps.
					float frame	= 20.0f;

					// 下部バナーの状態を見て、吸い込み先の座標を調整する
					if(SceneManager.IsDownBanner() == true)
					{
						// The target is a fixed, mirrored point, placed higher (-90) when the down
						// banner is shown than when it is not (-105).
						SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_TargetPosition	= new Vector3(-10.0f, -90.0f, -10.0f);	//UIサイズ異常で音符が吸い込み先に行かないので微調整
					}
					else
					{
						SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_TargetPosition	= new Vector3(-10.0f, -105.0f, -10.0f);	//UIサイズ異常で音符が吸い込み先に行かないので微調整
					}

					// Step = (target - position) / 20 per axis. With y at -5 and the target at
					// -105, the y step is -5.
					SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ChangePosition	= new Vector3((SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_TargetPosition.x - SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Position.x) / frame, (SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_TargetPosition.y - SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Position.y) / frame, (SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_TargetPosition.z - SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Position.z) / frame);
					// State 10 stops the stuck-note timer and makes Update watch for arrival.
					SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_State	= 10;


					return true;
				}
			}
		}

		return false;
	}

	//-----------------------------------------------------
	//--- コライダーIDの光っている点を消す ---
	//-----------------------------------------------------
	public static int FoundTwincle(int col_id)
	{
		if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj != null && SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count > 0){
			for(int i = 0; i < SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.Count; i++){
				if(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_ColID == col_id){
					// Returns the found item's index plus 1, so index 4 gives 5. A return of 0
					// means no item had that collider id.
					int next_idx	= SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Index + 1;
					// Removes whichever item owns the collider, of any kind, and then returns at
					// once.
					GameObject.Destroy(SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj[i].m_Obj);
					SingletonMonoBehaviour<ItemManager>.Instance.m_ItemObj.RemoveAt(i);
					i--;
					return next_idx;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Sets the layer on the object and, recursively, on every descendant.
	/// </summary>
	private static void ChangeLayerNum(GameObject game_obj, int layer_num)
	{
		if(null == game_obj)
		{
			return;
		}

		game_obj.layer	= layer_num;
		
		foreach(Transform n in game_obj.transform)
		{
			if(n == null){
				continue;
			}

			ChangeLayerNum(n.gameObject, layer_num);
		}
	}

	/// <summary>
	/// Walks the children of an object. A child already on src_layer has its whole subtree switched
	/// to dst_layer, and any other child is searched recursively.
	/// </summary>
	private static bool CheckChangeLayerNum(GameObject game_obj, int src_layer, int dst_layer)
	{
		bool			ret		= false;

		if( null == game_obj )
		{
			return ret;
		}

		bool			resultOk;
		GameObject		childObj;

		GameObject		objRoot		= game_obj;

		foreach(Transform trans in game_obj.transform)
		{
			if(trans == null){
				if(objRoot.layer == src_layer){
					ChangeLayerNum( objRoot, dst_layer );
					if(ret == false) ret = true;
				}
				continue;
			}

			childObj = trans.gameObject;
			objRoot = childObj;
			// A matching child is switched with all its descendants, so its subtree is not
			// searched again.
			if(childObj.layer == src_layer){
				ChangeLayerNum( childObj, dst_layer );
				if(ret == false) ret = true;
				continue;
			}
			
			// The result stays true once any subtree has been switched.
			resultOk = CheckChangeLayerNum(childObj, src_layer, dst_layer);
			if(ret == false) ret = resultOk;
		}

		return ret;
	}
};
