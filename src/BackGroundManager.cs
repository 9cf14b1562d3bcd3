/*
 * Spawns and drives background objects. Static methods on the singleton Instance copy prefabs from
 * SceneManager by eBgID and key each copy by the string "<name>*<index>". Each entry stores a
 * position, rotation and scale, and Update writes them to the transform whenever m_IsRenew is set.
 * Billboard and camera-fixed entries are refreshed every frame, and each frame the character list
 * is rebuilt from the children of the second background in the list. Other calls add characters,
 * one accessory, mesh colliders and swing animations, whose sound and idle playback are throttled
 * by two countdown timers that Update decrements. The lists are created in Start, so before it
 * MakeBackGround returns false and every lookup by ID finds nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BackGroundManager : SingletonMonoBehaviour<BackGroundManager>
{
    // クラス名
    const string c_ClassName = "BackGroundManager";

	/// <summary>
	/// IDs come in blocks of ten per time of day: day 0–9, evening 10–19 (Block aliases SKY_EVENING
	/// at 10) and night 20–29, then rooms and the tree house up to 37, with Max at 38. The swing
	/// methods compute an ID as time * 10 + level, and PlayAnimationRoom assumes ROOM_LV0 is 33, so
	/// this layout must stay in step with them.
	/// </summary>
	public enum eBgID
	{
		SKY,
		BONSAI01,
		BONSAI02,
		BONSAI03,
		BONSAI04,
		BONSAI05,
		BONSAI06,
		BONSAI07,
		BONSAI08,
		BONSAI09,
		Block,
		SKY_EVENING = Block,
		BONSAI01_EVENING,
		BONSAI02_EVENING,
		BONSAI03_EVENING,
		BONSAI04_EVENING,
		BONSAI05_EVENING,
		BONSAI06_EVENING,
		BONSAI07_EVENING,
		BONSAI08_EVENING,
		BONSAI09_EVENING,
		SKY_NIGHT,
		BONSAI01_NIGHT,
		BONSAI02_NIGHT,
		BONSAI03_NIGHT,
		BONSAI04_NIGHT,
		BONSAI05_NIGHT,
		BONSAI06_NIGHT,
		BONSAI07_NIGHT,
		BONSAI08_NIGHT,
		BONSAI09_NIGHT,
		ROOM_SKY,
		ROOM_SKY_EVENING,
		ROOM_SKY_NIGHT,
		ROOM_LV0,
		ROOM_LV1,
		ROOM_LV2,
		ROOM_LV3,
		TREE_HOUSE,
		Max,
	};

	/// <summary>
	/// Indexed by (int)eBgID, so it must hold one entry per ID below Max, in the same order. The
	/// entry also forms the lookup key in BgObj, FindBgObj and DeleteBgObj.
	/// </summary>
	public static string[] m_BackGroundName = 
	{
		"sky_daytime",
		"bonsai_01_daytime",
		"bonsai_02_daytime",
		"bonsai_03_daytime",
		"bonsai_04_daytime",
		"bonsai_05_daytime",
		"bonsai_06_daytime",
		"bonsai_07_daytime",
		"bonsai_08_daytime",
		"bonsai_09_daytime",
		"sky_evening",
		"bonsai_01_evening",
		"bonsai_02_evening",
		"bonsai_03_evening",
		"bonsai_04_evening",
		"bonsai_05_evening",
		"bonsai_06_evening",
		"bonsai_07_evening",
		"bonsai_08_evening",
		"bonsai_09_evening",
		"sky_night",
		"bonsai_01_night",
		"bonsai_02_night",
		"bonsai_03_night",
		"bonsai_04_night",
		"bonsai_05_night",
		"bonsai_06_night",
		"bonsai_07_night",
		"bonsai_08_night",
		"bonsai_09_night",
		"room_sky",
		"room_sky_evening",
		"room_sky_night",
		"room_lv0",
		"room_lv1",
		"room_lv2",
		"room_lv3",
		"tree_house",
	};

	/// <summary>
	/// MakeAccessory refuses any value at or above Max and casts the rest to an index for
	/// SceneManager.GetAccessoryObj.
	/// </summary>
	public enum eAccID
	{
		BONSAI_LIGHT,
		Max
	};

	/// <summary>
	/// One spawned background: the instance plus the transform values Update applies to it. The
	/// values are kept here and never read back from the transform, so they change only through the
	/// static setters or Update's camera-fix step.
	/// </summary>
	class BgObj
	{
		public GameObject m_Obj;
		public string m_Name;

		public bool m_EnableDisp;
		/// <summary>
		/// Set by every setter, by MakeCollider, and by billboard and camera-fix entries each
		/// frame. Update writes the transform only while it is true, then clears it.
		/// </summary>
		public bool m_IsRenew;
		public Vector3 m_Position;
		public Vector3 m_Rotation;
		public Vector3 m_Scale;
		public bool m_IsBillBoard;
		public bool m_IsCameraFix;
		/// <summary>
		/// Offset from the camera, rotated by the camera rotation in Update. It is used only while
		/// m_IsCameraFix is true.
		/// </summary>
		public Vector3 m_FixPosition;

		/// <summary>
		/// Filled by the PlayAnimation methods. Update calls Play on it every frame while it has a
		/// default clip.
		/// </summary>
		public Animation m_Animation;

		public BgObj(eBgID id, int index, bool enable_disp = true)
		{
			// When id is Max or above, or SceneManager returns no prefab, every field keeps its
			// default, including a null m_Name, so FindBgObj never matches this entry.
			if(id < eBgID.Max)
			{
				GameObject game_obj = SceneManager.GetBgObj((int)id);
				if(game_obj != null)
				{
					m_Obj = GameObject.Instantiate(game_obj, SingletonMonoBehaviour<BackGroundManager>.Instance.transform.position, SingletonMonoBehaviour<BackGroundManager>.Instance.transform.rotation) as GameObject;
					m_Obj.transform.parent = SingletonMonoBehaviour<BackGroundManager>.Instance.transform;

					// Lookup key. For example, BONSAI03 with index 2 gives "bonsai_03_daytime*2".
					// Adding the same id and index twice makes two entries with one key, and
					// lookups only ever reach the first.
					m_Name = m_BackGroundName[(int)id] + "*" + index;
					m_EnableDisp = enable_disp;
					m_IsRenew = false;
					m_Position = Vector3.zero;
					m_Rotation = Vector3.zero;
					m_Scale = Vector3.one;
					// Places the copy at world origin with no rotation and unit scale, whatever
					// the manager's own placement.
					m_Obj.transform.position = new Vector3(m_Position.x, m_Position.y, m_Position.z);
					m_Obj.transform.rotation = Quaternion.Euler(m_Rotation.x, m_Rotation.y, m_Rotation.z);
					m_Obj.transform.localScale = new Vector3(m_Scale.x, m_Scale.y, m_Scale.z);
					m_IsBillBoard = false;
					m_IsCameraFix = false;
					m_FixPosition = Vector3.one;

					m_Animation = null;
				}
			}
		}
	};

	/// <summary>
	/// Every spawned background, in creation order. Update treats positions 0 and 1 in this list
	/// specially.
	/// </summary>
	List<BgObj> m_BgObj;

	/// <summary>
	/// A billboard character child found by CheckBillBoardObj: its name and its world position
	/// after the y clamp.
	/// </summary>
	public class CharaInfo
	{
		public string m_Name;
		public Vector3 m_Position;

		public CharaInfo(string name, Vector3 pos)
		{
			m_Name = name;
			m_Position = pos;
		}
	}
	/// <summary>
	/// Update empties and refills this list every frame, and GetBillBoardInfo hands it out by
	/// reference.
	/// </summary>
	List<CharaInfo> m_CharaInfo;

	/// <summary>
	/// Only one accessory can exist at a time. m_AccessoryPos is the world position Update moves it
	/// to each frame, taken from the last "bb_" child that CheckBillBoardObj visited.
	/// </summary>
	GameObject m_Accessory;
	Vector3 m_AccessoryPos;

	/// <summary>
	/// Seconds left in the last swing or leaf animation. PlayAnimationSwingLeaf waits until it
	/// reaches 0.
	/// </summary>
	float m_AnimationPlaySec;
	/// <summary>
	/// Seconds before another leaf sound may play. The swing methods play a sound only at 0 and
	/// then set it to 0.5.
	/// </summary>
	float m_SEPlaySec;

    /// <summary>
    /// Read only by MakeBillBoard, to decide whether new characters get a SphereCollider.
    /// </summary>
    bool m_IsEditMode;

	void Start()
	{
		// The lists are created here rather than at declaration. Until Start runs, MakeBackGround
		// returns false and every ID-based lookup returns null.
		m_BgObj = null;
		m_BgObj = new List<BgObj>();

		m_CharaInfo = null;
		m_CharaInfo = new List<CharaInfo>();

		m_Accessory = null;
		m_AccessoryPos = Vector3.zero;

		m_AnimationPlaySec = 0;
		m_SEPlaySec = 0;
	}

	void LateUpdate()
	{
	}

	void FixedUpdate()
	{
	}

	// 更新
	void Update()
	{
		// Returning early also freezes both countdown timers while the scene is ending.
		if(SceneManager.IsEnd() == true)
		{
			return;
		}
		if(m_BgObj != null && m_BgObj.Count > 0)
		{
			Vector3 camera_pos = CameraManager.GetCameraPosition();
			Quaternion camera_rot = CameraManager.GetCameraRotation();
			Vector3 billboard_rot = CameraManager.GetCameraBillBoardRotation();
			Vector3 offset;
			for(int i = 0; i < m_BgObj.Count; i++)
			{
				// Reset for each object so that only billboards get the camera-facing angles added
				// below.
				offset = Vector3.zero;
				if(m_BgObj[i].m_IsBillBoard == true)
				{
					// Billboards are rewritten every frame. The billboard angles are added only to
					// the stored y and z rotation; x stays as stored.
					offset = billboard_rot;
					m_BgObj[i].m_IsRenew = true;
				}
				if(m_BgObj[i].m_IsCameraFix == true)
				{
					// The stored position holds the target with x and z negated, and the write
					// below negates them back. Example: a camera at (1, 2, 3) with no rotation and
					// a fix offset of (0, 0, 5) gives a stored (-1, 2, -8) and a world position of
					// (1, 2, 8).
					Vector3 result = camera_rot * m_BgObj[i].m_FixPosition;
					m_BgObj[i].m_Position.x = -(camera_pos.x + result.x);
					m_BgObj[i].m_Position.y = (camera_pos.y + result.y);
					m_BgObj[i].m_Position.z = -(camera_pos.z + result.z);
					m_BgObj[i].m_IsRenew = true;
				}
				if(m_BgObj[i].m_Animation != null && m_BgObj[i].m_Animation.clip != null)
				{
					m_BgObj[i].m_Animation.Play();
				}
				if(m_BgObj[i].m_IsRenew == true)
				{
					// Stored x and z are mirrored on write. SetPosition(…, 5, 1, 2) puts the
					// object at world (-5, 1, -2), while GetPosition still returns (5, 1, 2).
					m_BgObj[i].m_Obj.transform.position = new Vector3(-m_BgObj[i].m_Position.x, m_BgObj[i].m_Position.y, -m_BgObj[i].m_Position.z);
					m_BgObj[i].m_Obj.transform.rotation = Quaternion.Euler(m_BgObj[i].m_Rotation.x, m_BgObj[i].m_Rotation.y + offset.y, m_BgObj[i].m_Rotation.z + offset.z);
					m_BgObj[i].m_Obj.transform.localScale = new Vector3(m_BgObj[i].m_Scale.x, m_BgObj[i].m_Scale.y, m_BgObj[i].m_Scale.z);
					m_BgObj[i].m_IsRenew = false;
				}

				// The character list is emptied once per frame, on the first object, before the
				// scan of the second object refills it. With only one background it stays empty.
				// With none, this whole block is skipped and the old entries remain.
				if(i == 0 && m_CharaInfo != null && m_CharaInfo.Count > 0)
				{
					for(int j = 0; j < SingletonMonoBehaviour<BackGroundManager>.Instance.m_CharaInfo.Count; )
					{
						SingletonMonoBehaviour<BackGroundManager>.Instance.m_CharaInfo.RemoveAt(j);
					}
				}

				// Only the second background created is scanned for "bb_" and "np" children.
				// Objects at other positions in the list are never scanned.
				if(i == 1)
				{
					int change_num = 0;
					CheckBillBoardObj(m_BgObj[i].m_Obj, change_num);
				}
			}
			// Runs after the scan, so the accessory follows the "bb_" position found this frame.
			// Its y and z rotation follow the billboard angles.
			if(m_Accessory != null)
			{
				m_Accessory.transform.position = m_AccessoryPos;
				m_Accessory.transform.rotation = Quaternion.Euler(m_Accessory.transform.rotation.x, billboard_rot.y, billboard_rot.z);
			}
		}

		// Both timers count down by frame time and clamp at 0, which keeps the exact == 0 tests in
		// the PlayAnimation methods reachable.
		m_AnimationPlaySec -= Time.deltaTime;
		if(m_AnimationPlaySec < 0)
		{
			m_AnimationPlaySec = 0;
		}

		m_SEPlaySec -= Time.deltaTime;
		if(m_SEPlaySec < 0)
		{
			m_SEPlaySec = 0;
		}

	}

	// エディットモードかどうか
	public static void SetEditMode(bool is_edit_mode = false)
	{
		// Affects only characters added by later MakeBillBoard calls. Existing characters keep or
		// lack their colliders as they are.
		SingletonMonoBehaviour<BackGroundManager>.Instance.m_IsEditMode = is_edit_mode;
	}

	// 背景の生成
	public static bool MakeBackGround(eBgID id, int index, bool enable_disp = true)
	{
		// The new entry is appended last, so the shadow pass below reaches it. Only a missing
		// list, before Start, gives false.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj != null)
		{
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Add(new BgObj(id, index, enable_disp));
			if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count > 0)
			{
				ChangeShader(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count - 1].m_Obj);
			}
			return true;
		}

		return false;
	}

	// ビルボードの生成
	public static bool MakeBillBoard(eBgID id, int index, int char_id, float pos_x, float pos_y, float pos_z)
	{
		// char_id is 1-based, since SceneManager.GetCharaObj receives char_id - 1. The character
		// is created at the given world position, parented under the background and scaled to 0.4.
		// It is not kept in any list and is removed when its background is destroyed.
		BgObj billboard_obj = FindBgObj(id, index);
		if(billboard_obj != null)
		{
			GameObject game_obj = SceneManager.GetCharaObj(char_id - 1);
			GameObject par_obj = GameObject.Instantiate(game_obj, new Vector3(pos_x, pos_y, pos_z), Quaternion.identity) as GameObject;
			par_obj.transform.parent = billboard_obj.m_Obj.transform;
			par_obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

			if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_IsEditMode == true)
			{
				// In edit mode, only characters 1, 11 and 18 get a sphere collider of radius 2
				// centred on them.
				if(char_id == 1 || char_id == 11 || char_id == 18)
				{
					SphereCollider col = par_obj.AddComponent<SphereCollider>();
					col.radius = 2.0f;
					col.center = new Vector3(0.0f, 0.0f, 0.0f);
				}
			}
			return true;
		}
		return false;
	}
	// アクセサリーの生成
	public static bool MakeAccessory(eAccID id)
	{
		if(id >= eAccID.Max)
		{
			return false;
		}

		// A second call returns false until DeleteBgObjAll clears the accessory. Its position
		// starts at zero until Update's scan supplies a "bb_" position.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory == null)
		{
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory = GameObject.Instantiate(SceneManager.GetAccessoryObj((int)id), SingletonMonoBehaviour<BackGroundManager>.Instance.transform.position, SingletonMonoBehaviour<BackGroundManager>.Instance.transform.rotation) as GameObject;
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory.transform.parent = SingletonMonoBehaviour<BackGroundManager>.Instance.transform;
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_AccessoryPos = Vector3.zero;
			return true;
		}

		return false;
	}

	// コライダーの設定
	public static bool MakeCollider(eBgID id, int index)
	{
		// Children whose names contain "_atari_1" or "_atari_2" become hidden mesh colliders
		// tagged "ColliBonsai"; other renderers are left alone. Returns false only when no
		// background has this id and index.
		BgObj collider_obj = FindBgObj(id, index);
		if(collider_obj != null)
		{
			MeshRenderer[] render = collider_obj.m_Obj.GetComponentsInChildren<MeshRenderer>();
			for(int i = 0; i < render.Length; i++)
			{
				MeshCollider col;
				// A name holding both markers takes this branch, because "_atari_1" is tested
				// first.
				if(render[i].gameObject.name.Contains("_atari_1"))	// 子オブジェクト用
				{
					render[i].gameObject.tag = "ColliBonsai";
					render[i].enabled = false;
					col = render[i].gameObject.AddComponent<MeshCollider>();
					col.mesh = render[i].gameObject.GetComponent<MeshFilter>().mesh;
				}
				else if(render[i].gameObject.name.Contains("_atari_2"))	// 子オブジェクト用
				{
					render[i].gameObject.tag = "ColliBonsai";
					render[i].enabled = false;
					col = render[i].gameObject.AddComponent<MeshCollider>();
					Mesh mesh = render[i].gameObject.GetComponent<MeshFilter>().mesh;
					// Swapping the first two indices of every triangle reverses its winding, so
					// (0, 1, 2) becomes (1, 0, 2) and every face turns the other way.
					for(int j = 0; j < mesh.subMeshCount; j++)
					{
						var triangles = mesh.GetTriangles(j);
						for(var k = 0; k < triangles.Length; k += 3)
						{
							var temporary = triangles[k];
							triangles[k] = triangles[k+1];
							triangles[k+1] = temporary;
						}
						mesh.SetTriangles(triangles, j);
					}
					// Normals and bounds are recomputed after the winding change, before the mesh
					// is given to the collider.
					mesh.RecalculateNormals();
					mesh.RecalculateBounds();
					col.mesh = mesh;
				}
			}

			// Marks the object so Update rewrites its transform on the next frame.
			collider_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// 座標の設定
	public static bool SetPosition(eBgID id, int index, float x, float y, float z)
	{
		BgObj pos_obj = FindBgObj(id, index);
		if(pos_obj != null)
		{
			// Only stored here. Update applies it on the next frame with x and z negated, and a
			// camera-fixed object overwrites it every frame.
			pos_obj.m_Position = new Vector3(x, y, z);
			pos_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// 回転の設定
	public static bool SetRotation(eBgID id, int index, float x, float y, float z)
	{
		BgObj rot_obj = FindBgObj(id, index);
		if(rot_obj != null)
		{
			// Euler angles in degrees, applied in Update. Billboard objects get the camera
			// billboard y and z added on top.
			rot_obj.m_Rotation = new Vector3(x, y, z);
			rot_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// 拡大率の設定
	public static bool SetScale(eBgID id, int index, float x, float y, float z)
	{
		BgObj scale_obj = FindBgObj(id, index);
		if(scale_obj != null)
		{
			// Applied as localScale by Update on the next frame.
			scale_obj.m_Scale = new Vector3(x, y, z);
			scale_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// ビルボードかどうかの設定
	public static bool SetBillBoard(eBgID id, int index, bool is_billborad)
	{
		BgObj pos_obj = FindBgObj(id, index);
		if(pos_obj != null)
		{
			// While this is true, Update rewrites the object every frame with the billboard angles
			// added.
			pos_obj.m_IsBillBoard = is_billborad;
			pos_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// カメラ用に固定位置にするかどうかの設定
	public static bool SetCameraFix(eBgID id, int index, bool is_camerafix, float x = 0.0f, float y = 0.0f, float z = 0.0f) 
	{
		BgObj pos_obj = FindBgObj(id, index);
		if(pos_obj != null)
		{
			// Turning the flag off leaves the previous offset in place. Turning it on with the
			// default arguments sets a zero offset, which puts the object at the camera position
			// itself.
			pos_obj.m_IsCameraFix = is_camerafix;
			if(pos_obj.m_IsCameraFix)
			{
				pos_obj.m_FixPosition = new Vector3(x, y, z);
			}
			pos_obj.m_IsRenew = true;
			return true;
		}
		return false;
	}

	// 背景IDとインデックスの合致するオブジェクトを探す
	static BgObj FindBgObj(eBgID id, int index)
	{
		// Linear search by the "<name>*<index>" key, returning the first match or null. id must be
		// below Max, because it indexes m_BackGroundName directly.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj != null && SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count > 0)
		{
			for(int i = 0; i < SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count; i++)
			{
				if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[i].m_Name == m_BackGroundName[(int)id] + "*" + index)
				{
					return SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[i];
				}
			}
		}

		return null;
	}

	public static int GetBgIDMax()
	{
		// 38 with the current enum, which is also the length m_BackGroundName must have.
		return (int)eBgID.Max;
	}

	public static int GetBgNum()
	{
		// Counts list entries, so an entry without a spawned object still counts. Returns 0 before
		// Start.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj == null)
		{
			return 0;
		}
		else
		{
			return SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count;
		}
	}

	public static Vector3 GetPosition(eBgID id, int index)
	{
		// Returns the stored value, which differs from the world position in the sign of x and z.
		// Returns zero when nothing matches.
		BgObj obj = FindBgObj(id, index);
		if(obj != null)
		{
			return obj.m_Position;
		}
		else
		{
			return Vector3.zero;
		}
	}

	public static Vector3 GetRotation(eBgID id, int index)
	{
		// Stored Euler angles, without any billboard offset. Returns zero when nothing matches.
		BgObj obj = FindBgObj(id, index);
		if(obj != null)
		{
			return obj.m_Rotation;
		}
		else
		{
			return Vector3.zero;
		}
	}

	public static Vector3 GetScale(eBgID id, int index)
	{
		// Returns zero on a miss, unlike the unit scale a fresh background starts with, so a zero
		// result usually means no match.
		BgObj obj = FindBgObj(id, index);
		if(obj != null)
		{
			return obj.m_Scale;
		}
		else
		{
			return Vector3.zero;
		}
	}

	public static void DeleteBgObj(eBgID id, int index)
	{
		// Destroys and removes only the first entry with this key. Returning right after RemoveAt
		// stops the loop from running over shifted indices. Characters and colliders under the
		// object are destroyed with it.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj != null && SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count > 0)
		{
			for(int i = 0; i < SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count; i++)
			{
				if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[i].m_Name == m_BackGroundName[(int)id] + "*" + index)
				{
					GameObject.Destroy(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[i].m_Obj);
					SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.RemoveAt(i);
					return;
				}
			}
		}
	}

	public static void DeleteBgObjAll()
	{
		// The loop keeps i at 0 and removes until the list is empty. The character list is not
		// touched here; it keeps its last entries until a background exists again.
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj != null && SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count > 0)
		{
			for(int i = 0; i < SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.Count; )
			{
				GameObject.Destroy(SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj[i].m_Obj);
				SingletonMonoBehaviour<BackGroundManager>.Instance.m_BgObj.RemoveAt(i);
			}
		}
		if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory != null)
		{
			GameObject.Destroy(SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory);
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_Accessory = null;
			SingletonMonoBehaviour<BackGroundManager>.Instance.m_AccessoryPos = Vector3.zero;
		}
	}

	// 指定した背景オブジェクトのオブジェクトアニメーション再生
	public static bool PlayAnimationSwingLeft(int time, int level)
	{
		// Level 10 would make time * 10 + 10 the next block's sky, so it is refused. Example: time
		// 1 and level 3 target BONSAI03_EVENING (13), and only with index 0.
		if(level == 10)
		{
			return false;
		}

		int block_num = time * 10;
		int normal_num = block_num + 0;
		int animation_num = block_num + level;

		BgObj obj = FindBgObj((eBgID)animation_num, 0);
		if(obj != null)
		{
			// アニメーションの設定
			obj.m_Animation = obj.m_Obj.GetComponentInChildren<Animation>();
			GameObject anim_game_obj = obj.m_Animation != null ? obj.m_Animation.gameObject : null;
			if(obj.m_Animation != null)
			{
				// The existing Animation is destroyed at once and a fresh one is added on the same
				// GameObject. This drops its old clips, so the clip added below is the only one.
				GameObject.DestroyImmediate(obj.m_Animation);
				obj.m_Animation = anim_game_obj.AddComponent<Animation>();
				if(obj.m_Animation.clip == null)
				{
					// Left swings use even clip numbers: level 3 gives clip 4, named "anim*4".
					int num = (level - 1) * 2;
					obj.m_Animation.AddClip(SceneManager.GetBgAnimationClip(num), "anim" + "*" + num);
					obj.m_Animation.Play("anim" + "*" + num);

					// Blocks PlayAnimationSwingLeaf for 2 seconds.
					SingletonMonoBehaviour<BackGroundManager>.Instance.m_AnimationPlaySec = 2.0f;

					// At most one leaf sound plays per 0.5 seconds across both swing directions.
					// Levels 1–5, 6–8 and 9 map to three sounds; other levels play nothing but
					// still return true.
					if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec == 0)
					{
						switch(level)
						{
						case 1:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 2:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 3:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 4:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 5:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 6:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 7:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 8:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 9:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_9, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						default:
							break;
						}
					}

					return true;
				}
			}
		}
		return false;
	}

	// 指定した背景オブジェクトのオブジェクトアニメーション再生
	public static bool PlayAnimationSwingRight(int time, int level)
	{
		// Same flow as the left swing; only the clip number differs.
		if(level == 10)
		{
			return false;
		}

		int block_num = time * 10;
		int normal_num = block_num + 0;
		int animation_num = block_num + level;

		BgObj obj = FindBgObj((eBgID)animation_num, 0);
		if(obj != null)
		{
			// アニメーションの設定
			obj.m_Animation = obj.m_Obj.GetComponentInChildren<Animation>();
			GameObject anim_game_obj = obj.m_Animation != null ? obj.m_Animation.gameObject : null;
			if(obj.m_Animation != null)
			{
				GameObject.DestroyImmediate(obj.m_Animation);
				obj.m_Animation = anim_game_obj.AddComponent<Animation>();
				if(obj.m_Animation.clip == null)
				{
					// Right swings take the odd clip after the left one: level 3 gives clip 5.
					int num = (level - 1) * 2 + 1;
					obj.m_Animation.AddClip(SceneManager.GetBgAnimationClip(num), "anim" + "*" + num);
					obj.m_Animation.Play("anim" + "*" + num);

					SingletonMonoBehaviour<BackGroundManager>.Instance.m_AnimationPlaySec = 2.0f;

					if(SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec == 0)
					{
						switch(level)
						{
						case 1:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 2:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 3:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 4:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 5:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_2_5, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 6:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 7:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 8:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_6_8, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						case 9:
							SoundManager.PlaySE(SoundManager.eSE.KO_LEAF_LV_9, 0);
							SingletonMonoBehaviour<BackGroundManager>.Instance.m_SEPlaySec = 0.5f;
							break;
						default:
							break;
						}
					}

					return true;
				}
			}
		}
		return false;
	}

	// 指定した背景オブジェクトのオブジェクトアニメーション再生
	public static bool PlayAnimationSwingLeaf(int time, int level)
	{
		// Unlike the swings, there is no level 10 guard here and no sound is played.
		int block_num = time * 10;
		int normal_num = block_num + 0;
		int animation_num = block_num + level;

		BgObj obj = FindBgObj((eBgID)animation_num, 0);
		if(obj != null)
		{
			// アニメーションの設定
			obj.m_Animation = obj.m_Obj.GetComponentInChildren<Animation>();
			GameObject anim_game_obj = obj.m_Animation != null ? obj.m_Animation.gameObject : null;
			// Does nothing and returns false while a swing or an earlier leaf animation is still
			// counting down.
			if(obj.m_Animation != null && SingletonMonoBehaviour<BackGroundManager>.Instance.m_AnimationPlaySec == 0)
			{
				GameObject.DestroyImmediate(obj.m_Animation);
				obj.m_Animation = anim_game_obj.AddComponent<Animation>();
				if(obj.m_Animation.clip == null)
				{
					// Leaf clips share the even numbers of the left swing, except level 9, which
					// takes clip 18 instead of 16.
					int num = (level - 1) * 2;
					if(level == 9)
					{
						num = level * 2;
					}
					obj.m_Animation.AddClip(SceneManager.GetBgAnimationClip(num), "anim" + "*" + num);
					obj.m_Animation.Play("anim" + "*" + num);

					// Blocks the next leaf call for 1.5 seconds.
					SingletonMonoBehaviour<BackGroundManager>.Instance.m_AnimationPlaySec = 1.5f;

					return true;
				}
			}
		}
		return false;
	}

	// 指定した背景オブジェクトのオブジェクトアニメーション再生
	public static bool PlayAnimationRoom(int level)
	{
		// Levels 0 to 3 map to ROOM_LV0 to ROOM_LV3 (33 to 36) and level 4 to TREE_HOUSE (37).
		// level must stay below 5 to keep the ID inside m_BackGroundName.
		int animation_num = level + 33;	// Lvに合わせた部屋のＩＤから探す

		BgObj obj = FindBgObj((eBgID)animation_num, 0);
		if(obj != null)
		{
			// アニメーションの設定
			obj.m_Animation = obj.m_Obj.GetComponentInChildren<Animation>();
			GameObject anim_game_obj = obj.m_Animation != null ? obj.m_Animation.gameObject : null;
			if(obj.m_Animation != null)
			{
				GameObject.DestroyImmediate(obj.m_Animation);
				obj.m_Animation = anim_game_obj.AddComponent<Animation>();
				if(obj.m_Animation.clip == null)
				{
					// Every room level plays clip 19, looping. This method does not touch either
					// timer.
					int num = 19;
					obj.m_Animation.AddClip(SceneManager.GetBgAnimationClip(num), "anim" + "*" + num);
					obj.m_Animation.Play("anim" + "*" + num);
					obj.m_Animation.wrapMode = WrapMode.Loop;

					return true;
				}
			}
		}
		return false;
	}
	
	// シェーダー書き換え処理
	static void ChangeShader(GameObject game_obj)
	{
		// Only shadow casting and receiving change: both are switched off on every mesh and
		// skinned mesh renderer found under the object.
		MeshRenderer[] render = game_obj.GetComponentsInChildren<MeshRenderer>();
		for(int i = 0; i < render.Length; i++)
		{
            render[i].castShadows = false;	
			render[i].receiveShadows = false;
		}
		SkinnedMeshRenderer[] skin_render = game_obj.GetComponentsInChildren<SkinnedMeshRenderer>();
		for(int i = 0; i < skin_render.Length; i++)
		{
            skin_render[i].castShadows = false;
			skin_render[i].receiveShadows = false;
		}
	}

	/// <summary>
	/// Depth-first walk over the children of game_obj. A child whose name contains "bb_" supplies
	/// the accessory position, and one containing "np" is turned to face the camera and recorded in
	/// m_CharaInfo; neither kind is searched further. Any other child is searched recursively.
	/// Returns true when at least one such child was found at any depth.
	/// </summary>
	bool CheckBillBoardObj(GameObject game_obj, int change_num = 0)
	{
		bool is_find = false;

		Vector3 billboard_rot = CameraManager.GetCameraBillBoardRotation();
		if(null == game_obj)
		{
			return is_find;	
		}
		
		GameObject child;
		child = game_obj;
		foreach(Transform transform in game_obj.transform)
		{
			// If the enumerator yields a null entry, the previous child (or game_obj itself at the
			// start) is handled the same way, and the walk of this level stops.
			if(transform == null)
			{
				// ビルボードチェック
				if(child.name.Contains("bb_") == true)
				{
					m_AccessoryPos = child.transform.position;
				}
				else if(child.name.Contains("np") == true)
				{
					if(child.name.Contains("04") == true
					|| child.name.Contains("05") == true
					|| child.name.Contains("18") == true)
					{
						child.transform.rotation = Quaternion.Euler(billboard_rot.x + 270, billboard_rot.y, billboard_rot.z);
					}
					else
					{
						child.transform.rotation = Quaternion.Euler(billboard_rot.x, billboard_rot.y, billboard_rot.z);
					}
					Vector3 pos = child.transform.position;
					if(pos.y < -20.0f)
					{
						child.transform.position = new Vector3(child.transform.position.x, -20, child.transform.position.z);
					}
					m_CharaInfo.Add(new CharaInfo(child.name, child.transform.position));
				}
				break;
			}
			child = transform.gameObject;

			// ビルボードチェック
			if(child.name.Contains("bb_") == true)
			{
				// When several "bb_" children exist, the last one visited sets the accessory
				// position.
				m_AccessoryPos = child.transform.position;
				if(is_find == false)
				{
					is_find = true;
				}
			}
			else if(child.name.Contains("np") == true)
			{
				// Names containing "04", "05" or "18" get an extra 270 degrees on x; all others
				// take the billboard angles as they are.
				if(child.name.Contains("04") == true
				|| child.name.Contains("05") == true
				|| child.name.Contains("18") == true)
				{
					child.transform.rotation = Quaternion.Euler(billboard_rot.x + 270, billboard_rot.y, billboard_rot.z);
				}
				else
				{
					child.transform.rotation = Quaternion.Euler(billboard_rot.x, billboard_rot.y, billboard_rot.z);
				}

				Vector3 pos = child.transform.position;
				// Characters are kept no lower than y = -20, and the recorded position is the one
				// after this clamp.
				if(pos.y < -20.0f)
				{
					child.transform.position = new Vector3(child.transform.position.x, -20, child.transform.position.z);
				}
				m_CharaInfo.Add(new CharaInfo(child.name, child.transform.position));
				if(is_find == false)
				{
					is_find = true;
				}
			}
			else
			{
				bool result = CheckBillBoardObj(child, change_num);
				if(is_find == false)
				{
					is_find = result;
				}
			}
		}
		return is_find;
	}

	public static List<CharaInfo> GetBillBoardInfo()
	{
		// Returns the live field, which Update empties and refills every frame.
		return SingletonMonoBehaviour<BackGroundManager>.Instance.m_CharaInfo;
	}
}
