/*
 * Runs the cultivation scene as a frame-by-frame state machine keyed on the sub-state held by
 * m_StateManager. Sub-states 0 and 1 start audio and ads, wait for the curtain fade and the data
 * pack, then rebuild the scene from m_SaveData: bonsai, light, pending spawns, fall data, UI and
 * the camera easing fields. Sub-state 2 spawns due galviros, turns taps and drags into catches,
 * pest removal and camera moves, and runs the catch display under m_BonsaiMode. The Tutorial
 * sub-state walks m_SaveData.tutorial_step using m_TutorialSubStep markers. Sub-state 9999 tears
 * everything down and then switches the main state to m_NextScene.
 */
using UnityEngine;

// コダマ栽培
public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {

	/// <summary>
	/// Every timer in this method advances by Time.deltaTime, so it expects one call per frame. It
	/// returns nothing; all results are written into SceneManager fields, m_SaveData and the static
	/// managers. A sub-state value that matches no case is passed to StateError.
	/// </summary>
	private void Cultivate()
	{
		string mes = "Cultivate Info\n";

		// The touch snapshot is read once, so every branch below reacts to the same input for this
		// frame. touch.num says how many entries of touch.info describe live fingers.
		TapManager.TOUCH touch = TapManager.GetTouch();

		// Set only in sub-state 2, from CalcTimeZone. It is acted on at the very end of that case,
		// after the save data has been updated.
		bool is_next_time_zone = false;

		// Cleared before anything else runs, so within one frame the flag can only reflect what
		// happens later in this same frame.
		m_IsOnpuSeFlg = false;

		// AndroidのBackボタン機能
		if( AppliExit() == true ){
			// When AppliExit reports true, the frame ends here. No sub-state work and no state
			// change happen on that frame.
			return;
		}

		// Sub-states handled here: 0 and 1 for setup, 2 for play, Tutorial, BonsaiLvUp, Ending,
		// 9999 for teardown and 200. Sub-state 1 can jump straight to 5000, and any value without
		// a case goes to StateError.
		switch( m_StateManager.GetSubState() )
		{
		case 0:
			// Sub-state 0 lasts a single frame. It starts native audio, loads an interstitial ad,
			// shows the banner and counts the interstitial, then moves on to sub-state 1.
			NativePlugin.setAudioPlay();
			// GalviroAd
			m_GalviroAdManage.GetComponent<GalviroAdManager>().InterstirialLoad();
			m_GalviroAdManage.GetComponent<GalviroAdManager>().BannerShow();
			InterstitialCnt();
			m_StateManager.NextSubState();
			break;
		case 1:
			// Both conditions must hold together. Until the curtain fade has ended and file.pkd
			// has been read, sub-state 1 does nothing and is checked again on the next frame.
			if( FadeManager.IsEndFade( "CURTAIN" ) == true &&
			    FileManager.CheckReadEnd( FileManager.eFolderR.Bin, "file.pkd" ) == true )
			{
				// ScriptData初期化
				FilePackManager.Initialize( FileManager.GetBinData( FileManager.eFolderR.Bin, "file.pkd" ) );

				// The return value is dropped here. In sub-state 2 the same call's result decides
				// whether ChangeTimeZone runs.
				CalcTimeZone();

				CharacterManager.InitParameter();

				// Both script blobs come out of the pack, so these reads must follow
				// FilePackManager.Initialize above. m_PlayScript is reset so no parsed script
				// survives from an earlier entry.
				m_UVAnimScriptData = FilePackManager.GetSeparateData( "uv_anim_script.bin" );

				m_PlayScript = null;
				m_PlayScriptData = FilePackManager.GetSeparateData( "play_script.bin" );

				// The cultivate buttons are built on every entry except one that comes directly
				// from the Echo scene.
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.GetBeforeMainState() != (int)SceneManager.eSceneState.Echo )
				{
					MakeUIButton( eSceneState.Cultivate );
				}

				// A save at step 0 is moved to step 2. Step 2 is the first step the Tutorial
				// sub-state acts on, because step 1 has an empty case.
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 0 )
				{
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 2;
				}
				// The ad icon appears only outside the tutorial. IsTutorial is tested again just
				// below for the button setup.
				if( IsTutorial() == false )
				{
					m_GalviroAdManage.GetComponent<GalviroAdManager>().IconShow();
				}

				// During the tutorial the shop, farm, book and tutorial buttons get process state
				// Non and are tinted 25 percent grey at half alpha. Step 7 later gives the book
				// button its ButtonBook process state back.
				if( IsTutorial() == true )
				{
					UIManager.SetProcessState( UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0 );
					UIManager.SetColor( UIManager.eUIID.UI01LY0000_BTNSHOP, 0, new UnityEngine.Color(0.25f, 0.25f, 0.25f, 0.5f), string.Empty );

					UIManager.SetProcessState( UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0 );
					UIManager.SetColor( UIManager.eUIID.UI01LY0001_BTNFARM, 0, new UnityEngine.Color(0.25f, 0.25f, 0.25f, 0.5f), string.Empty );

					UIManager.SetProcessState( UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0 );
					UIManager.SetColor( UIManager.eUIID.UI01LY0002_BTNBOOK, 0, new UnityEngine.Color(0.25f, 0.25f, 0.25f, 0.5f), string.Empty );

					UIManager.SetProcessState( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0 );
					UIManager.SetColor( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0, new UnityEngine.Color(0.25f, 0.25f, 0.25f, 0.5f), string.Empty );
				}
				else
				{
					// 盆栽Zoom
					UIManager.MakeUI( UIManager.eUIID.UI02LY0002_BTNZOOM, 0, true );
					// The zoom button is created only outside the tutorial. Its CameraZoomControl
					// process state is the one that sets m_IsOnZoomBarCamera, which search mode 1
					// reads.
					UIManager.SetPosition( UIManager.eUIID.UI02LY0002_BTNZOOM, -0.4f, -0.25f, -30.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI02LY0002_BTNZOOM, UIManager.eProcessState.CameraZoomControl, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI02LY0002_BTNZOOM, 0, false );

					// コダマ人口 + カレンダー
					UIManager.MakeUI( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, true );
					// Outside the tutorial the population and calendar UI is built here. In the
					// tutorial, steps 2 to 5 build it themselves instead.
					UIManager.SetPosition( UIManager.eUIID.UI09LY0000_KODAMANUM, 0.4f, c_SaveVersion033, -30.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI09LY0000_KODAMANUM, UIManager.eProcessState.AppearanceInformation, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, false );
				}

				// The tutorial always uses the daylight zone, whatever the saved zone is. The same
				// override is repeated everywhere time_zone is read below, so the bonsai, light
				// and leaf animations agree.
				int time_zone = m_SaveData.time_zone;
				if( IsTutorial() == true )
				{
					time_zone = (int)LightManager.eLightID.DAYLIGHT;
				}

				// The bonsai model depends on both the zone and the saved level. Bonsai_level is
				// also used elsewhere as a one-based index into m_BonsaiInfo.
				MakeBonsai( time_zone, m_SaveData.bonsai_level );

				// カメラパラメータ設定
				SetCameraParameter( eCameraState.Cultivate );

				// チュートリアル育ち途中コダマ
				MakeGrowGalviro();

				// ゲット待ちコダマ
				MakeGenerateData( m_SaveData.bonsai_level );

				// The light id is the zone number cast to eLightID, so time_zone must be a valid
				// light id. The light is created at index 0 and enabled at once.
				LightManager.MakeLight( (LightManager.eLightID)time_zone, 0 );
				LightManager.SetEnable( (LightManager.eLightID)time_zone, 0, true );

				if( m_GenerateData != null && m_GenerateData.Count > 0 )
				{
					// RemoveAt(i) followed by i-- keeps i at 0, so this loop deletes the first
					// entry until the list is empty. The same idiom appears throughout the file.
					// The Add loop below has no null check, so m_GenerateData must already exist.
					for( int i = 0; i < m_GenerateData.Count; i++ )
					{
						m_GenerateData.RemoveAt( i ); i--;
					}
				}

				// The pending spawns are rebuilt from parallel save arrays. Each array must hold
				// at least wait_galviro_num entries. The second vector is always zero.
				for( int i = 0; i < m_SaveData.wait_galviro_num; i++ )
				{
					// One pending spawn is rebuilt per saved slot. For example, wait_galviro_num 2
					// reads element 0 and element 1 of each of the seven arrays, giving two
					// GenerateData entries with their remaining appearance seconds.
					m_GenerateData.Add( new GenerateData( m_SaveData.wait_galviro_point_index[i],
					                                      m_SaveData.wait_galviro_id[i],
					                                      new Vector3( m_SaveData.wait_galviro_position_x[i],
					            													 m_SaveData.wait_galviro_position_y[i],
					            													 m_SaveData.wait_galviro_position_z[i] ),
					                                      new Vector3( 0.0f, 0.0f, 0.0f ),
					                                      m_SaveData.wait_galviro_appearance_sec[i] ) );
				}

				// ぶんぶんコダマ
				if( m_FallData != null && m_FallData.Count > 0 )
				{
					// Each FallData has its m_FallPoint list emptied first and is then removed
					// itself, so m_FallData ends up empty before it is rebuilt.
					for( int i = 0; i < m_FallData.Count; i++ )
					{
						if( m_FallData[i].m_FallPoint.Count > 0 )
						{
							for( int j = 0; j < m_FallData[i].m_FallPoint.Count; j++ )
							{
								m_FallData[i].m_FallPoint.RemoveAt( j ); j--;
							}
						}

						m_FallData.RemoveAt( i ); i--;
					}
				}

				// Falls are rebuilt from the save: fall i gets its three tick values, then
				// fall_point_num[i] points taken from the jagged fall_point_index[i]. For example,
				// fall_num 1 with fall_point_num[0] 3 gives one FallData holding three FallPoints.
				// Points are always appended to the entry added just before.
				for( int i = 0; i < m_SaveData.fall_num; i++ )
				{
					m_FallData.Add( new FallData( m_SaveData.fall_start_insect_pest_ticks[i], m_SaveData.fall_start_ticks[i], m_SaveData.fall_one_ticks[i] ) );
					for( int j = 0; j < m_SaveData.fall_point_num[i]; j++ )
					{
						m_FallData[m_FallData.Count - 1].m_FallPoint.Add( 
								new FallPoint( m_SaveData.fall_point_index[i][j] ) );
					}
				}
				// 効果切れチェック
				CheckItemEffectTicks();

				// GenerateGalviro returns the time until the next appearance, which is stored for
				// display.
				m_AppearGalviroTime = GenerateGalviro();

				// These run after the spawn and fall lists are rebuilt, so they see the restored
				// state. The same calls run every frame in sub-state 2.
				CheckInsectPest();

				DispUseTankItem();

				// The marquee exists only when enable_mq is 1. Sub-state 9999 deletes it under the
				// same condition.
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_mq == 1 )
				{
					MarqueeManager.MakeMarquee( "CULTIVATE_INFO", string.Empty );
					MarqueeManager.SetPosition( "CULTIVATE_INFO", 0.0f, 42.0f, -100.0f );
				}

				// カメラ回転リセット
				m_NowRotAngleY		= 0.0f;
				// Each Now, Target and Change triple is an eased value. Sub-state 2 applies Now to
				// the camera, then calls ConvergenceValue with Target and Change. Zeroing all
				// three means the scene opens with no leftover rotation or look-at drift.
				m_TargetRotAngleY	= 0.0f;
				m_ChangeRotAngleY	= 0.0f;

				m_NowLookAtY		= 0.0f;
				m_TargetLookAtY		= 0.0f;
				m_ChangeLookAtY		= 0.0f;

				m_NowA				= 0.0f;
				m_TargetA			= 0.0f;
				m_ChangeA			= 0.0f;

				m_NowB				= 0.0f;
				m_TargetB			= 0.0f;
				m_ChangeB			= 0.0f;

				// Search mode 0 reads these two flags. Clearing them stops a zoom that was active
				// when the scene was left from carrying over.
				m_IsOnZoomCamera	= false;
				m_IsOnZoomBarCamera	= false;

				// The curtain is faded back in after the scenes that black it out on leaving (Title,
				// and Cultivate reloading in a new time zone) and when returning from Shop or Echo.
				if( m_StateManager.GetBeforeMainState() == (int)eSceneState.Title ||
				   	m_StateManager.GetBeforeMainState() == (int)eSceneState.Cultivate ||
				   	m_StateManager.GetBeforeMainState() == (int)eSceneState.Shop ||
				   	m_StateManager.GetBeforeMainState() == (int)eSceneState.Echo )
				{
					// Entries from other scenes skip this fade-in.
					FadeManager.BlackIn( "CURTAIN", 15.0f );
				}

				// ミュージカルスケール
				m_MusicalScale		= 0.0f;
				// The musical scale state is reset here and again whenever the catch display
				// opens.
				m_AddMusicalScale	= 1.0f;
				m_IsPlusMusicalScale= true;

				// The alert plays once on entry when any fall exists. The timer is zeroed so
				// sub-state 2 repeats it 30 seconds later.
				if( m_FallData != null && m_FallData.Count > 0 )
				{
					// ジングル(アラート音)
					SoundManager.PlayJINGLE( SoundManager.eJINGLE.KO_ALERT_01, true );
					m_JingleAlertTime	= 0.0f;
				}

				// 栽培BGM再生
				PlayCultivateBGM();

				// LINE1 を使用
				SoundManager.SetEnableBGMLine( SoundManager.eBGMLine.LINE_1 );

				// 新CharaID
				MakeNewIcon( eSceneState.Cultivate );

				// 行操作モード
				m_BonsaiMode				= 0;
				// m_BonsaiMode 0 means normal play with touch active, 1 is the catch display and 2
				// waits for every finger to lift after it. Search mode 0 is idle, 1 is the zoom
				// bar, 2 is pinch and 3 is swipe.
				m_GalviroSearchMode			= 0;

				m_GalviroObtainMode			= 0;
				m_GalviroObtainWaitTime		= 0.0f;
				m_GalviroObtainID			= 0;

				// コダマ出現フラグリセット
				m_EnableAppearGalviro		= true;
				// Appearance is re-enabled on each entry with a maximum of 1.
				m_AppearGalviroMax			= 1;

				// コダマスピット設定
				if( m_SaveData.spuit_set_type == 0 )
				{
					// A spuit type of 0 counts as unset, so it becomes 1 and its start ticks are
					// stamped with the current local time. Tutorial step 2 does the same thing at
					// its sub-step 9999.
					m_SaveData.spuit_set_type	= 1;	// Plastic
					m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
				}
				// 盆栽LEVEL UP予定だったコダマポイント
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point > 0 )
				{
					// Points reserved at catch time in sub-state 2 are added here with false as
					// the second argument, then zeroed, so this path applies one reserve only
					// once.
					AddGalviroPoint( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point, false );
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point = 0;
				}

				// The order matters. NextSubState moves on to play, then the tutorial overrides it
				// with SetSubState, and the level-up check further below can override both.
				m_StateManager.NextSubState();

				if( IsTutorial() == true )
				{
					m_StateManager.SetSubState( (int)eSubState.Tutorial );

					// Tutorial steps 8 to 10 leave for Echo straight away. Step 9 is written in
					// sub-state 9999 when step 7 ends by going to Echo.
					if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step >= 8 &&
					    SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step <= 10 )
					{
						NextSceneEcho();
					}
				}

				//バナー数チェック
				int galviroNum 	= 0;
				bool check = CheckWallPaper( ref galviroNum );

				// Tutorial sub-steps restart at 0 on every entry. A step left part-way through
				// therefore starts again from its beginning.
				m_TutorialSubStep		= 0;
				m_NextTutorialSubStep	= 0;
				m_TutorialWaitTime		= 0.0f;

				// 盆栽レベルアップフラグがtrueだったらレベルアップイベントを入れる
				if( m_BonsaiLvUpFlg == true )
				{
					// Set last, so a pending bonsai level-up takes precedence over both the play
					// and the Tutorial sub-states.
					m_StateManager.SetSubState( 5000 );
				}
			}
			break;

		case 2:	// プロセス中

			// ゲット待ちコダマ
			if( m_GenerateData != null && m_GenerateData.Count > 0 )
			{
				// The list is walked by index while entries are removed. Every removal is followed
				// by i--, so the entry that slides into slot i is still visited.
				for( int i = 0; i < m_GenerateData.Count; i++ )
				{
					// char -> int
					int character_id = (int)m_GenerateData[i].m_CharacterId - 1;

					// The pest (NP03_GAICHU, after the shift) takes the pest path: it is capped by the pest total,
					// it spawns directly and it reduces its fall entry. Every other id is capped
					// by the galviro total and spawns as a twinkle first.
					if( character_id != (int)CharacterManager.eCharaID.NP03_GAICHU ){

						// 上限値チェック
						if( CharacterManager.GetGalviroNum() >= m_GenGalviroTotalMax )
						{
							// 破棄
							m_GenerateData.RemoveAt( i ); i--;

							// The entry is dropped without any countdown. For example, if 5
							// galviros are live and m_GenGalviroTotalMax is 5, each non-pest entry
							// is removed on this frame.
							continue;
						}
					}
					else
					{
						// 上限値チェック
						if( CharacterManager.GetInsectPestNum() >= m_GenInsectPestTotalMax )
						{
							// 破棄
							DeleteFall( m_GenerateData[i].m_PointIndex );
							// A dropped pest also calls DeleteFall with its saved point index,
							// which removes it from the fall data as well as from the spawn list.
							m_GenerateData.RemoveAt( i );	i--;

							continue;
						}
					}

					// 経過させる
					m_GenerateData[i].m_AppearanceSec -= Time.deltaTime;

					// The countdown is clamped to 0 and the spawn happens on this frame. For
					// example, 0.3 seconds left at a 0.016 second frame time spawns after about 19
					// frames.
					if( m_GenerateData[i].m_AppearanceSec <= 0.0f )
					{
						m_GenerateData[i].m_AppearanceSec = 0.0f;

						// 出現可能

						// Kodama情報
						GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)character_id );

						// This randomized scale is used only on the pest path. Twinkles are
						// created at scale 1 and only get a randomized size when tapped.
						float scale = galviro_info.m_Scale;

						// スケールランダム変動
						scale += MathManager.Rand( 0.0f, galviro_info.m_ScaleFluctuation );

						// ポイント再チェック
						int point_index = CheckGeneratePoint( (CharacterManager.eCharaID)character_id, m_GenerateData[i].m_PointIndex );

						// 座標設定用
						m_GenerateData[i].m_Position =
									GetGeneratePoint( (CharacterManager.eCharaID)character_id, point_index-1 );

						// Twincle
						if( character_id != (int)CharacterManager.eCharaID.NP03_GAICHU )
						{
							// The creation time in ticks is handed to the twinkle at construction.
							long now_ticks = System.DateTime.Now.Ticks;

							// character object の初期化処理
							CharacterManager.MakeCharacterTwincle( (CharacterManager.eCharaID)character_id, m_CharacterNum[character_id], now_ticks );

							// 座標設定
							CharacterManager.SetPosition( (CharacterManager.eCharaID)character_id,
							                              m_CharacterNum[character_id],
							                              m_GenerateData[i].m_Position.x,
							                              m_GenerateData[i].m_Position.y,
							                              m_GenerateData[i].m_Position.z );

							// Scale初期値設定
							CharacterManager.SetScale( (CharacterManager.eCharaID)character_id,
							                           m_CharacterNum[character_id],
							                           1.0f, 1.0f, 1.0f, true );

							// BillboardEnable
							CharacterManager.SetBillBoard( (CharacterManager.eCharaID)character_id,
							                               m_CharacterNum[character_id], true );

							// Particle切れるチェック用
							int item_id = character_id * c_PresentationGalviroPoint + m_CharacterNum[character_id];

							// Galviro_Twincle
							ItemManager.MakeItem( ItemManager.eItemID.EF05_TWINCLE, item_id );

							// 座標設定
							ItemManager.SetPosition( ItemManager.eItemID.EF05_TWINCLE, item_id,
							                         m_GenerateData[i].m_Position.x,
													 m_GenerateData[i].m_Position.y + 5.0f,	// 少し上に
							                         m_GenerateData[i].m_Position.z );

							// The twinkle effect sits 5 units above the spawn point and is scaled
							// by m_TwincleScale in x and y, with z fixed at 1. Its item id,
							// character_id times c_PresentationGalviroPoint plus the instance
							// count, stays distinct per character and instance while the count
							// stays below the multiplier.
							ItemManager.SetScale( ItemManager.eItemID.EF05_TWINCLE, item_id,
							                      galviro_info.m_TwincleScale, galviro_info.m_TwincleScale, 1.0f );

							// BillboardEnable
							ItemManager.SetBillBoard( ItemManager.eItemID.EF05_TWINCLE, item_id, true );

							// 寿命
							float particle_life = galviro_info.m_TwincleLifeSec + MathManager.Rand( 0.0f, galviro_info.m_TwincleLifeSecFluctuation );
							// The particle lifetime is the base value plus a random extra. For
							// example, base 2 with fluctuation 1 gives a lifetime between 2 and 3
							// seconds.
							ItemManager.SetParticleSystemStartLifeTime( ItemManager.eItemID.EF05_TWINCLE, item_id,
							                                            particle_life );

							SoundManager.PlaySE( SoundManager.eSE.KO_TIME_0S, 0, 1.0f, 0.0f, true );
						}
						else
						{
							// character object の初期化処理
							CharacterManager.MakeCharacter( (CharacterManager.eCharaID)character_id, m_CharacterNum[character_id] );

							// 座標設定
							CharacterManager.SetPosition( (CharacterManager.eCharaID)character_id,
							                              m_CharacterNum[character_id],
							                              m_GenerateData[i].m_Position.x,
							                              m_GenerateData[i].m_Position.y,
							                              m_GenerateData[i].m_Position.z );

							// The pest is created directly as a character, with no twinkle, and
							// takes the randomized scale in x and y.
							CharacterManager.SetScale( (CharacterManager.eCharaID)character_id,
							                           m_CharacterNum[character_id],
							                           scale, scale, 1.0f, true );

							// BillboardEnable
							CharacterManager.SetBillBoard( (CharacterManager.eCharaID)character_id,
							                               m_CharacterNum[character_id], true );

							// PointGenerateの値下げ
							ReMoveFall( m_GenerateData[i].m_PointIndex, (point_index-1) );

							// ReMoveFall above receives both the saved point index and the
							// rechecked one before the entrance animation starts.
							CharacterManager.PlayAnimation( (CharacterManager.eCharaID)character_id,
							                                m_CharacterNum[character_id],
							                                CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop() );
						}

						// ポイントインデックス設定
						m_GenerateData[i].m_PointIndex = point_index-1;
						// CheckGeneratePoint's result is treated as one-based: 1 is subtracted
						// before GetGeneratePoint, before ReMoveFall and before storing it here.
						CharacterManager.SetPointIndex( (CharacterManager.eCharaID)character_id, m_CharacterNum[character_id], m_GenerateData[i].m_PointIndex );
						// m_CharacterNum is the next free instance index for each character id.
						// Incrementing it after spawning gives the next spawn of that id a new
						// index.
						m_CharacterNum[character_id]++;

						// A spawned entry leaves the list. The i-- keeps the next entry from being
						// skipped.
						m_GenerateData.RemoveAt( i ); i--;
					}
				}
			}

			// 行操作モードじゃない場合は、タッチ有効
			if( m_BonsaiMode == 0 )
			{
				// ぶんぶんコダマ -> アラート音
				if( m_FallData != null && m_FallData.Count > 0 )
				{
					// While any fall exists the alert repeats. For example, 30.02 seconds gathered
					// over frames passes the test, plays the jingle and restarts the timer from 0.
					m_JingleAlertTime += Time.deltaTime;
					if( m_JingleAlertTime > 30.0f )
					{
						SoundManager.PlayJINGLE( SoundManager.eJINGLE.KO_ALERT_01, true );
						m_JingleAlertTime = 0.0f;
					}
				}

				// コダマ探すモード
				if( m_GalviroSearchMode == 0 )
				{
					// ズーム中
					if( m_IsOnZoomBarCamera == true )
					{
						// The zoom bar takes priority, so finger gestures are ignored while it is
						// held.
						m_GalviroSearchMode = 1;
					}
					// カメラズーム中じゃない場合
					else if( m_IsOnZoomCamera == false )
					{
						// Two fingers held for at least 0.1 seconds switch on pinch mode.
						if( touch.num == 2 )
						{
							if( touch.info[0].touch_time >= 0.1f )
							{
								m_GalviroSearchMode = 2;
							}
						}
						else if( touch.num == 1 )
						{
							if( m_GalviroSearchMode == 2 )
							{
								TapManager.ClearTouchTime();
							}
							else if( touch.info[0].touch_time >= 0.5f )
							{
								// Holding one finger for at least 0.5 seconds switches to swipe
								// mode, even if it has not moved.
								m_GalviroSearchMode = 3;
							}

							// Both rates reduce to m_FixWidth divided by Screen.height. For
							// example, a fix width of 640 on a 1280 pixel high screen gives 0.5,
							// which CalcScreenRate may then change through its ref arguments.
							float rate = (float)m_FixHeight * (float)Screen.height / m_FixWidth;
							float rate_x = 1.0f / (rate / m_FixHeight);
							float rate_y = 1.0f / ((float)Screen.height / (float)m_FixWidth);

							CalcScreenRate( ref rate_x, ref rate_y );

							Vector2 vec = new Vector2( touch.info[0].deltaPosition.x * rate_x,
							                           touch.info[0].deltaPosition.y * rate_y );

							// 移動しているか
							if( vec.magnitude >= 10.0f )
							{
								// A per-frame move of at least 10 scaled units also starts a
								// swipe, without waiting for the hold time.
								m_GalviroSearchMode = 3;
							}
						}
					}
				}

				// 操作
				RaycastHit[] hit = null;
				// Stays false unless this frame ends a one-finger touch whose cast hits a galviro
				// or twinkle collider.
				bool collider_flag = false;

				// タッチチェック
				if( touch.num == 1 )
				{
					// Taps act only on release, so a drag that ends a swipe is tested here too.
					if( touch.info[0].phase == TouchPhase.Ended )
					{
						float dist = 700.0f;

						// レイ設定
						Ray ray = CameraManager.CalcRay( touch.info[ 0 ].position.x, touch.info[ 0 ].position.y, 0.0f, dist );

						int layer_mask = 1;

						// The sphere cast has radius 2, reaches 700 units and uses layer mask 1,
						// which is bit 0 only. SphereCastAll makes no promise about the order of
						// its hits, which is why they are sorted by distance below.
						hit = Physics.SphereCastAll( ray.origin, 2.0f, ray.direction, dist, layer_mask );

						// Only a galviro or twinkle collider arms the tap. A hit on the bonsai
						// alone does nothing in play, so the leaf swing below needs a character in
						// the cast too.
						for(int i = 0; i < hit.Length; i++){

							if(hit[i].collider.tag == "ColliGalviro"){

								collider_flag = true;

							} else if(hit[i].collider.tag == "ColliTwincle"){

								collider_flag = true;
							}
						}

					}
				}

				// 当たった場合
				if( collider_flag == true )
				{
					// The hit list from the previous tap is emptied before it is refilled.
					if( m_HitInfo != null && m_HitInfo.Count > 0 )
					{
						for( int i = 0; i < m_HitInfo.Count; i++ )
						{
							m_HitInfo.RemoveAt( i ); i--;
						}
					}

					int tag_state = 0;

					// Tags map to states: ColliBonsai gives 1, ColliGalviro 2, ColliTwincle 3 and
					// anything else 0.
					for( int i = 0; i < hit.Length; i++ )
					{
						// collision判定
						if( hit[i].collider.tag == "ColliBonsai" ){
							tag_state = 1;
						}else if( hit[i].collider.tag == "ColliGalviro" ){
							tag_state = 2;
						}else if( hit[i].collider.tag == "ColliTwincle" ){
							tag_state = 3;
						}else{
							tag_state = 0;
						}
						m_HitInfo.Add( new HitInfo( tag_state, hit[i].collider, hit[i].distance, hit[i].point ) );
					}

					// After sorting by distance, entry 0 is the nearest hit. For example,
					// distances 12, 5 and 30 put the 5 first, and only that entry chooses the
					// action below.
					m_HitInfo.Sort( (p1,p2) => (p1.m_Distance.CompareTo( p2.m_Distance ) ) );

					if( m_HitInfo != null && m_HitInfo.Count > 0 )
					{
						// When the nearest hit is the bonsai, its leaves swing and every live
						// character further along the cast panics.
						if( m_HitInfo[0].m_TagState == 1 )
						{
							// 盆栽触れた時
							int time_zone = m_SaveData.time_zone;
							if( IsTutorial() == true )
							{
								time_zone = (int)LightManager.eLightID.DAYLIGHT;
							}
							// 葉っぱ
							bool is_left = false;
							// Both branches play the same leaf swing. Only is_left differs, and it
							// is passed on to PanicCharacter.
							if( touch.info[0].position.x < Screen.width/2 )
							{
								BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
								is_left = true;
							}
							else
							{
								BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
							}
							// The loop starts at 1 because entry 0 is the bonsai itself. Each
							// farther hit whose collider belongs to a live character panics, with
							// the spuit escape count as an argument.
							for( int i = 1; i < m_HitInfo.Count; i++ )
							{
								// パニック
								if( CharacterManager.FindGameIdState( m_HitInfo[i].m_Collider.GetInstanceID() ) == CharacterManager.eState.Live )
								{
									CharacterManager.PanicCharacter( m_HitInfo[i].m_Collider.GetInstanceID(), GetUVAnimScriptDataTop(), is_left, m_SaveData.spuit_escape_num );
								}
							}
						}
						// Twincleと当たった時
						else if( m_HitInfo[0].m_TagState == 3 )
						{
							// インシを取得
							int insi_id		= 0;
							int insi_index	= 0;
							// FoundTwincle returns the twinkle's character id and instance index
							// through its ref arguments, and false when the collider is not a
							// twinkle.
							if( CharacterManager.FoundTwincle( m_HitInfo[0].m_Collider.GetInstanceID(), ref insi_id, ref insi_index ) == true )
							{
								// コダマでやる場合
								int k_insi_id = insi_id;
								// While any fall is active, a tapped twinkle turns into a pest
								// instead of its own galviro.
								int k_insi_num = m_CharacterNum[k_insi_id];
								if( m_FallData != null && m_FallData.Count > 0 )
								{
									k_insi_id = (int)CharacterManager.eCharaID.NP03_GAICHU;
									k_insi_num = m_CharacterNum[k_insi_id];
								}

								// The new character is created and given the twinkle's parameters
								// before DeleteCharaObj removes the twinkle, because
								// TakeOverParameter reads from that twinkle.
								CharacterManager.MakeCharacter( (CharacterManager.eCharaID)k_insi_id, k_insi_num );
								// BillboardEnable
								CharacterManager.SetBillBoard( (CharacterManager.eCharaID)k_insi_id, k_insi_num, true );

								CharacterManager.InitNewParameter( (CharacterManager.eCharaID)k_insi_id, k_insi_num );

								// パラメータ引継ぎ
								CharacterManager.TakeOverParameter( (CharacterManager.eCharaID)k_insi_id, k_insi_num,
								                                    (CharacterManager.eCharaID)insi_id, insi_index );

								// Found状態へ移行
								CharacterManager.SetFoundState( (CharacterManager.eCharaID)k_insi_id, k_insi_num,
								                                System.DateTime.Now.Ticks, true );

								// Twincleオブジェクトは削除
								CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)insi_id, insi_index );


								// Kodama情報
								GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)k_insi_id );
								// The scale is the base plus a random amount, tripled for a big
								// galviro. For example, base 1 plus 0.2 gives 1.2, and 3.6 when
								// big.
								float scale = galviro_info.m_Scale;

								// スケールランダム変動
								scale += MathManager.Rand( 0.0f, galviro_info.m_ScaleFluctuation );

								// 大きいコダマは3倍に
								if( CharacterManager.IsBig((CharacterManager.eCharaID)k_insi_id, k_insi_num) == true )
								{
									scale *= 3.0f;
								}

								// スケール分も設定
								CharacterManager.SetScale( (CharacterManager.eCharaID)k_insi_id, k_insi_num, scale, scale, 1.0f, true );

								// The counter of the id actually created is advanced, which is the
								// pest id while a fall is active.
								m_CharacterNum[k_insi_id]++;

								// GetEffect switch fade out, fade in
								ItemManager.MakeItem( ItemManager.eItemID.EF08_BORN, m_LockOnIndex );
								// The birth effect uses m_LockOnIndex as its item index and is
								// placed at the first raw cast hit, with x and z negated.
								ItemManager.SetPosition( ItemManager.eItemID.EF08_BORN, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z);

								// コダマ当たり音
								SoundManager.PlaySE( SoundManager.eSE.KO_GALVIRO_TOUCH_LIGHT, 1, 1.0f, 0.0f, true );
							}
						}
						// 虫と当たった時
						else if( m_HitInfo[0].m_TagState == 2 )
						{
							// 害虫を削除
							if( CharacterManager.FindGameIdCharacter( m_HitInfo[0].m_Collider.GetInstanceID() ) == CharacterManager.eCharaID.NP03_GAICHU )
							{
								// Tapping a pest leaves a dust effect and hands the collider to
								// HitGalviro. When no pest is live or pending and the appearance
								// count has reached its maximum, the three pest and fall timing
								// ticks are zeroed.
								ItemManager.MakeItem( ItemManager.eItemID.EF03_DUST, m_LockOnIndex );
								ItemManager.SetPosition( ItemManager.eItemID.EF03_DUST, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z );

								// 虫
								HitGalviro( m_HitInfo[0].m_Collider );

								// 他の害虫が画面上（想定）にいない場合は管理用の出現時刻をリセット
								if( CharacterManager.GetInsectPestNum() + GetGenerateInsectPestNum() == 0 &&
								    GetAppearGalviroNum() >= GetAppearGalviroMax() )
								{
									// 害虫出現時刻
									m_SaveData.spuit_start_insect_pest_ticks	= 0;
									// 害虫出現までの時刻
									m_SaveData.spuit_insect_pest_space_ticks	= 0;
									// ぶんぶんコダマ出現までの時刻
									m_SaveData.spuit_fall_space_ticks			= 0;
								}
							}
							// コダマ
							else if( CharacterManager.FindGameIdState( m_HitInfo[0].m_Collider.GetInstanceID() ) == CharacterManager.eState.Live )
							{
								// スプレーダメージ
								float damage = CharacterManager.DamageCharacter( m_HitInfo[0].m_Collider.GetInstanceID(), 10.0f );
								// A spray deals 10 damage. A negative result is handled like a
								// pest hit, zero means the galviro is caught, and a positive
								// result only makes notes through OnpuMake.
								if( damage < 0.0f )
								{
									// 虫扱い
									HitGalviro( m_HitInfo[0].m_Collider );
								}
								else if( damage == 0.0f )
								{
									// GetEffect switch fade out, fade in
									ItemManager.MakeItem( ItemManager.eItemID.EF01_GET, m_LockOnIndex );
									// A catch switches the frame into the catch display. Bonsai
									// mode 1 begins at obtain mode 0 on the next frame, and the
									// search gesture is reset.
									ItemManager.SetPosition( ItemManager.eItemID.EF01_GET, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z );

									// Catch画面
									m_BonsaiMode = 1;
									m_GalviroSearchMode = 0;

									m_GalviroObtainMode			= 0;
									m_GalviroObtainWaitTime		= 0.0f;

									// FoundCharactor fills the caught character's id and instance
									// index through its ref arguments. The display code below
									// reads both.
									CharacterManager.FoundCharactor( m_HitInfo[0].m_Collider.GetInstanceID(), ref m_GalviroObtainID, ref m_GalviroObtainIndex );
									m_GalviroDodeka = false;

									// 大きいコダマ
									if( CharacterManager.IsBig( (CharacterManager.eCharaID)m_GalviroObtainID, m_GalviroObtainIndex ) == true )
									{
										// A big galviro doubles its size on the catch display and
										// changes the points reserved below.
										m_GalviroDodeka = true;
									}

									// The caught galviro's note points are reserved in the save
									// before HitGalviro runs. Sub-state 1 adds any leftover
									// reserve on the next entry.
									SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point = CharacterManager.GetAllNoteGalviroPoint( (CharacterManager.eCharaID)m_GalviroObtainID, m_GalviroDodeka);

									// コダマ
									HitGalviro( m_HitInfo[0].m_Collider );

									// 盆栽チェック
									int galviroNum 	= 0;
									bool check 		= CheckWallPaper( ref galviroNum );
								}
								else if( damage > 0.0f )
								{
									// オンプ作成（そのまま枯れてなくなる）
									OnpuMake( hit );
								}
							}

							// Any galviro-tag hit advances the lock-on index, so the next effect
							// gets a new item index.
							m_LockOnIndex++;
						}
					}
				}
				// コダマ探すモード
				else if( m_GalviroSearchMode > 0 )
				{
					// These are the same scale rates as in search mode 0, both m_FixWidth over
					// Screen.height before CalcScreenRate.
					float rate = (float)m_FixHeight * (float)Screen.height / m_FixWidth;
					float rate_x = 1.0f / (rate / m_FixHeight);
					float rate_y = 1.0f / ((float)Screen.height / (float)m_FixWidth);

					CalcScreenRate( ref rate_x, ref rate_y );

					// ズーム
					if( m_GalviroSearchMode == 1 )
					{
						// The zoom change is the vertical drag times the current level's
						// ZoomBarRate times rate_y. For example, a drag of 10 with a rate of 0.5
						// and rate_y 0.5 adds 2.5 to the camera distance.
						float zoom = touch.info[0].deltaPosition.y *
							SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level-1].m_ZoomBarRate * rate_y;

						float distance = CameraManager.GetCameraDistance() + zoom;
						// Min < Curr < Max
						if( distance < m_CameraZoomIn )
						{
							// The distance is clamped to the range from m_CameraZoomIn to
							// m_CameraZoomOut. For example, with limits 50 and 150, a result of
							// 160 becomes 150.
							distance = m_CameraZoomIn;
						}
						if( distance > m_CameraZoomOut )
						{
							distance = m_CameraZoomOut;
						}

						CameraManager.SetCameraDistance( distance );
					}
					// ピンチ
					else if( m_GalviroSearchMode == 2 )
					{
						if( touch.num == 1 )
						{
							// When a pinch drops to one finger it carries on as a swipe.
							m_GalviroSearchMode = 3;
						}
						else
						{
							Vector2 pinch_pos0 = new Vector2( touch.info[0].pinch_position.x * rate_x, touch.info[0].pinch_position.y * rate_y );
							Vector2 pinch_pos1 = new Vector2( touch.info[1].pinch_position.x * rate_x, touch.info[1].pinch_position.y * rate_y );
							// pinch_dist is the finger spread stored on the last frame and dist is
							// the current spread. Spreading from 100 to 120 with a PinchRate of
							// 0.1 adds -2, which moves the camera closer.
							float pinch_dist = Vector2.Distance( pinch_pos0, pinch_pos1 );
							
							Vector2 pos0 = new Vector2( touch.info[0].position.x * rate_x, touch.info[0].position.y * rate_y );
							Vector2 pos1 = new Vector2( touch.info[1].position.x * rate_x, touch.info[1].position.y * rate_y );
							float dist = Vector2.Distance( pos0, pos1 );
							
							float distance = CameraManager.GetCameraDistance() + (pinch_dist - dist) * 
													SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level-1].m_PinchRate;
							// Min < Curr < Max
							if( distance < m_CameraZoomIn )
							{
								distance = m_CameraZoomIn;
							}
							if( distance > m_CameraZoomOut )
							{
								distance = m_CameraZoomOut;
							}
							
							CameraManager.SetCameraDistance( distance );
							
							// The current positions become the baseline, so the next frame
							// measures only its own change in spread.
							touch.info[0].pinch_position = touch.info[0].position;
							touch.info[1].pinch_position = touch.info[1].position;
						}
					}
					// スワイプ
					else if( m_GalviroSearchMode == 3 )
					{
						if( touch.num == 2 )
						{
							// A second finger turns a swipe into a pinch.
							m_GalviroSearchMode = 2;
						}
						else
						{
							// time zone
							int time_zone = m_SaveData.time_zone;
							if( IsTutorial() == true )
							{
								time_zone = (int)LightManager.eLightID.DAYLIGHT;
							}

							// 近づいた時少し小さく / 遠ざかったらデフォルト大で
							float distance = CameraManager.GetCameraDistance() - m_CameraZoomIn;	// 近づいた時小さく
							distance /= m_CameraZoomOut - m_CameraZoomIn;
							distance = 1 + distance;
							distance /= 2;

							// 上
							if( Mathf.Atan2( 
							    Mathf.Abs( touch.info[0].deltaPosition.y ),
							    Mathf.Abs( touch.info[0].deltaPosition.x ) ) * Mathf.Rad2Deg >= 180.0f / 360.0f * 135.0f )
							{
								// Reached only for steep drags, where Atan2(|dy|, |dx|) in degrees
								// is at least 180/360*135 = 67.5. For example, dx 3 and dy 10 give
								// about 73 degrees. The vertical move must also exceed 2*rate_y.
								if( Mathf.Abs( touch.info[0].deltaPosition.y ) > 2.0f * rate_y )
								{
									float y = touch.info[0].deltaPosition.y;
									// The vertical drag is clamped to plus or minus 20, then
									// scaled by the level's UpDownMoveRate, rate_y and the
									// distance factor. The target is 0, so the look-at offset
									// eases back.
									if( y >= 20.0f )
									{
										y = 20.0f;
									}
									else if( y <= -20.0f )
									{
										y = -20.0f;
									}

									m_NowLookAtY = y *
									SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level-1].m_UpDownMoveRate * rate_y * distance;
									m_TargetLookAtY	= 0.0f;
									m_ChangeLookAtY	= (m_NowLookAtY - m_TargetLookAtY)/10.0f;
								}
							}
							// 横
							else
							{
								// Shallow drags rotate the camera, but only when the horizontal
								// move exceeds 2*rate_x.
								if( Mathf.Abs( touch.info[0].deltaPosition.x ) > 2.0f * rate_x )
								{
									if( touch.info[0].deltaPosition.x < 0.0f )
									{
										BackGroundManager.PlayAnimationSwingLeft( time_zone, m_SaveData.bonsai_level );
									}
									else if( touch.info[0].deltaPosition.x > 0.0f )
									{
										BackGroundManager.PlayAnimationSwingRight( time_zone, m_SaveData.bonsai_level );
									}

									float rot = touch.info[0].deltaPosition.x;
									// The rotation input is clamped to plus or minus 30. For
									// example, a drag of -45 becomes -30 before it is scaled by
									// RotateRate, rate_x and the distance factor.
									if( Mathf.Abs(rot) >= 30.0f )
									{
										if( rot < 0.0f )
										{
											rot = -30.0f;
										}
										else
										{
											rot = 30.0f;
										}
									}
									m_NowRotAngleY = rot *
									SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level-1].m_RotateRate * rate_x * distance;
									m_TargetRotAngleY	= 0.0f;
									m_ChangeRotAngleY	= (m_NowRotAngleY - m_TargetRotAngleY)/10.0f;
								}
							}
						}
					}
				}

				// 離した
				if( touch.num == 1 || touch.num == 2 )
				{
					// Lifting the first finger ends any gesture and both zoom flags, so the next
					// touch starts from search mode 0.
					if( touch.info[0].phase == TouchPhase.Ended )
					{
						// ズーム終わり
						m_GalviroSearchMode = 0;
						// Camera
						m_IsOnZoomCamera   = false;
						// Zoom Robar
						m_IsOnZoomBarCamera = false;
					}
				}
			}
			else if( m_BonsaiMode == 1 )
			{
				int galviro_id = m_GalviroObtainID;
				// The catch display uses its own instance index, 1000000, which every obtain mode
				// below refers to. This keeps it separate from the characters in the scene.
				int character_num = 1000000;

				// The display sits at y -40, or at -20 when the bottom banner is shown.
				float tl_y = -40.0f;
				float s = 1.5f;

				GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)galviro_id );

				// バナーあり
				if( IsDownBanner() == true )
				{
					tl_y += 20.0f;
				}

				// The normal path goes 0, 1, 2, 3, 4, 100. While m_GalviroCatchUp is set it goes
				// 0, -1, -2, 2 instead, making the notes only once the player releases.
				switch( m_GalviroObtainMode )
				{
				case -1:
					// Mode -1 waits for the entrance animation to end, then plays the idle
					// animation and the character's get sound.
					if( CharacterManager.IsPlayingAnim( (CharacterManager.eCharaID)galviro_id, character_num ) == false )
					{
						CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
						                                character_num,
						                                CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop() );

						SoundManager.PlaySE( CharacterManager.m_CharacterGetSE[galviro_id], 0, 1.0f, 0.0f, false );

						m_GalviroObtainMode = -2;
					}
					break;
				case -2:

					// Mode -2 waits for a release with touch re-enabled, removes the catch window
					// and text, then makes the notes.
					if( touch.num == 1 )
					{
						if( touch.info[0].phase == TouchPhase.Ended )
						{
							UIManager.TouchEnable();
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
							TextManager.DeleteTextObj( "GALVIRO_CATCH" );

							// Note作成
							CharacterManager.MakeNote( (CharacterManager.eCharaID)galviro_id,
													   character_num,
													   "ColliNote",
													   m_GalviroDodeka );

							m_GalviroObtainMode = 2;
						}
					}
					break;
				case 0:

					// A stretched black overlay at z -20 sits behind the display character.
					UIManager.MakeUI( UIManager.eUIID.UI00LY0006_BLACK, 0, true );
					UIManager.SetPosition( UIManager.eUIID.UI00LY0006_BLACK, 0.0f, 0.0f, -20.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI00LY0006_BLACK, UIManager.eProcessState.Non, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI00LY0006_BLACK, 0, true );

					CharacterManager.MakeCharacter( (CharacterManager.eCharaID)galviro_id, character_num );

					// レイヤー変更
					CharacterManager.ChangeLayer( (CharacterManager.eCharaID)galviro_id, character_num, 0, 10 );

					CharacterManager.SetPosition( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, tl_y, 0.0f );

					CharacterManager.SetRotation( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, 0.0f, 0.0f );

					// The display scale is BookScale times 1.5, doubled for a big galviro. For
					// example, a BookScale of 2 gives 3, or 6 when big.
					float scale = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[galviro_id].m_BookScale * s;

					if( m_GalviroDodeka == true )
					{
						scale *= 2.0f;
					}

					CharacterManager.SetScale( (CharacterManager.eCharaID)galviro_id, character_num, scale, scale, scale, false );

					CharacterManager.SetState( (CharacterManager.eCharaID)galviro_id, character_num, CharacterManager.eState.Capture );

					CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
					                                character_num,
					                                CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop() );

					// ミュージカルスケール
					m_MusicalScale		= 0.0f;
					m_AddMusicalScale	= 1.0f;
					m_IsPlusMusicalScale= true;

					m_GalviroObtainWaitTime		= 0.0f;

					m_GalviroObtainMode = 1;

					// The notes are made at once unless a level-up is in progress. In that case
					// touch is disabled and mode -1 waits instead.
					if( m_GalviroCatchUp == false )
					{
						// Note作成
						CharacterManager.MakeNote( (CharacterManager.eCharaID)galviro_id,
												   character_num,
												   "ColliNote",
												   m_GalviroDodeka );
					}
					else
					{
						// レベルアップ中ならタッチ無効で待機
						UIManager.TouchDisable();
						m_GalviroObtainMode = -1;
					}
					break;
				case 1:
					// Notes can be gathered through GetNoteMode while the entrance animation
					// plays. When it ends, the idle animation and get sound start.
					GetNoteMode( touch, galviro_info );

					if( CharacterManager.IsPlayingAnim( (CharacterManager.eCharaID)galviro_id, character_num ) == false )
					{
						CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
						                                character_num,
						                                CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop() );

						m_GalviroObtainMode = 2;

						SoundManager.PlaySE( CharacterManager.m_CharacterGetSE[galviro_id], 0, 1.0f, 0.0f, false );

					}
					break;
				case 2:
					GetNoteMode( touch, galviro_info );

					bool to_next2 = false;

					// A galviro already obtained more than once can be skipped by holding a finger
					// for 0.1 s. Otherwise the screen moves on after 0.5 s.
					if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[galviro_id] > 1 )
					{
						if( touch.num == 1 )
						{
							if( touch.info[0].touch_time >= 0.1f )
							{
								to_next2 = true;
							}
						}
					}

					// The timer advances only while the display is not moving on. For example,
					// after 0.5 seconds of frames mode 3 starts.
					if( m_GalviroObtainWaitTime > 0.5f )
					{
						to_next2 = true;
					}

					if( to_next2 == true )
					{
						m_GalviroObtainMode = 3;
					}
					else
					{
						m_GalviroObtainWaitTime += Time.deltaTime;
					}
					break;
				case 3:
					GetNoteMode( touch, galviro_info );

					// Mode 3 runs for one frame. It rebuilds the overlay, plays the escape
					// animation with the warp sound and restarts the timer for mode 4.
					UIManager.MakeUI( UIManager.eUIID.UI00LY0006_BLACK, 0, true );
					UIManager.SetPosition( UIManager.eUIID.UI00LY0006_BLACK, 0.0f, 0.0f, -20.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI00LY0006_BLACK, UIManager.eProcessState.Non, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI00LY0006_BLACK, 0, true );

					CharacterManager.SetPosition( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, tl_y, 0.0f );

					CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
					                                character_num,
					                                CharacterManager.eAnimID.ESCAPE, GetUVAnimScriptDataTop() );

					m_GalviroObtainWaitTime		= 0.0f;

					m_GalviroObtainMode = 4;

					SoundManager.PlaySE( SoundManager.eSE.KO_GALVIRO_WARP, 0, 1.0f, 0.0f, true );
					break;
				case 4:
					// After 0.25 seconds, mode 100 starts with the galviro's note interval as its
					// countdown.
					if( m_GalviroObtainWaitTime > 0.25f )
					{
						m_GalviroObtainMode = 100;
						m_GetNoteInterval = galviro_info.m_GetNoteInterval;

						SoundManager.PlaySE( SoundManager.eSE.KO_EKISU_INSERT, 0, 1.0f, 0.0f, true );

					}
					else
					{
						m_GalviroObtainWaitTime += Time.deltaTime;
					}
					GetNoteMode( touch, galviro_info );
					break;
				case 100:
					// The display character is removed once its escape animation ends, while note
					// gathering goes on.
					if( CharacterManager.IsPlayingAnim( (CharacterManager.eCharaID)galviro_id, character_num ) == false )
					{
						CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)galviro_id, character_num );
					}

					// The interval counts down and stops at 0.
					m_GetNoteInterval -= Time.deltaTime;
					if( m_GetNoteInterval <= 0.0f )
					{
						m_GetNoteInterval = 0.0f;
					}

					GetNoteMode( touch, galviro_info );

					// ノートなくなったら、bonsaiModeを0にして、タッチ有効に
					if( ItemManager.GetNoteNum() == 0 )
					{
						// Once no notes are left, a release this frame returns to play and shows
						// the points. Otherwise mode 2 waits for every finger to lift first.
						if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
						{
							CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)galviro_id, character_num );

							m_BonsaiMode = 0;

							UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
							TextManager.DeleteTextObj( "GALVIRO_CATCH" );

							// オンプ処理
							GetOnpuUIMake( CharacterManager.GetAllNoteGalviroPoint(
									(CharacterManager.eCharaID)galviro_id, m_GalviroDodeka) );

						}
						else
						{
							CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)galviro_id, character_num );

							m_BonsaiMode = 2;
						}
					}
					break;
				}
			}
			else if( m_BonsaiMode == 2 )
			{
				// Mode 2 finishes only when touch.num is 0, doing the same cleanup and point
				// display as a release in mode 100.
				if( touch.num == 0 )
				{
					m_BonsaiMode = 0;

					UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK, 0 );
					UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
					UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
					UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
					TextManager.DeleteTextObj( "GALVIRO_CATCH" );

					GetOnpuUIMake( CharacterManager.GetAllNoteGalviroPoint(
							(CharacterManager.eCharaID)m_GalviroObtainID, m_GalviroDodeka ) );
				}
			}

			// カメラ回転
			if( m_NowLookAtY != 0.0f )
			{
				// The look-at y drops by m_NowLookAtY, clamped to the current level's LookAtYMin
				// and LookAtYMax.
				Vector3 m_State = CameraManager.GetCameraLookAt();

				m_State.y -= m_NowLookAtY;
				// Min < Curr < Max
				if( m_State.y < SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[m_SaveData.bonsai_level-1].m_LookAtYMin )
				{
					m_State.y = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[m_SaveData.bonsai_level-1].m_LookAtYMin;
				}
				else if( m_State.y > SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[m_SaveData.bonsai_level-1].m_LookAtYMax )
				{
					m_State.y = SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[m_SaveData.bonsai_level-1].m_LookAtYMax;
				}

				CameraManager.SetCameraLookAt( m_State.x, m_State.y, m_State.z );
			}
			// The step is recomputed each frame as a fifth of the remaining gap, replacing the
			// tenth set at swipe time. For example, Now 4 with Target 0 gives a step of 0.8.
			m_ChangeLookAtY = (m_NowLookAtY - m_TargetLookAtY)/5.0f;
			MathManager.ConvergenceValue( ref m_NowLookAtY, m_TargetLookAtY, m_ChangeLookAtY );

			if( m_NowRotAngleY != 0.0f )
			{
				Vector3 m_State = CameraManager.GetCameraRotate();

				// m_NowRotAngleY is added to the camera's y rotation each frame, easing by a tenth
				// of the remaining gap.
				CameraManager.SetCameraRotate( m_State.x, (m_State.y + m_NowRotAngleY), m_State.z );
			}
			m_ChangeRotAngleY = (m_NowRotAngleY - m_TargetRotAngleY)/10.0f;
			MathManager.ConvergenceValue( ref m_NowRotAngleY, m_TargetRotAngleY, m_ChangeRotAngleY );

			// CalcTimeZone's result is kept until the end of the case, so ChangeTimeZone runs
			// after the item, pest and save updates.
			is_next_time_zone = CalcTimeZone();

			// 効果時間
			CheckItemEffectTicks();

			m_AppearGalviroTime = GenerateGalviro();

			CheckInsectPest();

			DispUseTankItem();
			// Check Item Unlock Contition
			CheckItemUnlockCondition();

			// 新CharaID
			MakeNewIcon( eSceneState.Cultivate );

			// The save is updated before a possible zone change.
			UpdateSaveData();

			// 時間帯が変わった場合
			if( is_next_time_zone )
			{
				ChangeTimeZone();
			}
			break;

		case (int)eSubState.Tutorial:
			// 実行頻度
			bool enable = false;

			// Sub-step 0 starts a step and 9999 raises tutorial_step and saves. Sub-step 9000 has
			// an empty branch, so while it holds nothing happens each frame, and the
			// m_NextTutorialSubStep value set with it is not read here.
			switch( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step )
			{
			case 1:
				break;
			case 2:
				// The first message window opens after 0.5 seconds or on a tap release, whichever
				// comes first.
				if( m_TutorialSubStep == 0 )
				{
					// 実行頻度
					enable = false;
					m_TutorialWaitTime += Time.deltaTime;
					if( m_TutorialWaitTime > 0.5f )
					{
						enable = true;
					}
					if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
					{
						enable = true;
					}
					
					if( enable == true )
					{
						MakeTutorialWindow( StringManager.eMesID.M021_00 );
						
						m_TutorialSubStep = 9000;
						
						m_NextTutorialSubStep = 9999;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if( m_TutorialSubStep == 9000 )	// ウィンドウ表示中
				{
				}
				else if( m_TutorialSubStep == 9999 )
				{
					// SpuitをActive表示に変更
					m_SaveData.spuit_set_type	= 1;	// Plastic
					// Finishing step 2 arms the plastic spuit, drops any pending spawns and shows
					// the population UI before saving step 3.
					m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;

					// ゲット待ちコダマ
					if( m_GenerateData != null && m_GenerateData.Count > 0 )
					{
						for( int i = 0; i < m_GenerateData.Count; i++ )
						{
							m_GenerateData.RemoveAt( i ); i--;
						}
					}

					// コダマ人口 + カレンダー
					UIManager.MakeUI( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, true );
					UIManager.SetPosition( UIManager.eUIID.UI09LY0000_KODAMANUM, 0.4f, c_SaveVersion033, -30.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI09LY0000_KODAMANUM, UIManager.eProcessState.AppearanceInformation, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, false );

					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 3;

					m_TutorialSubStep		= 0;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
					
					SaveSaveData();
				}
				break;
			case 3:
				if( m_TutorialSubStep == 0 )
				{
					// コダマが出現するまで
					if( GetAppearGalviroNum() == 0 )
					{
						// The tutorial twinkle is made only when nothing has appeared yet, so
						// re-entering with one already present does not make a second.
						MakeTutorialTwincle();

						// コダマ人口 + カレンダー
						UIManager.MakeUI( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, true );
						UIManager.SetPosition( UIManager.eUIID.UI09LY0000_KODAMANUM, 0.4f, c_SaveVersion033, -30.0f, 0 );
						UIManager.SetProcessState( UIManager.eUIID.UI09LY0000_KODAMANUM, UIManager.eProcessState.AppearanceInformation, 0 );
						UIManager.SetStretchTex( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, false );
					}

					// Tutorial用実装コダマのポインタ設定
					Vector3 tut_target_pos = CharacterManager.GetPosition( CharacterManager.eCharaID.NP01_GALVIRO, 9999 );
					
					// Sub-step 1000 waits for a tap on the twinkle, using the same cast, tagging
					// and sorting as play.
					m_TutorialSubStep		= 1000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
				}
				else if( m_TutorialSubStep == 1000 )
				{
					if( touch.num == 1 )
					{
						if( touch.info[0].phase == TouchPhase.Ended )
						{
							float dist = 700.0f;
							// レイ設定
							Ray ray = CameraManager.CalcRay( touch.info[0].position.x, touch.info[0].position.y, 0.0f, dist );
							int layer_mask = 1;
							
							RaycastHit[] hit = null;
							hit = Physics.SphereCastAll( ray.origin, 2.0f, ray.direction, dist, layer_mask );

							if( m_HitInfo != null && m_HitInfo.Count > 0 )
							{
								for( int i = 0; i < m_HitInfo.Count; i++ )
								{
									m_HitInfo.RemoveAt( i ); i--;
								}
							}
							
							int tag_state = 0;
							
							for( int i = 0; i < hit.Length; i++ )
							{
								// collision判定
								if( hit[i].collider.tag == "ColliBonsai" ){
									tag_state = 1;
								}else if( hit[i].collider.tag == "ColliGalviro" ){
									tag_state = 2;
								}else if( hit[i].collider.tag == "ColliTwincle" ){
									tag_state = 3;
								}else{
									tag_state = 0;
								}
								m_HitInfo.Add( new HitInfo( tag_state, hit[i].collider, hit[i].distance, hit[i].point ) );
							}
							
							m_HitInfo.Sort( (p1,p2) => (p1.m_Distance.CompareTo( p2.m_Distance ) ) );
							
							if( m_HitInfo != null && m_HitInfo.Count > 0 )
							{
								// In this step a bonsai tap only swings the leaves. Nothing
								// panics.
								if( m_HitInfo[0].m_TagState == 1 )
								{
									// 盆栽触れた時
									int time_zone = m_SaveData.time_zone;
									if( IsTutorial() == true )
									{
										time_zone = (int)LightManager.eLightID.DAYLIGHT;
									}
									// 葉っぱ
									bool is_left = false;
									if( touch.info[0].position.x < Screen.width/2 )
									{
										BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
										is_left = true;
									}
									else
									{
										BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
									}
								}
								// Twincleと当たった時
								else if( m_HitInfo[0].m_TagState == 3 )
								{
									// インシを取得
									int insi_id		= 0;
									int insi_index	= 0;
									if( CharacterManager.FoundTwincle( m_HitInfo[0].m_Collider.GetInstanceID(), ref insi_id, ref insi_index ) == true )
									{
										int k_insi_id = insi_id;
										// The tutorial galviro always uses index 9998. Step 4 looks
										// it up by that index to detect its warp-out.
										int k_insi_num = 9998;

										CharacterManager.MakeCharacter( (CharacterManager.eCharaID)k_insi_id, k_insi_num );
										// BillboardEnable
										CharacterManager.SetBillBoard( (CharacterManager.eCharaID)k_insi_id, k_insi_num, true );

										// Kodama情報
										GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)k_insi_id );
										// The tutorial galviro is never tripled, because no big
										// check is made here.
										float scale = galviro_info.m_Scale;

										// スケールランダム変動
										scale += MathManager.Rand( 0.0f, galviro_info.m_ScaleFluctuation );

										// スケール分も設定
										CharacterManager.SetScale( (CharacterManager.eCharaID)k_insi_id, k_insi_num, scale, scale, 1.0f, true );

										CharacterManager.InitNewParameter( (CharacterManager.eCharaID)k_insi_id, k_insi_num );
										
										// パラメータ引継ぎ
										CharacterManager.TakeOverParameter( (CharacterManager.eCharaID)k_insi_id, k_insi_num,
										                                   (CharacterManager.eCharaID)insi_id, insi_index );

										// Found状態へ移行
										CharacterManager.SetFoundState( (CharacterManager.eCharaID)k_insi_id, k_insi_num,
										                               System.DateTime.Now.Ticks, true );

										CharacterManager.SetHp( (CharacterManager.eCharaID)k_insi_id, k_insi_num, c_CalcCameraFov );

										// Twincleオブジェクトは削除
										CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)insi_id, insi_index );
										
										// GetEffect switch fade out, fade in
										ItemManager.MakeItem( ItemManager.eItemID.EF08_BORN, m_LockOnIndex );
										ItemManager.SetPosition( ItemManager.eItemID.EF08_BORN, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z );
										
										// コダマ当たり音
										SoundManager.PlaySE( SoundManager.eSE.KO_GALVIRO_TOUCH_LIGHT, 1, 1.0f, 0.0f, true );
										
										// After the twinkle turns into a galviro, the next frame
										// saves step 4.
										m_TutorialSubStep		= 9999;
										m_NextTutorialSubStep	= 0;
										m_TutorialWaitTime		= 0.0f;
									}
									// Here the lock-on index advances on twinkle hits, whereas in
									// play it advances on galviro hits.
									m_LockOnIndex++;
								}
							}
						}
					}
				}
				else if( m_TutorialSubStep == 9000 )	// ウィンドウ表示中
				{
				}
				else if( m_TutorialSubStep == 9999 )
				{
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 4;

					m_TutorialSubStep		= 0;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
					
					SaveSaveData();
				}
				break;
			case 4:
				if( m_TutorialSubStep == 0 )
				{
					// コダマが出現するまで
					if( GetAppearGalviroNum() == 0 )
					{
						// The tutorial galviro is made only when nothing has appeared, and the
						// population UI is rebuilt with it.
						MakeTutorialGalviro();

						// コダマ人口 + カレンダー
						UIManager.MakeUI( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, true );
						UIManager.SetPosition( UIManager.eUIID.UI09LY0000_KODAMANUM, 0.4f, c_SaveVersion033, -30.0f, 0 );
						UIManager.SetProcessState( UIManager.eUIID.UI09LY0000_KODAMANUM, UIManager.eProcessState.AppearanceInformation, 0 );
						UIManager.SetStretchTex( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, false );
					}
					m_TutorialSubStep		= 1000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
					
				}
				else if( m_TutorialSubStep == 1000 )
				{
					// 実行頻度
					enable = false;
					// The window waits 2 seconds or a tap release.
					m_TutorialWaitTime += Time.deltaTime;
					if( m_TutorialWaitTime > 2.0f )
					{
						enable = true;
					}
					if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
					{
						enable = true;
					}
					
					if( enable == true )
					{
						MakeTutorialWindow( StringManager.eMesID.M021_02 );
						
						m_TutorialSubStep = 9000;
						
						m_NextTutorialSubStep = 2000;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if( m_TutorialSubStep == 2000 )
				{
					// Leaves sub-step 2000 after one frame for the tap loop in 3000.
					Vector3 tut_target_pos = CharacterManager.GetPosition( CharacterManager.eCharaID.NP01_GALVIRO, 9998 );

					m_TutorialSubStep		= 3000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
				}
				else if( m_TutorialSubStep == 3000 )
				{
					if( touch.num == 1 )
					{
						if( touch.info[0].phase == TouchPhase.Ended )
						{
							float dist = 700.0f;
							// レイ設定
							Ray ray = CameraManager.CalcRay( touch.info[0].position.x, touch.info[0].position.y, 0.0f, dist );
							int layer_mask = 1;
							
							RaycastHit[] hit = null;
							hit = Physics.SphereCastAll( ray.origin, 2.0f, ray.direction, dist, layer_mask );

							if( m_HitInfo != null && m_HitInfo.Count > 0 )
							{
								for( int i = 0; i < m_HitInfo.Count; i++ )
								{
									m_HitInfo.RemoveAt( i ); i--;
								}
							}
							
							int tag_state = 0;
							
							for( int i = 0; i < hit.Length; i++ )
							{
								// collision判定
								if( hit[i].collider.tag == "ColliBonsai" ){
									tag_state = 1;
								}else if( hit[i].collider.tag == "ColliGalviro" ){
									tag_state = 2;
								}else if( hit[i].collider.tag == "ColliTwincle" ){
									tag_state = 3;
								}else{
									tag_state = 0;
								}
								m_HitInfo.Add( new HitInfo( tag_state, hit[i].collider, hit[i].distance, hit[i].point ) );
							}
							
							m_HitInfo.Sort( (p1,p2) => (p1.m_Distance.CompareTo( p2.m_Distance ) ) );
							
							if( m_HitInfo != null && m_HitInfo.Count > 0 )
							{
								if( m_HitInfo[0].m_TagState == 1 )
								{
									// 盆栽触れた時
									int time_zone = m_SaveData.time_zone;
									if( IsTutorial() == true )
									{
										time_zone = (int)LightManager.eLightID.DAYLIGHT;
									}
									// 葉っぱ
									bool is_left = false;
									if( touch.info[0].position.x < Screen.width/2 )
									{
										BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
										is_left = true;
									}
									else
									{
										BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
									}
								}
								// コダマと当たった時
								else if( m_HitInfo[0].m_TagState == 2 )
								{
									// 虫を殺しちゃダメ
									if( CharacterManager.FindGameIdCharacter( m_HitInfo[0].m_Collider.GetInstanceID() ) != CharacterManager.eCharaID.NP03_GAICHU )
									{
										// コダマ
										if( CharacterManager.FindGameIdState( m_HitInfo[0].m_Collider.GetInstanceID() ) == CharacterManager.eState.Live )
										{
											// スプレーダメージ
											float damage = CharacterManager.DamageCharacter( m_HitInfo[0].m_Collider.GetInstanceID(), 10.0f );
											// Pests are skipped in this step. A live galviro takes
											// 10 damage, with the same three outcomes as in play.
											if( damage < 0.0f )
											{
												// 虫扱い
												HitGalviro( m_HitInfo[0].m_Collider );
											}
											else if( damage == 0.0f )
											{
												// GetEffect switch fade out, fade in
												ItemManager.MakeItem( ItemManager.eItemID.EF01_GET, m_LockOnIndex );
												ItemManager.SetPosition( ItemManager.eItemID.EF01_GET, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z );
												
												// Catch画面
												m_BonsaiMode = 1;
												m_GalviroSearchMode = 0;
												
												m_GalviroObtainMode			= 0;
												m_GalviroObtainWaitTime		= 0.0f;
												
												// 入手したコダマ
												m_GalviroObtainID			= (int)CharacterManager.FindGameIdCharacter(
		                                                                        	m_HitInfo[0].m_Collider.GetInstanceID() );

												// Tutorial catches reserve points with the big flag
												// false.
												SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.reserve_galviro_point = CharacterManager.GetAllNoteGalviroPoint( (CharacterManager.eCharaID)m_GalviroObtainID, false );

												HitGalviro( m_HitInfo[0].m_Collider );
											}else if( damage > 0.0f ){
												// オンプ作成（そのまま枯れてなくなる）
												OnpuMake( hit );
											}
										}
									}
									m_LockOnIndex++;
								}
							}
						}
					}

					// ワープアウトしたら次へ
					if( CharacterManager.GetState( CharacterManager.eCharaID.NP01_GALVIRO, 9998 ) == CharacterManager.eState.WarpOut )
					{
						// The step ends when instance 9998 reaches WarpOut, checked every frame
						// whether or not a tap happened.
						m_TutorialSubStep		= 9999;
						m_NextTutorialSubStep	= 0;
						m_TutorialWaitTime		= 0.0f;
					}
				}
				else if( m_TutorialSubStep == 9000 )	// ウィンドウ表示中
				{
				}
				else if( m_TutorialSubStep == 9999 )
				{
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 5;

					m_TutorialSubStep		= 0;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
					
					SaveSaveData();
				}
				break;
			case 5:
				if( m_TutorialSubStep == 0 )
				{
					if( GetAppearGalviroNum() == 0 )
					{
						// MakeTutorialGalviro2 is called only when nothing has appeared, and the
						// step goes straight to sub-step 2000.
						MakeTutorialGalviro2();

						// コダマ人口 + カレンダー
						UIManager.MakeUI( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, true );
						UIManager.SetPosition( UIManager.eUIID.UI09LY0000_KODAMANUM, 0.4f, c_SaveVersion033, -30.0f, 0 );
						UIManager.SetProcessState( UIManager.eUIID.UI09LY0000_KODAMANUM, UIManager.eProcessState.AppearanceInformation, 0 );
						UIManager.SetStretchTex( UIManager.eUIID.UI09LY0000_KODAMANUM, 0, false );
					}
					m_TutorialSubStep		= 2000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
				}
				else if( m_TutorialSubStep == 1000 )
				{
					// 実行頻度
					enable = false;
					m_TutorialWaitTime += Time.deltaTime;
					if( m_TutorialWaitTime > 1.0f ) enable = true;
					if( touch.num == 1 ) if( touch.info[0].phase == TouchPhase.Ended ) enable = true;
					if( enable == true )
					{
						MakeTutorialWindow( StringManager.eMesID.M021_03 );
						m_TutorialSubStep = 9000;
						m_NextTutorialSubStep = 2000;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if( m_TutorialSubStep == 2000 )
				{
					Vector3 tut_target_pos = CharacterManager.GetPosition( CharacterManager.eCharaID.NP01_GALVIRO, 9998 );
					
					tut_target_pos = new Vector3( -12.0f, 62.0f, 10.0f );

					// 右回転
					UIManager.MakeUI( UIManager.eUIID.UI10LY0001_HANDROLL, 0, true );
					// Sub-step 2000 shows the hand-roll guide and resets the gesture state to
					// Nothing.
					UIManager.SetPosition( UIManager.eUIID.UI10LY0001_HANDROLL, 0.0f, 0.0f, -30.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI10LY0001_HANDROLL, UIManager.eProcessState.Non, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI10LY0001_HANDROLL, 0, false );
					
					m_TutorialSubStep		= 3000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
					
					m_GalviroSearchMode		= (int)eGalviroSearchMode.Nothing;
				}
				else if( m_TutorialSubStep == 3000 )
				{
					// The wait time is set to 1 by the first rotation. After 1 second the guide is
					// deleted and the value is set to -1, so the == 0 test never re-arms it.
					if( m_TutorialWaitTime > 0.0f )
					{
						m_TutorialWaitTime -= Time.deltaTime;
						if( m_TutorialWaitTime <= 0.0f )
						{
							m_TutorialWaitTime = -1.0f;

							UIManager.DeleteUIObj( UIManager.eUIID.UI10LY0001_HANDROLL, 0 );
						}
					}

					// コダマ探すモード
					if( m_GalviroSearchMode == (int)eGalviroSearchMode.Nothing )
					{
						// スワイプ
						if( touch.num == 1 )
						{
							// Only swipes are recognized in this step: a 0.5 second hold or a
							// scaled move of at least 10 units.
							if( touch.info[0].touch_time >= 0.5f )
							{
								m_GalviroSearchMode = (int)eGalviroSearchMode.Move;
							}

							float rate = (float)m_FixHeight * (float)Screen.height / m_FixWidth;
							float rate_x = 1.0f / (rate / m_FixHeight);
							float rate_y = 1.0f / ((float)Screen.height / (float)m_FixWidth);

							CalcScreenRate( ref rate_x, ref rate_y );

							Vector2 vec = new Vector2( touch.info[0].deltaPosition.x * rate_x,
							                           touch.info[0].deltaPosition.y * rate_y );

							// 移動しているか
							if( vec.magnitude >= 10.0f )
							{
								m_GalviroSearchMode = (int)eGalviroSearchMode.Move;
							}
						}
					}

					// コダマ探すモード
					if( m_GalviroSearchMode > 0 )
					{
						float rate = (float)m_FixHeight * (float)Screen.height / m_FixWidth;
						float rate_x = 1.0f / (rate / m_FixHeight);
						float rate_y = 1.0f / ((float)Screen.height / (float)m_FixWidth);
						
						CalcScreenRate( ref rate_x, ref rate_y );
						
						if( m_GalviroSearchMode == (int)eGalviroSearchMode.Move )
						{
							// time zone
							int time_zone = m_SaveData.time_zone;
							if( IsTutorial() == true )
							{
								time_zone = (int)LightManager.eLightID.DAYLIGHT;
							}
							
							// 横
							if( Mathf.Abs( touch.info[0].deltaPosition.x ) > 2.0f * rate_x )
							{
								if( touch.info[0].deltaPosition.x < 0.0f )
								{
									BackGroundManager.PlayAnimationSwingLeft( time_zone, m_SaveData.bonsai_level );
								}
								else if( touch.info[0].deltaPosition.x > 0.0f )
								{
									BackGroundManager.PlayAnimationSwingRight( time_zone, m_SaveData.bonsai_level );
								}
								
								// Unlike play, the rotation input is not clamped and not scaled by
								// the distance factor.
								m_NowRotAngleY = touch.info[0].deltaPosition.x *
			SingletonMonoBehaviour<SceneManager>.Instance.m_BonsaiInfo[SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.bonsai_level-1].m_RotateRate * rate_x;
								m_TargetRotAngleY	= 0.0f;
								m_ChangeRotAngleY	= (m_NowRotAngleY - m_TargetRotAngleY)/10.0f;
								
								if( m_TutorialWaitTime == 0.0f )
								{
									m_TutorialWaitTime = 1.0f;
								}
							}
						}
					}
					// タッチチェック（離された）
					else if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
					{
						// Taps are tested only when no swipe is active.
						float dist = 700.0f;
						// レイ設定
						Ray ray = CameraManager.CalcRay( touch.info[0].position.x, touch.info[0].position.y, 0.0f, dist );
						int layer_mask = 1;
						
						RaycastHit[] hit = Physics.SphereCastAll( ray.origin, 2.0f, ray.direction, dist, layer_mask );

						if( m_HitInfo != null && m_HitInfo.Count > 0 )
						{
							for( int i = 0; i < m_HitInfo.Count; i++ )
							{
								m_HitInfo.RemoveAt( i ); i--;
							}
						}
						
						int tag_state = 0;
						
						for( int i = 0; i < hit.Length; i++ )
						{
							// collision判定
							if( hit[i].collider.tag == "ColliBonsai" ){
								tag_state = 1;
							}else if( hit[i].collider.tag == "ColliGalviro" ){
								tag_state = 2;
							}else if( hit[i].collider.tag == "ColliTwincle" ){
								tag_state = 3;
							}else{
								tag_state = 0;
							}
							m_HitInfo.Add( new HitInfo( tag_state, hit[i].collider, hit[i].distance, hit[i].point ) );
						}
						
						m_HitInfo.Sort( (p1,p2) => (p1.m_Distance.CompareTo( p2.m_Distance ) ) );
						
						if( m_HitInfo != null && m_HitInfo.Count > 0 )
						{
							if( m_HitInfo[0].m_TagState == 1 )
							{
								// 盆栽触れた時
								int time_zone = m_SaveData.time_zone;
								if( IsTutorial() == true )
								{
									time_zone = (int)LightManager.eLightID.DAYLIGHT;
								}
								// 葉っぱ
								bool is_left = false;
								if( touch.info[0].position.x < Screen.width/2 )
								{
									BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
									is_left = true;
								}
								else
								{
									BackGroundManager.PlayAnimationSwingLeaf( time_zone, m_SaveData.bonsai_level );
								}
							}
							// コダマと当たった時
							else if( m_HitInfo[0].m_TagState == 2 )
							{
								// 虫を殺しちゃダメ
								if( CharacterManager.FindGameIdCharacter( m_HitInfo[0].m_Collider.GetInstanceID() ) != CharacterManager.eCharaID.NP03_GAICHU )
								{
									// コダマ
									if( CharacterManager.FindGameIdState( m_HitInfo[0].m_Collider.GetInstanceID() ) == CharacterManager.eState.Live )
									{
										// スプレーダメージ
										float damage = CharacterManager.DamageCharacter( m_HitInfo[0].m_Collider.GetInstanceID(), 10.0f );
										if( damage < 0.0f )
										{
											// 虫扱い
											HitGalviro( m_HitInfo[0].m_Collider );
										}
										else if( damage == 0.0f )
										{
											// GetEffect switch fade out, fade in
											ItemManager.MakeItem( ItemManager.eItemID.EF01_GET, m_LockOnIndex );
											ItemManager.SetPosition( ItemManager.eItemID.EF01_GET, m_LockOnIndex, -hit[0].point.x, hit[0].point.y, -hit[0].point.z );
											
											// Catch画面
											m_BonsaiMode = 1;
											m_GalviroSearchMode = (int)eGalviroSearchMode.Nothing;
											
											m_GalviroObtainMode			= 0;
											m_GalviroObtainWaitTime		= 0.0f;
											
											// 入手したコダマ
											m_GalviroObtainID			= (int)CharacterManager.FindGameIdCharacter(
			                                                                      	m_HitInfo[0].m_Collider.GetInstanceID() );

											HitGalviro( m_HitInfo[0].m_Collider );

											// Catching the galviro removes the population UI and
											// the hand guide, then moves to sub-step 9999.
											UIManager.DeleteUIObj( UIManager.eUIID.UI09LY0000_KODAMANUM, 0 );
											
											UIManager.DeleteUIObj( UIManager.eUIID.UI10LY0001_HANDROLL, 0 );
											
											m_TutorialSubStep		= 9999;
											m_NextTutorialSubStep	= 0;
											m_TutorialWaitTime		= 0.0f;
										}
										else if( damage > 0.0f )
										{
											// オンプ作成（そのまま枯れてなくなる）
											OnpuMake( hit );
										}
									}
								}

								m_LockOnIndex++;
							}
						}
					}

					// 離した
					if( touch.num == 1 || touch.num == 2 )
					{
						// Lifting the first finger resets the gesture for the next touch.
						if( touch.info[0].phase == TouchPhase.Ended )
						{
							m_GalviroSearchMode = (int)eGalviroSearchMode.Nothing;
						}
					}

					// カメラ回転
					if( m_NowRotAngleY != 0.0f )
					{
						// The same rotation easing as play, applied inside this step.
						Vector3 m_State = CameraManager.GetCameraRotate();

						CameraManager.SetCameraRotate( m_State.x, (m_State.y + m_NowRotAngleY), m_State.z );
					}
					m_ChangeRotAngleY = (m_NowRotAngleY - m_TargetRotAngleY)/10.0f;
					MathManager.ConvergenceValue( ref m_NowRotAngleY, m_TargetRotAngleY, m_ChangeRotAngleY );
				}
				else if( m_TutorialSubStep == 9000 )	// ウィンドウ表示中
				{
				}
				else if( m_TutorialSubStep == 9999 )
				{
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 6;

					m_TutorialSubStep		= 0;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;

					SaveSaveData();
				}
				break;
			case 6:
				if( m_TutorialSubStep == 0 )
				{
					// Step 6 drives the catch display itself with galviro id 0, and touch is
					// disabled until the player releases in obtain mode 2.
					UIManager.TouchDisable();
					m_BonsaiMode = 1;
					m_TutorialSubStep = 1000;
				}
				else if( m_TutorialSubStep == 1000 )
				{
					if( m_BonsaiMode == 1 )
					{
						// The tutorial's catch display uses galviro id 0 at the same display index
						// as play.
						int galviro_id = 0;
						int character_num = 1000000;

						float tl_y = -40.0f;
						float s = 1.5f;

						GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)galviro_id );

						// バナーあり
						if( IsDownBanner() == true )
						{
							tl_y += 20.0f;
						}

						// Mode 0 matches play's setup, but the notes are not made here.
						if( m_GalviroObtainMode == 0 )
						{
							UIManager.MakeUI( UIManager.eUIID.UI00LY0006_BLACK, 0, true );
							UIManager.SetPosition( UIManager.eUIID.UI00LY0006_BLACK, 0.0f, 0.0f, -20.0f, 0 );
							UIManager.SetProcessState( UIManager.eUIID.UI00LY0006_BLACK, UIManager.eProcessState.Non, 0 );
							UIManager.SetStretchTex( UIManager.eUIID.UI00LY0006_BLACK, 0, true );

							CharacterManager.MakeCharacter( (CharacterManager.eCharaID)galviro_id, character_num );

							// レイヤー変更
							CharacterManager.ChangeLayer( (CharacterManager.eCharaID)galviro_id, character_num, 0, 10 );

							CharacterManager.SetPosition( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, tl_y, 0.0f );

							CharacterManager.SetRotation( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, 0.0f, 0.0f );

							float scale = SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[galviro_id].m_BookScale * s;

							if( m_GalviroDodeka == true )
							{
								scale *= 2.0f;
							}

							CharacterManager.SetScale( (CharacterManager.eCharaID)galviro_id, character_num, scale, scale, scale, false );

							CharacterManager.SetState( (CharacterManager.eCharaID)galviro_id, character_num, CharacterManager.eState.Capture );

							CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
							                                character_num,
							                                CharacterManager.eAnimID.TOUJOU, GetUVAnimScriptDataTop() );

							// ミュージカルスケール
							m_MusicalScale		= 0.0f;
							m_AddMusicalScale	= 1.0f;
							m_IsPlusMusicalScale= true;

							m_GalviroObtainWaitTime		= 0.0f;

							m_GalviroObtainMode = 1;
						}
						else if( m_GalviroObtainMode == 1 )
						{
							// Mode 1 waits for the entrance animation to end.
							enable = false;
							if( CharacterManager.IsPlayingAnim( (CharacterManager.eCharaID)galviro_id, character_num ) == false )
							{
								enable = true;
							}

							if( enable == true )
							{
								CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
								                                character_num,
								                                CharacterManager.eAnimID.TAIKI, GetUVAnimScriptDataTop() );

								m_GalviroObtainWaitTime		= 0.0f;

								m_GalviroObtainMode = 2;

								SoundManager.PlaySE( CharacterManager.m_CharacterGetSE[galviro_id], 0, 1.0f, 0.0f, false );
							}
						}
						else if( m_GalviroObtainMode == 2 )
						{
							// Mode 2 needs a release. It re-enables touch and removes the catch
							// window.
							if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
							{
								UIManager.TouchEnable();
								UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
								UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
								UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
								TextManager.DeleteTextObj( "GALVIRO_CATCH" );

								m_GalviroObtainMode = 3;
							}
						}
						else if( m_GalviroObtainMode == 3 )
						{
							// Mode 3 moves on after 0.5 seconds or a tap release.
							enable = false;
							if( m_GalviroObtainWaitTime > 0.5f )
							{
								enable = true;
							}
							if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
							{
								enable = true;
							}

							if( enable == true )
							{
								m_GalviroObtainMode = 4;
							}
							else
							{
								m_GalviroObtainWaitTime += Time.deltaTime;
							}
						}
						else if( m_GalviroObtainMode == 4 )
						{
							UIManager.MakeUI( UIManager.eUIID.UI00LY0006_BLACK, 0, true );
							UIManager.SetPosition( UIManager.eUIID.UI00LY0006_BLACK, 0.0f, 0.0f, -20.0f, 0 );
							UIManager.SetProcessState( UIManager.eUIID.UI00LY0006_BLACK, UIManager.eProcessState.Non, 0 );
							UIManager.SetStretchTex( UIManager.eUIID.UI00LY0006_BLACK, 0, true );

							CharacterManager.SetPosition( (CharacterManager.eCharaID)galviro_id, character_num, 0.0f, tl_y, 0.0f );

							CharacterManager.PlayAnimation( (CharacterManager.eCharaID)galviro_id,
							                                character_num,
							                                CharacterManager.eAnimID.ESCAPE, GetUVAnimScriptDataTop() );

							m_GalviroObtainWaitTime		= 0.0f;

							m_GalviroObtainMode = 5;

							SoundManager.PlaySE( SoundManager.eSE.KO_GALVIRO_WARP, 0, 1.0f, 0.0f, true );
						}
						else if( m_GalviroObtainMode == 5 )
						{
							// After 0.25 seconds of the escape, the notes are made with the big
							// flag false, mode 100 starts and the step moves to its message.
							if( m_GalviroObtainWaitTime > 0.25f )
							{
								// Note作成
								CharacterManager.MakeNote( (CharacterManager.eCharaID)galviro_id,
														   character_num,
														   "ColliNote",
														   false );

								m_GalviroObtainMode = 100;
								m_GetNoteInterval = galviro_info.m_GetNoteInterval;

								SoundManager.PlaySE( SoundManager.eSE.KO_EKISU_INSERT, 0, 1.0f, 0.0f, true );

								m_TutorialSubStep		= 2000;
								m_NextTutorialSubStep	= 0;
								m_TutorialWaitTime		= 0.0f;
							}
							else
							{
								m_GalviroObtainWaitTime += Time.deltaTime;
							}
						}
					}
				}
				else if( m_TutorialSubStep == 2000 )
				{
					// 実行頻度
					enable = false;
					// The note message opens after 0.5 seconds or a tap release.
					m_TutorialWaitTime += Time.deltaTime;
					if( m_TutorialWaitTime > 0.5f )
					{
						enable = true;
					}
					if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
					{
						enable = true;
					}

					if( enable == true )
					{
						MakeTutorialWindow( StringManager.eMesID.M021_04 );

						m_TutorialSubStep = 9000;

						m_NextTutorialSubStep = 3000;
						m_TutorialWaitTime = 0.0f;
					}
				}
				else if( m_TutorialSubStep == 3000 )
				{
					// ノート取得ガイド
					UIManager.MakeUI( UIManager.eUIID.UI10LY0002_HANDGET, 0, true );
					UIManager.SetPosition( UIManager.eUIID.UI10LY0002_HANDGET, 0.0f, 0.0f, -30.0f, 0 );
					UIManager.SetProcessState( UIManager.eUIID.UI10LY0002_HANDGET, UIManager.eProcessState.Non, 0 );
					UIManager.SetStretchTex( UIManager.eUIID.UI10LY0002_HANDGET, 0, false );

					m_TutorialSubStep		= 4000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
				}
				else if( m_TutorialSubStep == 4000 )
				{
					if( m_BonsaiMode == 1 )
					{
						int galviro_id = 0;
						int character_num = 1000000;

						GalviroInfo.BODY galviro_info = CharacterManager.GetGalviroInfo( (CharacterManager.eCharaID)galviro_id );

						// In mode 100 notes are gathered directly: once the interval is 0, a Began
						// or Moved touch is cast from the text camera with mask 1<<10, which
						// covers layer 10 only, and a ColliNote hit goes to GetNote.
						if( m_GalviroObtainMode == 100 )
						{
							if( CharacterManager.IsPlayingAnim( (CharacterManager.eCharaID)galviro_id, character_num ) == false )
							{
								CharacterManager.DeleteCharaObj( (CharacterManager.eCharaID)galviro_id, character_num );
							}

							m_GetNoteInterval -= Time.deltaTime;
							if( m_GetNoteInterval <= 0.0f )
							{
								m_GetNoteInterval = 0.0f;
							}

							// ノート取得
							if( touch.num == 1 && m_GetNoteInterval == 0.0f )
							{
								if( touch.info[0].phase == TouchPhase.Began || touch.info[0].phase == TouchPhase.Moved )
								{
									Ray ray = TextCameraManager.CalcRay( touch.info[0].position.x, touch.info[0].position.y, 0.0f );
									RaycastHit note_hit;
									int layer_mask = 1 << 10;
									if( Physics.Raycast( ray.origin, ray.direction, out note_hit, Mathf.Infinity, layer_mask ) &&
									    note_hit.collider.tag == "ColliNote" )
									{
										GetNote( note_hit, galviro_info );
									}
								}
							}

							// ノートなくなったら、bonsaiModeを0にして、タッチ有効に
							if( ItemManager.GetNoteNum() == 0 )
							{
								// With no notes left, a release ends the display. Otherwise bonsai
								// mode 2 waits for the next release.
								if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
								{
									m_BonsaiMode = 0;

									UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK, 0 );
									UIManager.DeleteUIObj( UIManager.eUIID.UI10LY0002_HANDGET, 0 );
									UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
									UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
									UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
									TextManager.DeleteTextObj( "GALVIRO_CATCH" );

									// オンプ処理
									GetOnpuUIMake( CharacterManager.GetAllNoteGalviroPoint(
											(CharacterManager.eCharaID)galviro_id, false ) );

									m_TutorialSubStep		= 9999;
									m_NextTutorialSubStep	= 0;
									m_TutorialWaitTime		= 0.0f;
								}
								else
								{
									m_BonsaiMode = 2;
								}
							}
						}
					}
					else if( m_BonsaiMode == 2 )
					{
						// This mode 2 waits for a release, whereas the play version waits for
						// touch.num 0.
						if( touch.num == 1 && touch.info[0].phase == TouchPhase.Ended )
						{
							m_BonsaiMode = 0;

							UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI10LY0002_HANDGET, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
							UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
							TextManager.DeleteTextObj( "GALVIRO_CATCH" );

							GetOnpuUIMake( CharacterManager.GetAllNoteGalviroPoint(
									(CharacterManager.eCharaID)m_GalviroObtainID, false ) );

							m_TutorialSubStep		= 9999;
							m_NextTutorialSubStep	= 0;
							m_TutorialWaitTime		= 0.0f;
						}
					}
				}
				else if( m_TutorialSubStep == 9000 )	// ウィンドウ表示中
				{
				}
				else if( m_TutorialSubStep == 9999 )
				{
					// Step 7 is saved here before its arrow is shown.
					SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 7;

					m_TutorialSubStep		= 0;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;

					SaveSaveData();
				}
				break;
			case 7:
				if( m_TutorialSubStep == 0 )
				{
					// The arrow is drawn at y -105 with the bottom banner and at -130 without it.
					ItemManager.MakeItem( ItemManager.eItemID.EF09_ARROWB, 0 );
					ItemManager.ChangeLayer( ItemManager.eItemID.EF09_ARROWB, 0, 0, 10 );
					if( IsDownBanner() == true )
					{
						ItemManager.SetPosition( ItemManager.eItemID.EF09_ARROWB, 0, -74.0f, -105.0f, 0.0f );
					}
					else
					{
						ItemManager.SetPosition( ItemManager.eItemID.EF09_ARROWB, 0, -74.0f, -130.0f, 0.0f );
					}
					ItemManager.SetScale( ItemManager.eItemID.EF09_ARROWB, 0, 1.5f, 1.5f, 1.0f );
					ItemManager.SetBillBoard( ItemManager.eItemID.EF09_ARROWB, 0, true );
					
					UIManager.SetProcessState( UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0 );
					
					UIManager.SetProcessState( UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0 );
					
					// Only the book button gets its ButtonBook process state back, at half grey.
					UIManager.SetProcessState( UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.ButtonBook, 0 );
					UIManager.SetColor( UIManager.eUIID.UI01LY0002_BTNBOOK, 0, new Color( 0.5f, 0.5f, 0.5f, 0.5f ), string.Empty );
					
					UIManager.SetProcessState( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0 );
					
					// Sub-step 2000 has no branch in step 7. Sub-state 9999 checks it when the
					// scene changes.
					m_TutorialSubStep		= 2000;
					m_NextTutorialSubStep	= 0;
					m_TutorialWaitTime		= 0.0f;
				}
				break;
			default:
				break;
			}
			break;
		case (int)eSubState.BonsaiLvUp:
			// The level-up UI stays until its animation ends. Then the flag is cleared, play
			// resumes and touch is re-enabled.
			if( UIManager.IsAnimEnd( UIManager.eUIID.UI12LY0000_BONLVUP, 0 ) == true )
			{
					UIManager.DeleteUIObj( UIManager.eUIID.UI12LY0000_BONLVUP, 0 );

				m_BonsaiLvUpFlg = false;
				SingletonMonoBehaviour<SceneManager>.Instance.m_StateManager.SetSubState( (int)eSubState.Process );

				UIManager.TouchEnable();
			}
			
			break;
		case (int)eSubState.Ending:	// エンディング
			// Nothing happens in the ending sub-state.
			break;

		case 9999:	// 終了
			// Buttons for the next scene are built before teardown.
			MakeUIButton( m_NextScene );
			// Leaving for Echo at step 7, sub-step 2000 saves step 9, which sends a later entry
			// straight to Echo.
			if( m_NextScene == eSceneState.Echo &&  SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step == 7 &&
			    m_TutorialSubStep == 2000 )
			{
				SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.tutorial_step = 9;
				m_TutorialSubStep		= 0;
				m_NextTutorialSubStep	= 0;
				m_TutorialWaitTime		= 0.0f;
				SaveSaveData();
			}

				// A reload of Cultivate keeps the alert jingle playing.
				if( m_NextScene != eSceneState.Cultivate )
				{
					// ジングル(アラート音)停止
					SoundManager.StopJINGLE( SoundManager.eJINGLE.KO_ALERT_01 );
				}

				// Item破棄
				ItemManager.DeleteItemObjAll();

				// テキスト破棄
				TextManager.DeleteTextObj( "BACK_TITLE" );

				// Button（小）破棄
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0003_BTNLARGE, 10 );

				// 盆栽Zoom
				UIManager.DeleteUIObj( UIManager.eUIID.UI02LY0002_BTNZOOM, 0 );

				// コダマ人口 + カレンダー
				UIManager.DeleteUIObj( UIManager.eUIID.UI09LY0000_KODAMANUM, 0 );
				// Both population UI instances, 0 and 1, are removed.
				UIManager.DeleteUIObj( UIManager.eUIID.UI09LY0000_KODAMANUM, 1);

				// 黒塗り半透明
				UIManager.DeleteUIObj( UIManager.eUIID.UI00LY0006_BLACK, 0 );

				// 盆栽完成ウィンドウ削除
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0010_COMPWIN, 0 );
				TextManager.DeleteTextObj( "COMP_INFO_A" );
				TextManager.DeleteTextObj( "COMP_INFO_B" );

				// コダマキャッチ
				UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_CATCH, 0 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0000_KLVUP, 0 );
				UIManager.DeleteUIObj( UIManager.eUIID.UI11LY0001_WINDOW, 0 );
				TextManager.DeleteTextObj( "GALVIRO_CATCH" );

				// Shop Item削除
				int ui_index;
				ui_index = 1000;
				// Shop item UI is removed at indices 1000, 2000, 3000 and 4000.
				UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM, ui_index );
				ui_index = 2000;
				UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM, ui_index );
				ui_index = 3000;
				UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM, ui_index );
				ui_index = 4000;
				UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM, ui_index );

				// Character全員消す
				CharacterManager.DeleteCharaObjAll();

				// Item破棄
				ItemManager.DeleteItemObjAll();

				// 植木・床・ライト破棄
				BackGroundManager.DeleteBgObjAll();

				// ゲット待ちコダマ
				if( m_GenerateData != null && m_GenerateData.Count > 0 )
				{
					// Pending spawns are emptied. Sub-state 1 rebuilds them from the save on the
					// next entry.
					for( int i = 0; i < m_GenerateData.Count; i++ )
					{
						m_GenerateData.RemoveAt( i ); i--;
					}
				}

				// Light Setting破棄
				LightManager.DeleteLightSettingAll();

				// Light Component破棄
				LightManager.DestroyLightComponent();

				// GalviroAd
				m_GalviroAdManage.GetComponent<GalviroAdManager>().IconHide();

				// The save is written before the marquee is removed and the main state changes.
				SaveSaveData();

				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.enable_mq == 1 )
				{
					MarqueeManager.DeleteMarqueeObj( "CULTIVATE_INFO" );
				}

				// Switching the main state is the last step, after all teardown.
				m_StateManager.SetMainState( (int)m_NextScene );
			break;

		case 200:
			// Sub-state 200 does nothing.
			break;

		default:
			// Any other sub-state value is reported along with the main state.
			StateError( m_StateManager.GetMainState(), m_StateManager.GetSubState() );
			break;
		}
	}
}
