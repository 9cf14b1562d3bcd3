/*
 * Snapshots the running scene into the save record and rebuilds the saved creatures from it.
 * UpdateSaveData copies the camera, the live creatures, the pending spawns, the tanks and the
 * falls from CharacterManager, CameraManager and the SceneManager lists into Instance.m_SaveData.
 * Each group is stored as parallel arrays under a count field, and the count is what readers loop
 * over. MakeGrowGalviro walks the grow_galviro arrays and recreates each creature through
 * CharacterManager and ItemManager. It numbers the creatures with the per-id counters in
 * Instance.m_CharacterNum, so those counters must hold the next free serial for each id before it
 * runs.
 */
using UnityEngine;
using System.Runtime.Remoting.Messaging;
using LitJson;
using mupa;

//----------------------------------------------------------------
//! Scene管理クラス
//----------------------------------------------------------------
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	//----------------------------------------------------------------
	//! セーブデータを更新
	//----------------------------------------------------------------
	private static bool UpdateSaveData(bool enable=true)
	{
		// When called with false, nothing in the save record is touched, m_EnableSave is left
		// alone and the result is false.
		if (! enable)		return false;
		// A record whose version differs from c_SaveVersion is never overwritten. The method
		// returns false, and m_EnableSave stays as it was.
		if (Instance.m_SaveData.version != c_SaveVersion)	return false;

		// The look-at point is split into three floats so the record holds only plain numbers.
		// Each component calls GetCameraLookAt again.
		Instance.m_SaveData.cam_look_at_x = CameraManager.GetCameraLookAt().x;
		Instance.m_SaveData.cam_look_at_y = CameraManager.GetCameraLookAt().y;
		Instance.m_SaveData.cam_look_at_z = CameraManager.GetCameraLookAt().z;
		// The distance and the three rotation components go beside the look-at point, so they can
		// be read back as a Vector3 and a float.
		Instance.m_SaveData.cam_distance = CameraManager.GetCameraDistance();
		Instance.m_SaveData.cam_rotate_x = CameraManager.GetCameraRotate().x;
		Instance.m_SaveData.cam_rotate_y = CameraManager.GetCameraRotate().y;
		Instance.m_SaveData.cam_rotate_z = CameraManager.GetCameraRotate().z;

		// The live count sizes every grow_galviro array below. Only live slots are written, so the
		// count and the array lengths agree.
		Instance.m_SaveData.grow_galviro_num = CharacterManager.GetLiveNum();
		// With no live creatures, grow_galviro_num is 0 and the arrays from the previous save are
		// not reallocated. Readers that loop up to the count never reach them.
		if (Instance.m_SaveData.grow_galviro_num > 0)
		{
			// Fresh arrays on every save make each length exactly the current live count.
			Instance.m_SaveData.grow_galviro_point_index = new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_id = new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_x = new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_y = new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_position_z = new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_scale = new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_state = new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_hp = new float[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_warp_ticks = new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_warp_tap_num = new int[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_escape_ticks = new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_born_ticks = new long[Instance.m_SaveData.grow_galviro_num];
			Instance.m_SaveData.grow_galviro_found_ticks = new long[Instance.m_SaveData.grow_galviro_num];

			// save_index counts only written entries, while chara_index walks every slot,
			// including dead ones. Example: with slots 0 to 4 and slots 1 and 3 dead, slots 0, 2
			// and 4 land in entries 0, 1 and 2.
			int	save_index = 0;
			for (int chara_index=0; chara_index < CharacterManager.GetCharaNum(); chara_index++)
			{
				if (! CharacterManager.IsLive(chara_index))	continue;

				// The id is written first because the warp branch below reads it back from the
				// array to choose the point set.
				Instance.m_SaveData.grow_galviro_id[save_index] = CharacterManager.GetId(chara_index);
				// Only the x scale is kept. MakeGrowGalviro applies it to both x and y on restore.
				Instance.m_SaveData.grow_galviro_scale[save_index] = CharacterManager.GetScale(chara_index).x;

				//保存時にワープ中の場合は移動先登録にする
				if (CharacterManager.GetState(chara_index) == CharacterManager.eState.WarpOut)
				{
					// The destination comes from CheckGeneratePoint, which gets the creature's
					// current point index and save_index + 1. Its result minus one is used both to
					// fetch the position and as the stored point index. A result of 5 therefore
					// stores point 4 and that point's coordinates.
					int warp_index = CheckGeneratePoint((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], CharacterManager.GetPointIndex(chara_index), save_index+1);
					Vector3	warp_position = GetGeneratePoint((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], warp_index-1);
					Instance.m_SaveData.grow_galviro_point_index[save_index] = warp_index-1;
					Instance.m_SaveData.grow_galviro_position_x[save_index] = warp_position.x;
					Instance.m_SaveData.grow_galviro_position_y[save_index] = warp_position.y;
					Instance.m_SaveData.grow_galviro_position_z[save_index] = warp_position.z;
				}
				else
				{
					// In every other state, the current point index and world position are stored
					// unchanged.
					Instance.m_SaveData.grow_galviro_point_index[save_index] = CharacterManager.GetPointIndex(chara_index);
					Instance.m_SaveData.grow_galviro_position_x[save_index] = CharacterManager.GetPosition(chara_index).x;
					Instance.m_SaveData.grow_galviro_position_y[save_index] = CharacterManager.GetPosition(chara_index).y;
					Instance.m_SaveData.grow_galviro_position_z[save_index] = CharacterManager.GetPosition(chara_index).z;
				}
				// The state is stored as its raw int. A creature caught in WarpOut keeps that
				// state, but its saved position is the destination. On restore that state falls
				// into the default case and the creature comes back Live there.
				Instance.m_SaveData.grow_galviro_state[save_index] = (int)CharacterManager.GetState(chara_index);
				Instance.m_SaveData.grow_galviro_hp[save_index] = CharacterManager.GetHp(chara_index);
				// The warp, escape, born and found tick values and the tap count are copied as
				// they are, for the matching setters in MakeGrowGalviro.
				Instance.m_SaveData.grow_galviro_warp_ticks[save_index] = CharacterManager.GetWarpTicks(chara_index);
				Instance.m_SaveData.grow_galviro_warp_tap_num[save_index] = CharacterManager.GetWarpTapNum(chara_index);
				Instance.m_SaveData.grow_galviro_escape_ticks[save_index] = CharacterManager.GetEscapeTicks(chara_index);
				Instance.m_SaveData.grow_galviro_born_ticks[save_index] = CharacterManager.GetBornTicks(chara_index);
				Instance.m_SaveData.grow_galviro_found_ticks[save_index] = CharacterManager.GetFoundTicks(chara_index);

				save_index++;
				if (save_index > Instance.m_SaveData.grow_galviro_num)	break;
			}
		}

		// The count is reset first, so a null or empty generate list saves zero pending spawns and
		// the older wait arrays are ignored.
		Instance.m_SaveData.wait_galviro_num = 0;
		if (Instance.m_GenerateData != null && Instance.m_GenerateData.Count > 0)
		{
			// Each pending spawn in m_GenerateData maps one to one onto an entry of the wait
			// arrays, in list order.
			Instance.m_SaveData.wait_galviro_num = Instance.m_GenerateData.Count;
			
			Instance.m_SaveData.wait_galviro_point_index = new int[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_id = new int[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_x = new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_y = new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_position_z = new float[Instance.m_SaveData.wait_galviro_num];
			Instance.m_SaveData.wait_galviro_appearance_sec = new float[Instance.m_SaveData.wait_galviro_num];

			for (int save_index=0; save_index < Instance.m_GenerateData.Count; save_index++)
			{
				Instance.m_SaveData.wait_galviro_point_index[save_index] = Instance.m_GenerateData[save_index].m_PointIndex;
				Instance.m_SaveData.wait_galviro_id[save_index] = Instance.m_GenerateData[save_index].m_CharacterId;
				// The saved position already includes the random offset. Example: m_Position.x 10
				// and m_PositionFluctuation.x −1.5 store 8.5, so a reload spawns at the same spot.
				Instance.m_SaveData.wait_galviro_position_x[save_index] = Instance.m_GenerateData[save_index].m_Position.x + Instance.m_GenerateData[save_index].m_PositionFluctuation.x;
				Instance.m_SaveData.wait_galviro_position_y[save_index] = Instance.m_GenerateData[save_index].m_Position.y + Instance.m_GenerateData[save_index].m_PositionFluctuation.y;
				Instance.m_SaveData.wait_galviro_position_z[save_index] = Instance.m_GenerateData[save_index].m_Position.z + Instance.m_GenerateData[save_index].m_PositionFluctuation.z;
				// The appearance time is copied unchanged.
				Instance.m_SaveData.wait_galviro_appearance_sec[save_index] = Instance.m_GenerateData[save_index].m_AppearanceSec;
			}
		}
		
		//タンク関連
		Instance.m_SaveData.tank_num = 0;
		// Tanks follow the same pattern: the count is reset to 0, and arrays are built only for a
		// non-empty list.
		if(Instance.m_TankData != null && Instance.m_TankData.Count > 0)
		{
			// tank_num is a byte field, so the list count is narrowed to fit it, and the three
			// tank arrays use that narrowed length.
			Instance.m_SaveData.tank_num = (byte)Instance.m_TankData.Count;
			
			Instance.m_SaveData.tank_type = new byte[Instance.m_SaveData.tank_num];
			Instance.m_SaveData.tank_start_ticks = new long[Instance.m_SaveData.tank_num];
			Instance.m_SaveData.tank_end_ticks = new long[Instance.m_SaveData.tank_num];
			
			for(int start_index = 0 ; start_index < Instance.m_TankData.Count ; ++start_index)
			{
				// The tank type is stored as a byte together with its start and end ticks.
				Instance.m_SaveData.tank_type[start_index]		= (byte)Instance.m_TankData[start_index].m_Type;
				Instance.m_SaveData.tank_start_ticks[start_index]	= Instance.m_TankData[start_index].m_StartTicks;
				Instance.m_SaveData.tank_end_ticks[start_index]	= Instance.m_TankData[start_index].m_EndTicks;
			}
		}
		
		//滝関連
		Instance.m_SaveData.fall_num = 0;
		// Falls are reset to 0 and filled only when m_FallData has entries.
		if(Instance.m_FallData != null && Instance.m_FallData.Count > 0)
		{
			Instance.m_SaveData.fall_num = Instance.m_FallData.Count;
			
			Instance.m_SaveData.fall_start_insect_pest_ticks = new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_start_ticks = new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_one_ticks= new long[Instance.m_SaveData.fall_num];
			Instance.m_SaveData.fall_point_num = new int[Instance.m_SaveData.fall_num];
			// fall_point_index is jagged. Each fall gets its own row sized by its own point count,
			// recorded in fall_point_num.
			Instance.m_SaveData.fall_point_index = new int[Instance.m_SaveData.fall_num][];
			
			for(int start_index = 0 ; start_index < Instance.m_FallData.Count; ++start_index)
			{
				Instance.m_SaveData.fall_start_insect_pest_ticks[start_index]	= Instance.m_FallData[start_index].m_StartInsectTicks;
				Instance.m_SaveData.fall_start_ticks[start_index]	= Instance.m_FallData[start_index].m_StartTicks;
				Instance.m_SaveData.fall_one_ticks[start_index]	= Instance.m_FallData[start_index].m_OneTicks;
				Instance.m_SaveData.fall_point_num[start_index]	= Instance.m_FallData[start_index].m_FallPoint.Count;
				// An empty m_FallPoint gives a zero-length row, and the inner loop then writes
				// nothing.
				Instance.m_SaveData.fall_point_index[start_index] = new int[Instance.m_SaveData.fall_point_num[start_index]];
				
				for(int point_index = 0 ; point_index < Instance.m_FallData[start_index].m_FallPoint.Count ; ++point_index)
				{
					// Only each fall point's index is saved, not the point object.
					Instance.m_SaveData.fall_point_index[start_index][point_index] = Instance.m_FallData[start_index].m_FallPoint[point_index].m_PointIndex;
				}
			}
		}
		
		// The save-enable flag is raised only on this completed path.
		Instance.m_EnableSave = true;

		// True means m_SaveData now reflects the current scene.
		return true;
	}

	//----------------------------------------------------------------
	//! 成長済みコダマのキャラクター生成
	//----------------------------------------------------------------
	private static void MakeGrowGalviro()
	{
		// Runs grow_galviro_num times, so every per-creature array in the save data must hold at
		// least that many entries.
		for (int save_index=0; save_index < Instance.m_SaveData.grow_galviro_num; save_index++)
		{
			// Creatures with the Galviro id skip the state switch and always come back as Live and
			// idle.
			if (Instance.m_SaveData.grow_galviro_id[save_index] != (int)CharacterManager.eCharaID.Galviro)
			{
				// Any saved state other than Twincle rebuilds a full character from the saved
				// values. Twincle rebuilds the sparkle form below.
				if (Instance.m_SaveData.grow_galviro_state[save_index] != (int)CharacterManager.eState.Twincle)
				{
					// The id and the current m_CharacterNum value for that id together address the
					// new character. Every setter that follows uses the same pair.
					CharacterManager.MakeCharacter((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], true);
					CharacterManager.SetPosition((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_position_x[save_index], Instance.m_SaveData.grow_galviro_position_y[save_index], Instance.m_SaveData.grow_galviro_position_z[save_index]);
					// The saved scale is used for x and y, and z is fixed at 1.
					CharacterManager.SetScale((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_scale[save_index], Instance.m_SaveData.grow_galviro_scale[save_index], 1.0f, true);
					CharacterManager.SetBillBoard((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], true);
					// Hp, warp ticks, tap count, escape, born and found ticks are put back exactly
					// as UpdateSaveData read them.
					CharacterManager.SetHp((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_hp[save_index]);
					CharacterManager.SetWarpTicks((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_warp_ticks[save_index]);
					CharacterManager.SetWarptapNum((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_warp_tap_num[save_index]);
					CharacterManager.SetEscapeTicks((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_escape_ticks[save_index]);
					CharacterManager.SetBornTicks((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_born_ticks[save_index]);
					CharacterManager.SetFoundTicks((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_found_ticks[save_index]);
					// A creature saved mid-arrival, in WarpIn, Recieve or StandbyLive, restarts in
					// Born with the TOUJOU animation. Every other state becomes Live with TAIKI.
					switch((CharacterManager.eState)Instance.m_SaveData.grow_galviro_state[save_index])
					{
						case CharacterManager.eState.WarpIn:
						case CharacterManager.eState.Recieve:
						case CharacterManager.eState.StandbyLive:
							// The GetUVAnimScriptDataTop result is passed with false as the last
							// flag, the same as in the other PlayAnimation calls in this method.
							CharacterManager.SetState((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eState.Born);
							CharacterManager.PlayAnimation((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop(), false);
							break;
						default:
							// This case also covers WarpOut. Such an entry was saved at its
							// destination point, so it reappears there and idles.
							CharacterManager.SetState((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eState.Live);
							CharacterManager.PlayAnimation((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
							break;
					}
				}
				else
				{
					// The per-id tuning record supplies the sparkle scale and lifetime used below.
					GalviroInfo.BODY	galviro = CharacterManager.GetGalviroInfo((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index]);

					// The saved found ticks are passed to MakeCharacterTwincle.
					long ticks = Instance.m_SaveData.grow_galviro_found_ticks[save_index];
					
					//ティンクル中コダマ化
					CharacterManager.MakeCharacterTwincle((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], ticks);
					CharacterManager.SetPosition((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_position_x[save_index], Instance.m_SaveData.grow_galviro_position_y[save_index], Instance.m_SaveData.grow_galviro_position_z[save_index]);
					// The sparkle form always uses unit scale, and the saved scale is ignored.
					CharacterManager.SetScale((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], 1.0f, 1.0f, 1.0f, true);
					CharacterManager.SetBillBoard((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], true);
					
					// Each sparkle effect gets its own id: the character id times
					// c_PresentationGalviroPoint, plus the per-id count. Ids stay distinct only
					// while that count stays below c_PresentationGalviroPoint.
					int presentation_galviro_id = Instance.m_SaveData.grow_galviro_id[save_index]*c_PresentationGalviroPoint + Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]];
					// The sparkle effect is created under the combined id computed above.
					ItemManager.MakeItem(ItemManager.eItemID.EF05_TWINCLE, presentation_galviro_id, true);
					// The effect sits 5 units above the creature's saved position.
					ItemManager.SetPosition(ItemManager.eItemID.EF05_TWINCLE, presentation_galviro_id, Instance.m_SaveData.grow_galviro_position_x[save_index], Instance.m_SaveData.grow_galviro_position_y[save_index] + 5.0f, Instance.m_SaveData.grow_galviro_position_z[save_index]);
					// The x and y scale come from m_TwincleScale, and z is fixed at 1.
					ItemManager.SetScale(ItemManager.eItemID.EF05_TWINCLE, presentation_galviro_id, galviro.m_TwincleScale, galviro.m_TwincleScale, 1.0f);
					ItemManager.SetBillBoard(ItemManager.eItemID.EF05_TWINCLE, presentation_galviro_id, true);
					
					// Lifetime is the base seconds plus a random amount from MathManager.Rand(0,
					// fluctuation). Example: a base of 4, a fluctuation of 2 and a random draw of
					// 0.5 give 4.5 seconds.
					float lifeTimeSec = (float)galviro.m_TwincleLifeSec + MathManager.Rand(0.0f, galviro.m_TwincleLifeSecFluctuation);
					// The computed lifetime is applied as the effect's particle start lifetime.
					ItemManager.SetParticleSystemStartLifeTime(ItemManager.eItemID.EF05_TWINCLE, presentation_galviro_id, lifeTimeSec);
				}
				// Both non-Galviro branches restore the saved point index after the character
				// exists.
				CharacterManager.SetPointIndex((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_point_index[save_index]);
			}
			else
			{
				// The Galviro is set to Live before its point index and idle animation are applied.
				CharacterManager.MakeCharacter((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], true);
				// The saved position, x/y scale and billboarding are applied as in the normal
				// branch. Hp and the tick values are not restored for this id.
				CharacterManager.SetPosition((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_position_x[save_index], Instance.m_SaveData.grow_galviro_position_y[save_index], Instance.m_SaveData.grow_galviro_position_z[save_index]);
				CharacterManager.SetScale((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_scale[save_index], Instance.m_SaveData.grow_galviro_scale[save_index], 1.0f, true);
				CharacterManager.SetBillBoard((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], true);
				// The Galviro is set to Live before its point index and idle animation are
				// applied.
				CharacterManager.SetState((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eState.Live);
				CharacterManager.SetPointIndex((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], Instance.m_SaveData.grow_galviro_point_index[save_index]);
				CharacterManager.PlayAnimation((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]], CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop(), false);
			}

			if (CharacterManager.CheckPointIndex((CharacterManager.eCharaID)Instance.m_SaveData.grow_galviro_id[save_index], Instance.m_SaveData.grow_galviro_point_index[save_index]))
			{
			}

			// The per-id serial advances only after every call for this entry, so each restored
			// creature of one id gets the next number. Example: two entries with id 3 and
			// m_CharacterNum[3] at 0 become serials 0 and 1, and the counter ends at 2.
			Instance.m_CharacterNum[Instance.m_SaveData.grow_galviro_id[save_index]] ++;
		}
	}
	
};
