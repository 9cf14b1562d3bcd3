/*
 * Static and instance helpers on the singleton scene controller, nearly all of which read and
 * write the shared Instance state and Instance.m_SaveData, so their changes persist with that save
 * data. They cover several areas: unlocking shop items from collection counts and bonsai level,
 * reloading the play-script package, collecting notes (which lowers reserved points and steps a
 * musical scale that picks the touch sound), ad pacing, galviro level-ups and per-level "new"
 * flags, the complete effect and the exit confirmation. PlayLoadFromBin swaps in a fresh file pack
 * before PlayScriptInit reads from it, so the two must run in that order. GalviroPlayNew sets the
 * same range of flags that IsGalviroPlayNew tests. AppliExit is a small state machine that
 * m_AppliExit advances by one step per call.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	static private void CheckItemUnlockCondition()
	{
		// Each item has up to two unlock ids. Bit 0 of enable_item records that the first
		// condition was met and bit 1 the second. These bits are only ever OR-ed in here, so a
		// condition that was met once stays recorded even if the save data later falls below it.
		for(byte i = 0; i < Instance.m_SaveData.exist_item_num; ++i )
		{
			byte[] unlock_id = new byte[2];
			{
				unlock_id[0] = Instance.m_ItemInfo[i].m_UnlockId1;
				unlock_id[1] = Instance.m_ItemInfo[i].m_UnlockId2;
			}

			for(int j = 0; j < 2; ++j )
			{
				// Ids 1 to 30 are book numbers and are met once at least one of that galviro has
				// been collected. Ids 31 to 39 are met by bonsai level. Id 0 and any other value
				// never set a bit.
				switch( unlock_id[j] )
				{
				case 1:		// レッドアビス（ワルガキ）
				case 2:		// ヨシキリ（テツ）		
				case 3:		// ペイルブラウン（ヤヨイ）
				case 4:		// ダークレッドブラウン（ジイ）
				case 5:		// ライトゴールドブラウン（モンペイ）
				case 6:		// ダークゴールドブラウン（ノッポ）
				case 7:		// 緑
				case 8:		// 薄緑
				case 9:		// ダークバイオレット（ゲジ）
				case 10:	// 白
				case 11:	// コパージュ（オカッパ）
				case 12:	// マンサード（ムク）
				case 13:	// 浅黄（チビ）
				case 14:	// 黒（クロ）
				case 15:	// 深緑（ガクランの上）
				case 16:	// 白（肌）（ガクランズボン）
				case 17:	// びわ（ハレギ）
				case 18:	// 根岸（モンペ）
				case 19:	// 金青竹（ボロウデン）
				case 20:	// とき
				case 21:	// ローズグレー（ババシャツ）
				case 22:	// トパーズ（ハテナ）
				case 23:	// フロラルホワイト（イト）
				case 24:	// エンジ（ハラマキ）
				case 25:	// ヘイゼルナッツ（マメデッチ）
				case 26:	// ダークブラウン（カミノケ）
				case 27:	// ペイルピンク（バンソウコ）
				case 28:	// ハモンドブラウン（メガネテアテ）
				case 29:	// ビトンブラウン（ケサボウズ）
				case 30:	// クリーム色
					// The book number is mapped to a character id, and the condition counts as met
					// once at least one of that character has been collected.
					if( Instance.m_SaveData.get_galviro_num[GetCharIdFromBookNumber(unlock_id[j])] > 0 )
					{
						// The shift gives 0x01 when j is 0 and 0x02 when j is 1, matching the two
						// bits tested further down.
						Instance.m_SaveData.enable_item[i] |= (byte)(0x01 << j);
					}
					break;

				case 31:	// INFO_HONEY_1
				case 32:	// INFO_HONEY_2
				case 33:	// INFO_HONEY_3
				case 34:	// INFO_HONEY_4
				case 35:	// INFO_HONEY_5
				case 36:	// INFO_HONEY_6
				case 37:	// INFO_HONEY_7
				case 38:	// INFO_HONEY_8
				case 39:	// INFO_HONEY_9
					// The id minus 30 is the bonsai level required. For example, id 33 needs
					// bonsai_level 3 or higher, and id 39 needs level 9.
					if( Instance.m_SaveData.bonsai_level >= (unlock_id[j] - 30) )
					{
						Instance.m_SaveData.enable_item[i] |= (byte)(0x01 << j);
					}
					break;

				default:
					break;
				}
			}

			
			// An item unlocks only when it is buyable, has a first condition, has bit 0 set and,
			// if a second condition exists, also has bit 1 set. Items with unlock id 0 are never
			// unlocked here.
			bool is_unlock = true;
			{
				// 非購入のアイテム、はじめから持っているアイテム
				if( Instance.m_ItemInfo[i].m_Buy == 0 || unlock_id[0] == 0 )
				{
					is_unlock = false;
				}
				// 条件の完了フラグ
				else if( (Instance.m_SaveData.enable_item[i] & 0x01) == 0 )
				{
					is_unlock = false;
				}
				else if( unlock_id[1] > 0 && (Instance.m_SaveData.enable_item[i] & 0x02) == 0 )
				{
					is_unlock = false;
				}
			}

			// m_UnlockItem_ID is one-based, with 0 meaning no prerequisite. ID 5, for example,
			// requires get_item_num[4] to be above zero.
			if( (Instance.m_ItemInfo[i].m_UnlockItem_ID > 0) && (Instance.m_SaveData.get_item_num[Instance.m_ItemInfo[i].m_UnlockItem_ID - 1] == 0) )
			{
				is_unlock = false;
			}

			// 解除
			if( is_unlock )
			{
				// Bits 0 and 2 are OR-ed in, so every other item_state bit is kept. This runs on
				// each call in which all the conditions hold.
				Instance.m_SaveData.item_state[i] |= (1 << 0);	// 所持
				Instance.m_SaveData.item_state[i] |= (1 << 2);	// NEW
			}
		}
	}
		
	static public bool PlayScriptInit( string folder = "/Bin/" )
	{
		//プレイスクリプトバイナリ読み込み

		Instance.m_PlayScriptData = FilePackManager.GetSeparateData( "play_script.bin" );

		
		// The pack data for the script is read first, then the PlayInfo table is read from the
		// given folder. If the table is missing or its header ID does not match, the method
		// returns false before m_PlayScript is rebuilt.
		BinaryManager<PlayInfo.BODY> play_info = new BinaryManager<PlayInfo.BODY>( PlayInfo.FILENAME, true, folder );
		if( play_info != null )
		{
			if( play_info.CheckHeaderID( PlayInfo.ID ) == true )
			{
				play_info.Read( 0 );

				Instance.m_PlayMax = play_info.GetDataNum();
				Instance.m_PlayInfo = new PlayInfo.BODY[ Instance.m_PlayMax ];
				// m_PlayID is clamped to half the table size minus one. For example, with
				// m_PlayMax 10 any ID above 4 becomes 4.
				if( Instance.m_PlayID > (Instance.m_PlayMax / 2 - 1) )
				{
					Instance.m_PlayID = ( (Instance.m_PlayMax / 2) - 1);
				}
				for( int i = 0; i < Instance.m_PlayMax; ++i )
				{
					Instance.m_PlayInfo[i] = play_info.GetData( i );
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		play_info = null;		

		// The manager is built from the raw script bytes read at the start, and only after the
		// PlayInfo table has loaded successfully.
		Instance.m_PlayScript = new PlayScriptManager();
		Instance.m_PlayScript.Init( Instance.m_PlayScriptData );

		return true;
	}

	static public bool PlayLoadFromBin()
	{
		// Nothing happens unless the sub-state is 2 or lower; in any other sub-state the call
		// returns false with no side effects.
		if( Instance.m_StateManager.GetSubState() <= 2 )
		{
			// The stored copy is deleted first so that the read below takes the package from
			// streamingAssets.
			FileManager.DeleteFsData( FileManager.eFolderR.Bin, "file.pkd" );

			if( FileManager.Read( FileManager.eAppPath.streamingAssets, FileManager.eFolderR.Bin, "file.pkd" ) == false )
			{
				// A failed read sends the flow to the Title scene and sets the sub-state to 9999.
				Instance.m_NextScene = eSceneState.Title;
				Instance.m_StateManager.SetSubState( 9999 );
				return false;
			}

			// The old pack is finalized before the new data is installed, so PlayScriptInit reads
			// play_script.bin from the new pack.
			FilePackManager.FinalizeEx();

			FilePackManager.Initialize( FileManager.GetBinData( FileManager.eFolderR.Bin, "file.pkd" ) );

			if( PlayScriptInit() == false )
			{
				return false;
			}

			// These resets happen only when loading succeeded.
			Instance.m_ResultPlayLoadTime = 0.5f;
			Instance.m_ReadLocationPlayScript = 0;
			return true;
        }
		return false;
	}

	//性別あり曲は、固定で(男:0, 女:1)
	static public int GetPlaySex()
	{
		return Instance.m_PlaySex;
	}

	static public int GetSkipAdvertisingTime()
	{
		// This fixed 10 is the number of seconds SkipAdvertising shifts the timer by.
		return 10;
	}
	static public void SkipAdvertising()
	{
		// Bit 2 of this save field marks the skip as used, and EnableSkipAdvertising reports true
		// only while that bit is clear.
		Instance.m_SaveData.butterfly_net_capture_num |= (0x1 << 2);

		// Moving the start ticks back by 10 seconds makes any time measured from spuit_start_ticks
		// count 10 seconds more.
		Instance.m_SaveData.spuit_start_ticks  -= MathManager.ConvHHMMSS2Ticks( 0, 0, GetSkipAdvertisingTime() );
	}
	static public bool EnableSkipAdvertising()
	{
		if( (Instance.m_SaveData.butterfly_net_capture_num & (0x1 << 2)) == 0 )
		{
			return true;
		}
		return false;
	}

	static public int GetAppearGalviroTime()
	{
		return (int)MathManager.RoundUp( Instance.m_AppearGalviroTime );
	}
	static public int GetAppearGalviroMax()
	{
		return Instance.m_GenGalviroTotalMax;
	}
	static public int GetAppearGalviroNum()
	{
		// The count includes both galviro already on the tree and those still queued to be
		// generated.
		return ( CharacterManager.GetGalviroNum() + GetGenerateGalviroNum() );
	}

	static public bool IsNewAppearGalviro()
	{
		// The loop returns true at the first live character, other than BOCCHAN, whose collected
		// count is still zero, and returns false if there is none.
		for( int i = 0; i < CharacterManager.GetCharaNum(); ++i )
		{
			if( CharacterManager.IsLive( i ) == false )
			{
				continue;
			}

			if( CharacterManager.GetId( i ) == (int)CharacterManager.eCharaID.BOCCHAN )
			{
				continue;
			}
			
			if( Instance.m_SaveData.get_galviro_num[ CharacterManager.GetId( i ) ] == 0 )
			{
				return true;
			}
		}
		return false;
	}

	//	DPIの影響を除いた画面サイズの倍率
	static public void CalcScreenRate( ref float rate_width, ref float rate_height )
	{
		// Both rates start at 1.0, and a DPI of 0 keeps them there.
		rate_width = 1.0f;
		rate_height = 1.0f;

		// Nexus7,5,iPad2
		if( Instance.m_ScreenDPI == 0 )
		{
			rate_width = 1.0f;
			rate_height = 1.0f;
		}
		// xPERIA
		else 
		{
			//基準の「160」
			float dpirate = Instance.m_ScreenDPI / 160.0f;
			// Dividing by DPI/160 gives a size at 160 DPI. For example, at DPI 320 a 1280x720
			// screen becomes 640x360. rate_width is then 640 / m_FixHeight and rate_height is 360
			// / m_FixWidth.
			float swidth = (float)Screen.width / dpirate;
			float sheight = (float)Screen.height / dpirate;

			rate_width = swidth / Instance.m_FixHeight;
			rate_height = sheight / Instance.m_FixWidth;
		}
	}
	
	void OnpuMake( RaycastHit[] hit_all )
	{
		{
			int r = 10 + MathManager.Rand( 7 );
			r = 0;

			// The galviro position comes from the collider stored in m_HitInfo[0], while the
			// effect position below comes from hit_all[0].
			Vector3 galviroPos = CharacterManager.FindGameIdPosition( m_HitInfo[0].m_Collider.GetInstanceID() );
			ItemManager.MakeItem( (ItemManager.eItemID)r , m_LockOnIndex );
			// X and Z of the hit point are negated before being passed to the item position.
			ItemManager.SetPosition( (ItemManager.eItemID)r, m_LockOnIndex,	-hit_all[0].point.x, hit_all[0].point.y, -hit_all[0].point.z );
			ItemManager.SetScale( (ItemManager.eItemID)r, m_LockOnIndex, 0.5f, 0.5f, 1.0f );
			ItemManager.SetParticleSystemLoop( (ItemManager.eItemID)r, m_LockOnIndex, false );

			// x ends in the range -2 to 2, and y is drawn between -9 and -10, so the heart is
			// placed with a random sideways offset.
			float x = MathManager.Rand( 0.0f, 4.0f );
			x -= 2.0f;
			float y = MathManager.Rand( -9.0f, -10.0f );
			Vector3 heartvec = new Vector3( x, y, -2.0f );
			Vector3 result;
			Quaternion camera = CameraManager.GetCameraRotation();
			// The offset is rotated by the camera rotation and then subtracted from the position.
			// The heart's height uses the hit point's y, not the galviro's.
			result = camera * heartvec;
			ItemManager.MakeItem( ItemManager.eItemID.EF11_HEART, m_LockOnIndex );
			ItemManager.SetPosition( ItemManager.eItemID.EF11_HEART, m_LockOnIndex, galviroPos.x - result.x, hit_all[0].point.y - result.y, galviroPos.z - result.z );
			ItemManager.SetScale( ItemManager.eItemID.EF11_HEART, m_LockOnIndex, 2.0f, 2.0f, 1.0f );
		}
	}
		
	void GetNoteMode( TapManager.TOUCH touch, GalviroInfo.BODY kib )
	{
		// Only a single touch that has just begun or is moving is tested, against layer 10 only,
		// and only colliders tagged "ColliNote" count as a note.
		if( touch.num == 1 )
		{
			if( touch.info[0].phase == TouchPhase.Began || touch.info[0].phase == TouchPhase.Moved )
			{
				Ray ray = TextCameraManager.CalcRay( touch.info[0].position.x, touch.info[0].position.y );

				RaycastHit hit = new RaycastHit();
				int layerMask = 1 << 10;
				if( Physics.Raycast( ray.origin, ray.direction, out hit, Mathf.Infinity, layerMask ) == true )
				{
					if( hit.collider.tag == "ColliNote" )
					{
						GetNote( hit, kib );
					}
				}
			}
		}
	}
		
	void GetNote( RaycastHit hit, GalviroInfo.BODY kib )
	{
		int reserve_point = 0;
		int col_id = hit.collider.GetInstanceID();
		// ItemManager.GetNote returns true when the note is taken and fills reserve_point. The
		// reserve is then lowered and floored at zero; for example, a reserve of 5 minus 8 becomes
		// 0.
		if( ItemManager.GetNote( kib.m_Galviro_ID, col_id, ref reserve_point ) == true )
		{
			//気を付けるポイント
			Instance.m_SaveData.reserve_galviro_point -= reserve_point;
			if( Instance.m_SaveData.reserve_galviro_point < 0 )
			{
				Instance.m_SaveData.reserve_galviro_point = 0;
			}

			int se_id = (int)SoundManager.eSE.KO_TOUCH_01;
			// A scale from 0 to 7 selects the sound that many enum steps after KO_TOUCH_01, so
			// there are eight consecutive touch sounds.
			if( GetMusicScale() >= 0 && GetMusicScale() <= 7 )
			{
				se_id += GetMusicScale();
				SoundManager.PlaySE( (SoundManager.eSE)se_id, 1, 1.0f );
			}

			if( Instance.m_IsPlusMusicalScale == true )
			{
				// The scale wraps at the ends. Going up, 6.5 plus 1.0 gives 7.5, which resets to
				// 0. Going down, anything below 0 jumps to 7.
				Instance.m_MusicalScale += Instance.m_AddMusicalScale;
				if( Instance.m_MusicalScale > 7.0f )
				{
					Instance.m_MusicalScale = 0.0f;
				}
			}
			else
			{
				Instance.m_MusicalScale -= Instance.m_AddMusicalScale;
				if( Instance.m_MusicalScale < 0.0f )
				{
					Instance.m_MusicalScale = 7.0f;
				}
			}

			// The note interval is taken from the galviro's info each time a note is collected.
			m_GetNoteInterval = kib.m_GetNoteInterval;
		}
	}

	static public void GetNote( int col_id )
	{
		int reserve_point = 0;
		// This variant uses the galviro stored in m_GalviroObtainID. It plays at most one touch
		// sound while m_IsOnpuSeFlg stays set, and it does not move the musical scale.
		if( ItemManager.GetNote( Instance.m_GalviroObtainID, col_id, ref reserve_point ) == true )
		{
			//気を付けるポイント
			Instance.m_SaveData.reserve_galviro_point -= reserve_point;
			if( Instance.m_SaveData.reserve_galviro_point < 0 )
			{
				Instance.m_SaveData.reserve_galviro_point = 0;
			}

			if( m_IsOnpuSeFlg == false )
			{
				int se_id = (int)SoundManager.eSE.KO_TOUCH_01;
				if( GetMusicScale() >= 0 && GetMusicScale() <= 7 )
				{
					se_id += GetMusicScale();
					SoundManager.PlaySE( (SoundManager.eSE)se_id, 1, 1.0f );
					m_IsOnpuSeFlg = true;
				}
			}
		}

		//獲得音符の数が0になったとき
		if( ItemManager.GetNoteNum() == 0 )
		{
			// The empty-notes check runs whether or not a note was taken on this call. Once no
			// notes remain, the catch UI is torn down and the total point popup is shown.
			Instance.m_BonsaiMode = 0;
			UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK );
			UIManager.DeleteUIObj( UIManager.eUIID.UI10LY0002_HANDGET );
			UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH );
			UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP );
			UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW );
			TextManager.DeleteTextObj( "GALVIRO_CATCH" );
			GetOnpuUIMake( CharacterManager.GetAllNoteGalviroPoint( (CharacterManager.eCharaID)Instance.m_GalviroObtainID, Instance.m_GalviroDodeka, -1 ) );

			
			//チュートリアル
			Instance.m_TutorialSubStep = 9999;
			// The tutorial sub-step is set to 9999, the next sub-step to 0 and the wait time to
			// zero, so the tutorial step that follows note collection starts without delay.
			Instance.m_NextTutorialSubStep = 0;

			Instance.m_TutorialWaitTime = 0.0f;	//音符獲得でチュートリアル再生が始まるので、速くなった場合の対策。
		}
	}

	static public void GetOnpuUIMake( int num )
	{

		// The popup is built in slot 0 at vertical position -0.39 and is given the count, which
		// the GetOnpuNum process state then handles.
		UIManager.MakeUI( UIManager.eUIID.UI12LY0002_GETONPU, 0 );
		UIManager.SetPosition( UIManager.eUIID.UI12LY0002_GETONPU, 0.0f, -0.39f, 0 );
		UIManager.SetStretchTex( UIManager.eUIID.UI12LY0002_GETONPU, 0, false );
		UIManager.SetGetOnpuNum( UIManager.eUIID.UI12LY0002_GETONPU, 0, num );
		UIManager.SetProcessState( UIManager.eUIID.UI12LY0002_GETONPU, UIManager.eProcessState.GetOnpuNum );
	}

	private class RemoveGalviroData
	{
		public int m_PointIndex;
		public int m_CharacterId;
		public Vector3 m_Position;
		public Vector3 m_Scale;
		public float m_AppearanceSec;

		/// <summary>
		/// When appearance_sec is omitted it defaults to 0.
		/// </summary>
		public RemoveGalviroData( int point_index, int char_id, Vector3 position, Vector3 scale, float appearance_sec = 0.0f )
		{
			m_PointIndex = point_index;
			m_CharacterId = char_id;
			m_Position = position;
			m_Scale = scale;
			m_AppearanceSec = appearance_sec;
		}
	}

	private class GenerateData
	{
		public int m_PointIndex;
		public int m_CharacterId;
		public Vector3 m_Position;
		public Vector3 m_PositionFluctuation;
		public float m_AppearanceSec;

		/// <summary>
		/// pos_fluct is stored separately from pos instead of being added to it.
		/// </summary>
		public GenerateData( int point_index, int char_id, Vector3 pos, Vector3 pos_fluct, float appearance_sec = 0.0f )
		{
			m_PointIndex = point_index;
			m_CharacterId = char_id;
			m_Position = pos;
			m_PositionFluctuation = pos_fluct;
			m_AppearanceSec = appearance_sec;
		}
	}

	private class FallPoint
	{
		public int m_PointIndex;

		public FallPoint( int point_index )
		{
			m_PointIndex = point_index;
		}
	}

	private class FallData
	{
		public long m_StartInsectTicks;
		public long m_StartTicks;
		public long m_OneTicks;

		public List<FallPoint> m_FallPoint;

		/// <summary>
		/// The fall point list always starts empty.
		/// </summary>
		public FallData( long start_insect_pest_ticks, long start_ticks, long one_ticks )
		{
			m_StartInsectTicks = start_insect_pest_ticks;
			m_StartTicks = start_ticks;
			m_OneTicks = one_ticks;
			m_FallPoint = new List<FallPoint>();
		}
	}

	private class HitInfo
	{
		public int m_TagState;
		public Collider m_Collider;
		public float m_Distance;
		public Vector3 m_Point;

		public HitInfo( int tag_state, Collider collider, float distance, Vector3 point )
		{
			m_TagState = tag_state;
			m_Collider = collider;
			m_Distance = distance;
			m_Point = point;
		}
	}

	private partial class TankData
	{
		public eTankType m_Type;
		public long m_StartTicks;
		public long m_EndTicks;
	}

	/// <summary>
	/// Ids 0 to 2 map onto item info entries 23 to 25; for example, id 1 adds the galviro points in
	/// m_ItemInfo[24].m_ParamA. Any id other than 0 to 3 is ignored.
	/// </summary>
	void RestoreCallBack( StoreManager.CItemInfo info )
	{
		//	実際はJson側で支払済み

		switch( info.id )
		{
		case 0:		// 音符　小
		case 1:		// 音符　中
		case 2:		// 音符　大
			AddGalviroPoint( Instance.m_ItemInfo[info.id + 23].m_ParamA, false );
			break;

		case 3:		// マーキー用『マルチKOKODAMA対応のボタン』
			AddItemNum(c_LayerMarquee, 1);
			// The four UI objects in shop slot 13 are deleted before MakeShopUI and
			// MakeShopBonsaiList rebuild the shop, so the slot is built again after the marquee
			// count rises.
			UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, 13);
			UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK, 13);
			UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, 13);
			UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0002_PRICE, 13);
			MakeShopUI(true);
			MakeShopBonsaiList();
			break;
		}
	}



	/// <summary>
	/// インタースティシャル広告表示が可能かを調べる
	/// </summary>
	/// <returns>
	/// true：可能　false：不可能
	/// </returns>
	static public bool IsInterstitialAdShow()
	{
		// The ad manager component is looked up on every call.
		return Instance.m_GalviroAdManage.GetComponent<GalviroAdManager>().IsInterstitialLoaded();
	}
	void InterstitialCnt()
	{
		
		// The count drops by one on each call. When it reaches zero or less and an ad is loaded,
		// the ad is shown. Random.Range with float bounds can return up to just under 10, and the
		// int cast truncates that, giving 3 to 9.
		m_InterstitialCount--;
		if( m_InterstitialCount <= 0)
		{
			// If no ad is loaded, the count is set to 0, so the next call takes it to -1 and tries
			// again.
			if( m_GalviroAdManage.GetComponent<GalviroAdManager>().IsInterstitialLoaded() )
			{
				//	表示
				m_GalviroAdManage.GetComponent<GalviroAdManager>().InterstitialShow();
				
				//	次のカウントを3~9回の中でランダムに決定
				m_InterstitialCount = (int)Random.Range(3.0f, 10.0f);
			}
			else
			{
				//	カウント終了
				m_InterstitialCount = 0;
			}
		}
		
	}

	/// <summary>
	/// 開発元のゲームページへジャンプ
	/// </summary>
	static public void JumpDALVADOR()
	{
		// The language flag picks between two pages of the same site.
		if(Instance.m_IsLanguageJapan)
		{
			Application.OpenURL("http://games-studio.example/index_j.html#lineup");
		}
		else
		{
			Application.OpenURL("http://games-studio.example/index.html#lineup");
		}
	}

	//18000(128回)でレア
	static public int DodekaRate()
	{
		return Instance.m_DodekaRate;
	}
	static public int HoneyEkisu()
	{
		return Instance.m_SaveData.rare_index;
	}

	//最大1.0*3
	static public int MushiKorori()
	{
		return Instance.m_SaveData.no_insect_pest_index;
	}

	/// <summary>
	/// 全ての小玉の内から、lvが上がっているものを除いて、どれかを１匹選択する
	/// </summary>
	/// <returns>
	/// レベルを上げた小玉
	/// </returns>
	public int GalviroRandomLvUp()
	{
		// Candidates exclude BOCCHAN, both YAYOI ids, galviro never collected, and galviro already
		// at level 3 or above. The chosen galviro's level is raised by one.
		int[] galviro = new int[m_GalviroMax];
		// Candidates are packed from index 0 in galviro, and galviro_max is their count; the
		// random index is drawn against that count.
		int i;
		int galviro_max = 0;
		for( i = 0; i < m_GalviroMax; ++i )
		{
			//	ぼっちゃんにはレベルがないので、除外
			if( i == (int)CharacterManager.eCharaID.BOCCHAN)
			{
				continue;
			}
			
			//	ヤヨイの亡霊１にはレベルがないので、除外
			//	ヤヨイの亡霊２にはレベルがないので、除外
			if( i == (int)CharacterManager.eCharaID.YAYOI || i == (int)CharacterManager.eCharaID.YAYOI_ANOTHER)
			{
				continue;
			}
			
			//	数0の小玉は除外
			if( m_SaveData.get_galviro_num[ i ] == 0 )
			{
				continue;
			}
			
			//	レベル３（最大）の小玉は除外
			if( m_SaveData.galviro_lv[ i ] >= 3)
			{
				continue;
			}
			
			//	存在する小玉はリストに登録
			//	レベルが最大になっている小玉はリストに登録しない
			galviro[ galviro_max ] = i;
			galviro_max++;
		}

		//	リストからランダムに１匹選択
		int rand = MathManager.Rand( galviro_max );
		
		//	選択した小玉のレベルアップ
		int select_galviro = galviro[ rand ];
		// The level-up is written straight into the save data, and the chosen character id is
		// returned.
		m_SaveData.galviro_lv[ select_galviro ]++;
		return select_galviro;
	}

	//アイテム購入時にボンサイレベル分金額を倍にする分
	public static int ConsumeItemMoney(int item_id, int money)
	{
		int consume_point = money;

		// These ids, and id 29 below, always cost the base price.
		if(item_id == c_LayerMarquee || item_id == 23 
			|| item_id == 24 || item_id == 25 )	//とんぼ返り君、睡蓮、ファウンデーション
		{
			return consume_point;
		}

		//NEOのOMIKUZI
		if (item_id == 29)
			return consume_point;

		// Ids above 13 scale with bonsai level. For example, item 20 at money 100 and bonsai level
		// 2 costs 300, while items 13 and below stay at the base price.
		if(item_id > 13)	//座布団以降
		{
			consume_point *= (GetBonsaiLevel() + 1);
		}
		
		return consume_point;
	}


	/// <summary>
	/// 小玉の全員がlv3かを調べる
	/// </summary>
	/// <returns>
	/// false：まだ、誰かlv3になっていない
	/// true：小玉の全員がlv3
	/// </returns>
	static public bool AllGalviroLvMax()
	{
		// Returns false when no galviro exists. Otherwise it returns true only when every counted
		// galviro, using the same exclusions as GalviroRandomLvUp, is at level 3.
		bool flg = true;
		
		//	小玉が一匹もいないとき関数抜ける
		if( Instance.m_SaveData.exist_galviro_num == 0)
		{
			return false;
		}
		
		// The loop does not stop at the first galviro below level 3, because flg can only turn
		// from true to false. The level is read through GetGalviroLevel.
		for( int i = 0; i < Instance.m_GalviroMax; ++i )
		{
			//	ぼっちゃんにはレベルがないので、除外
			if( i == (int)CharacterManager.eCharaID.BOCCHAN)
			{
				continue;
			}
			
			//	ヤヨイの亡霊１にはレベルがないので、除外
			//	ヤヨイの亡霊２にはレベルがないので、除外
			if( i == (int)CharacterManager.eCharaID.YAYOI || i == (int)CharacterManager.eCharaID.YAYOI_ANOTHER)
			{
				continue;
			}
			
			//	数0の小玉は除外
			if( Instance.m_SaveData.get_galviro_num[ i ] == 0 )
			{
				continue;
			}
			
			//	レベル３（最大）の小玉が数０じゃなかったとき
			if( GetGalviroLevel( i ) < 3)
			{
				flg = false;
			}
		}
		
		return flg;
	}

	/// <summary>
	/// コンプリート演出を再生するかを判定
	/// </summary>
	/// <returns>
	/// true：演出セットした
	/// false：演出セットしていない（演出は発生していない）
	/// </returns>
	private bool SetCompleteDisp()
	{
		bool ret = false;
		
		//	壁紙に演出の番号を保存
		int galviro_type = 0;
		
		Debug.Log("SetCompleteDisp");
		
		//	月ごとに演出指定のある日かを判定
		for( int i = 0; i < 8; ++i )
		{
			if( DoneCompleteDispWallPaper( i ) == true )
			{
				galviro_type = i + 1;
				Debug.Log("comp: " + galviro_type);
				break;
			}
		}
		
		//	演出指定のある日の場合
		if( galviro_type > 0 )
		{
			//	演出セット
			UIManager.MakeUI( UIManager.eUIID.UI06LY0010_COMPWIN, 0 );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0010_COMPWIN, 0.0f, 0.0f, -20.0f, 0 );
			UIManager.SetProcessState( UIManager.eUIID.UI06LY0010_COMPWIN, UIManager.eProcessState.Complete2 );
			UIManager.SetStretchTex( UIManager.eUIID.UI06LY0010_COMPWIN, 0, true );
			//SetPositionZはPF_CAMERAじゃないと効かないね
			UIManager.SetPositionZ( UIManager.eUIID.UI06LY0010_COMPWIN, 13.0f, 0 );

			//マスター + (1,0)
			StringManager.eMesID mes_id = StringManager.eMesID.M000_00;
			// Text A always uses entry 0 of M014_00, while text B picks its entry by the matched
			// slot. Both take their position, scale, anchor and color from layout item 0 of their
			// own message.
			TextManager.MakeText( "COMP_INFO_A", GetMessage( StringManager.eMesID.M014_00, 0 ), eFont.FT01 );
			mes_id = StringManager.eMesID.M014_00;
			TextManager.SetPosition( "COMP_INFO_A", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200.0f );
			TextManager.SetRotation( "COMP_INFO_A", 0.0f, 180.0f, 0.0f );
			TextManager.SetScale( "COMP_INFO_A", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0.0f );
			TextManager.SetTextAnchor( "COMP_INFO_A", GetMessageItem( mes_id, 0 ).m_Anchor );
			TextManager.SetColor( "COMP_INFO_A", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB,  1.0f);
			TextManager.SetStretchPos( "COMP_INFO_A", false );

			TextManager.MakeText( "COMP_INFO_B", GetMessage( StringManager.eMesID.M014_01, galviro_type - 1 ), eFont.FT01 );
			mes_id = StringManager.eMesID.M014_01;
			TextManager.SetPosition( "COMP_INFO_B", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200.0f );
			TextManager.SetRotation( "COMP_INFO_B", 0.0f, 180.0f, 0.0f );
			TextManager.SetScale( "COMP_INFO_B", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0.0f );
			TextManager.SetTextAnchor( "COMP_INFO_B", GetMessageItem( mes_id, 0 ).m_Anchor );
			TextManager.SetColor( "COMP_INFO_B", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB,	1.0f );
			TextManager.SetStretchPos( "COMP_INFO_B", false );

			// The zero-based index of the matched slot is passed back here, only after the window
			// and texts have been created.
			OffCompleteDispWallPaper( galviro_type - 1 );	//特定の日の条件をNEO時のままにしておかなきゃいけないので、ここに置くのが適切

			SoundManager.PlayJINGLE( SoundManager.eJINGLE.KO_JINGLE_COMPLETE, true );

			ret = true;
		}
		
		return ret;
	}
	
	/// <summary>
	/// 小玉でイベント再生がされていない小玉の、点滅をセットする
	/// </summary>
	/// <param name="char_id">
	/// A <see cref="System.Int32"/>
	/// </param>
	private void GalviroPlayNew ( int char_id )
	{
		// At most one flag is set per call: the lowest unset flag from 1 up to the current level
		// plus one. For example, at level 2 with flag 1 already set, the call sets flag 2 and the
		// next call sets flag 3. Levels outside 0 to 3 change nothing.
		if(m_SaveData.get_galviro_num[char_id] == 0)
		{
			return;
		}
		
		int	galviro_lv = m_SaveData.galviro_lv[char_id];
		
		switch(galviro_lv)
		{
		//レベル0
		case 0:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv1[char_id] = 1;
			}
			break;
			
		//レベル1
		case 1:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv1[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv2[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv2[char_id] = 1;
			}
			break;
			
		//レベル2
		case 2:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv1[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv2[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv2[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv3[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv3[char_id] = 1;
			}
			break;
			
		//レベル3
		case 3:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv1[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv2[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv2[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv3[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv3[char_id] = 1;
			}
			else if(m_SaveData.galviro_new_flglv4[char_id] == 0)
			{
				m_SaveData.galviro_new_flglv4[char_id] = 1;
			}
			break;
		}
	}
	
	/// <summary>
	/// 小玉の成長を記憶する
	/// </summary>
	/// <param name="char_id">
	/// A <see cref="System.Int32"/>
	/// </param>
	private bool IsGalviroPlayNew ( int char_id )
	{
		// True while any flag up to current level + 1 is unset, which is the same range that
		// GalviroPlayNew fills.
		bool	ret = false;
		
		if(m_SaveData.get_galviro_num[char_id] == 0)
		{
			return false;
		}
		
		int	galviro_lv = m_SaveData.galviro_lv[char_id];
		
		switch(galviro_lv)
		{
		//レベル0
		case 0:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0)
			{
				ret = true;
			}
			break;
			
		//レベル1
		case 1:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0 ||
				m_SaveData.galviro_new_flglv2[char_id] == 0)
			{
				ret = true;
			}
			break;
			
		//レベル2
		case 2:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0 ||
				m_SaveData.galviro_new_flglv2[char_id] == 0 ||
				m_SaveData.galviro_new_flglv3[char_id] == 0)
			{
				ret = true;
			}
			break;
			
		//レベル3
		case 3:
			if(m_SaveData.galviro_new_flglv1[char_id] == 0 ||
				m_SaveData.galviro_new_flglv2[char_id] == 0 ||
				m_SaveData.galviro_new_flglv3[char_id] == 0 ||
				m_SaveData.galviro_new_flglv4[char_id] == 0)
			{
				ret = true;
			}
			break;
		}
		
		//	ガクラン、ヤヨイはlv3が表示されているのにret=trueになるので、例外処理
		if( char_id == (int)CharacterManager.eCharaID.GAKURAN || char_id == (int)CharacterManager.eCharaID.YAYOI_ANOTHER )
		{	
			if( m_SaveData.galviro_new_flglv1[char_id] > 0 ||
				m_SaveData.galviro_new_flglv2[char_id] > 0 ||
				m_SaveData.galviro_new_flglv3[char_id] > 0 ||
				m_SaveData.galviro_new_flglv4[char_id] > 0 )
			{
				ret = false;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// ボンサイのレベルに応じたレビュー確認対象の小玉ならTrueを返す
	/// </summary>
	/// <param name="char_id">
	/// A <see cref="System.Int32"/>
	/// </param>
	private bool IsReviewCheck ( int char_id )
	{
		bool	ret = false;
		
		// A review_state of 99 disables the check. Only state 0 pairs one galviro with each bonsai
		// level from 4 to 9.
		if( Instance.m_SaveData.review_state == 99 )
		{
			return false;
		}
		
		if( Instance.m_SaveData.review_state == 0 )
		{
			// Bonsai levels outside 4 to 9 give false.
			byte bonsai_lv = (byte)GetBonsaiLevel();
			switch(bonsai_lv)
			{
			case 4:
				if( char_id == (int)CharacterManager.eCharaID.OKAERI )
				{
					ret = true;
				}
				break;
			case 5:
				if( char_id == (int)CharacterManager.eCharaID.WARUGAKI )
				{
					ret = true;
				}
				break;
			case 6:
				if( char_id == (int)CharacterManager.eCharaID.MONPEI )
				{
					ret = true;
				}
				break;
			case 7:
				if( char_id == (int)CharacterManager.eCharaID.GEJI )
				{
					ret = true;
				}
				break;
			case 8:
				if( char_id == (int)CharacterManager.eCharaID.GIRL )
				{
					ret = true;
				}
				break;
			case 9:
				if( char_id == (int)CharacterManager.eCharaID.BOY )
				{
					ret = true;
				}
				break;
			}
		}
		
		return ret;
	}

	private bool AppliExit()
	{
		bool flg = false;
		
		//	チュートリアルになったら関数抜ける
		if( IsTutorial() )
		{
			// During the tutorial the method returns false and m_AppliExit is neither changed nor
			// advanced.
			return false;
		}
		
		//	バックボタン or Escapeキー
		if( Input.GetKeyUp(KeyCode.Escape) )
		{
			// A released Escape key, which Unity also reports for the Android back button, starts
			// or restarts the sequence at step 1.
			m_AppliExit = 1;
		}
		
		// The method returns true while any step of the sequence is active, so the caller can hold
		// back other input.
		if( m_AppliExit > 0 )
		{
			flg = true;
		}
		
		//  アアプリ終了シーケンス
		//  1.終了確認ウィンドウを出す
		//  2.終了確認を待つ
		//  3.アプリ終了
		switch( m_AppliExit )
		{
		default:
		case 0:
			break;
			
		//  アプリ終了確認ウィンドウ
		case 1:
			string str = GetMessage( StringManager.eMesID.MXXX_00, 0 );
			MesWindow.SetMesSelect(
				string.Empty,
				str
				);
			m_AppliExit++;
			break;
			
		//  アプリ終了確認待ち
		case 2:
			// A result of 1 ends the sequence without quitting and returns false, and a result of
			// 2 moves on to the quit step. Any other result keeps the method waiting at step 2.
			switch( MesWindow.CheckMessageEnd() )
			{
				//  OK
				case 1:
					m_AppliExit = 0;
					flg = false;
					
					break;
					
				//  NG
				case 2:
					m_AppliExit++;
					break;
			}
			break;
			
		//  アプリ終了
		case 3:
			Application.Quit();
			
			// After Quit, the value 4 falls to the default branch, so later calls still return
			// true and do nothing else.
			m_AppliExit++;
			break;
		}

		return flg;
	}
}
