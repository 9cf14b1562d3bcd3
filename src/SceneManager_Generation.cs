/*
 * Builds the description menu screen and runs the timed spawning that fills the bonsai with
 * galviro characters and insect pests. CheckSceneState is the per-frame dispatcher: it calls the
 * handler for the current main state and then CalcDispGalviroPoint. MakeGenerateData must run
 * first for a bonsai level, because it loads that level's spawn points into m_GenPointData and
 * copies the level's spawn caps into the m_Gen*Max fields. GenerateGalviro and CheckInsectPest
 * turn time elapsed since saved tick stamps into spawn counts, with NextGalviroTim setting the
 * spacing. CheckGenerateRate then picks a character and a free spawn point and queues it in
 * m_GenerateData, and GetGeneratePoint later maps the point to world coordinates.
 */
using UnityEngine;
using System;

public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    //	関数
	private static void MakeDescriptionScreen()
	{
		// Builds the menu from the shop background, a footer pair and six buttons. Every UIManager
		// call after a MakeUI must pass the same instance index as that MakeUI, otherwise it
		// changes a different instance; calls without an index go with the MakeUI that has none.
		UIManager.MakeUI( UIManager.eUIID.UI04LY0002_SHOPBG );
		UIManager.SetProcessState( UIManager.eUIID.UI04LY0002_SHOPBG, UIManager.eProcessState.Non );
		UIManager.MakeUI( UIManager.eUIID.UI04LY0001_FOOTER );
		// The negative Y scale of -0.5 mirrors this first footer copy at half height, and it is
		// placed at Y 0.25.
		UIManager.SetScale( UIManager.eUIID.UI04LY0001_FOOTER, 1f, -0.5f, 0f );
		UIManager.SetPosition( UIManager.eUIID.UI04LY0001_FOOTER, 0, 0.25f, 0 );
		UIManager.SetProcessState( UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non );
		// The second footer copy is instance 1. With the banner at the bottom it is 1.1 tall at Y
		// -0.05; otherwise it is 0.7 tall at Y -0.15.
		UIManager.MakeUI( UIManager.eUIID.UI04LY0001_FOOTER, 1 );
        if (IsDownBanner())
        {
            UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1f, 1.1f, 0f, 1);
            UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, 0, -0.050000004f, 0, 1);
        }
        else
        {
            UIManager.SetScale(UIManager.eUIID.UI04LY0001_FOOTER, 1f, 0.7f, 0f, 1);
            UIManager.SetPosition(UIManager.eUIID.UI04LY0001_FOOTER, 0, -0.15f, 0, 1);
        }
		UIManager.SetProcessState( UIManager.eUIID.UI04LY0001_FOOTER, UIManager.eProcessState.Non, 1 );
		// Six large buttons, instances 0 to 5, are stacked 0.12 apart from Y 0.32 down to -0.28,
		// each bound to one Description process state; a new button needs its own index and the
		// same spacing.
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f,  0.32f, 0f );
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f, 0.8f, 0f );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionBook);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0003_BTNLARGE, 0, false);
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE, 1 );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f,  0.2f, 0f, 1 );
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f, 0.8f, 0f, 1 );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionCultivate, 1);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0003_BTNLARGE, 1, false);
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE, 2 );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f,  0.08f, 0f, 2 );
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f, 0.8f, 0f, 2 );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionShop, 2);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0003_BTNLARGE, 2, false);
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE, 3 );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f, -0.04f, 0f, 3 );
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f, 0.8f, 0f, 3 );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionSound, 3);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0003_BTNLARGE, 3, false);
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE, 4 );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f, -0.16f, 0f, 4);
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f, 0.8f, 0f, 4 );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionAboutMic, 4);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0003_BTNLARGE, 4, false);
		UIManager.MakeUI( UIManager.eUIID.UI00LY0003_BTNLARGE, 5 );
		UIManager.SetPosition( UIManager.eUIID.UI00LY0003_BTNLARGE, 0f, -0.28f, 0f, 5 );
		UIManager.SetScale( UIManager.eUIID.UI00LY0003_BTNLARGE, 1f,  0.8f, 0f, 5 );
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0003_BTNLARGE, UIManager.eProcessState.DescriptionEnjoyment, 5);
		UIManager.SetStretchTex( UIManager.eUIID.UI00LY0003_BTNLARGE, 5, false );

        // Set when any wallpaper in the loop below reports new; it decides whether the NEW badge
        // is built.
        bool new_desc = false;
        // Holds the layout entry for the label being built: each label takes its string from one
        // message ID and its position, scale, anchor and colour from the matching B entry.
        StringManager.eMesID mes_id = StringManager.eMesID.M000_00;

		// For example, the shop label gets its text from M002_00 and its layout from M002_00B. All
		// six labels sit at Z -200, are turned 180 degrees on Y and are drawn fully opaque.
		TextManager.MakeText( "DESCRIPTION_SHOP", GetMessage( StringManager.eMesID.M002_00, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_00B;
		TextManager.SetPosition( "DESCRIPTION_SHOP", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_SHOP", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_SHOP", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_SHOP", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_SHOP", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );
		TextManager.MakeText( "DESCRIPTION_CULTIVATE", GetMessage( StringManager.eMesID.M002_02, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_02B;
		TextManager.SetPosition( "DESCRIPTION_CULTIVATE", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_CULTIVATE", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_CULTIVATE", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_CULTIVATE", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_CULTIVATE", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );
		TextManager.MakeText( "DESCRIPTION_BOOK", GetMessage( StringManager.eMesID.M002_04, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_04B;
		TextManager.SetPosition( "DESCRIPTION_BOOK", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_BOOK", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_BOOK", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_BOOK", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_BOOK", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );
		TextManager.MakeText( "DESCRIPTION_SOUND", GetMessage( StringManager.eMesID.M002_06, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_06B;
		TextManager.SetPosition( "DESCRIPTION_SOUND", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_SOUND", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_SOUND", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_SOUND", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_SOUND", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );
		TextManager.MakeText( "DESCRIPTION_ABOUTMIC", GetMessage( StringManager.eMesID.M002_08, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_08B;
		TextManager.SetPosition( "DESCRIPTION_ABOUTMIC", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_ABOUTMIC", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_ABOUTMIC", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_ABOUTMIC", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_ABOUTMIC", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );
		TextManager.MakeText( "DESCRIPTION_ENJOYMENT", GetMessage( StringManager.eMesID.M002_10, 0 ), SceneManager.eFont.FT01 );
		mes_id = StringManager.eMesID.M002_10B;
		TextManager.SetPosition( "DESCRIPTION_ENJOYMENT", GetMessageItem( mes_id, 0 ).m_PosX, GetMessageItem( mes_id, 0 ).m_PosY, -200 );
		TextManager.SetRotation( "DESCRIPTION_ENJOYMENT", 0f, 180f, 0f );
		TextManager.SetScale( "DESCRIPTION_ENJOYMENT", GetMessageItem( mes_id, 0 ).m_SclX, GetMessageItem( mes_id, 0 ).m_SclY, 0 );
		TextManager.SetTextAnchor( "DESCRIPTION_ENJOYMENT", GetMessageItem( mes_id, 0 ).m_Anchor );
		TextManager.SetColor( "DESCRIPTION_ENJOYMENT", GetMessageItem( mes_id, 0 ).m_ColR, GetMessageItem( mes_id, 0 ).m_ColG, GetMessageItem( mes_id, 0 ).m_ColB, 1f );


        // New アラート
        for (int i = 0; i < 8; i++)
        {
            // Only wallpapers 0 to 7 are checked. The loop does not stop at the first hit, but the
            // result is the same.
            if (IsNewWallPaper(i))
            {
                new_desc = true;
            }
        }

        if (new_desc)
        {
            // Badge instance 2005 is drawn at half size at X 0.3, Y -0.275, level with the lowest
            // button at Y -0.28. It exists only when new_desc is true.
            UIManager.MakeUI(UIManager.eUIID.UI06LY0005_NEW, 2005);
            UIManager.SetPosition(UIManager.eUIID.UI06LY0005_NEW, 0.3f, -0.275f, 0f, 2005);
            UIManager.SetScale(UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0f, 2005);
            UIManager.SetProcessState(UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, 2005);
            UIManager.SetStretchTex(UIManager.eUIID.UI06LY0005_NEW, 2005, false);
            UIManager.SetStretchPos(UIManager.eUIID.UI06LY0005_NEW, 2005, false);
        }
    }


    // ********************************************************************
    // * メインフロー
    // ********************************************************************
	private void CheckSceneState( eSceneState scene_state )
	{
		// Runs one frame of the handler for the current main state; an unknown value goes to
		// StateError with sub-state 0.
		switch( scene_state )
		{
		case eSceneState.Init:
			Init();
			break;
		case eSceneState.Logo:
			Logo();
			break;
		case eSceneState.Title:
			Title();
			break;
		case eSceneState.Cultivate:
			Cultivate();
			break;
		case eSceneState.Echo:
			Echo();
			break;
		case eSceneState.Shop:
			Shop();
			break;
		case eSceneState.Description:
			Description();
			break;
		default:
			StateError( (int)scene_state, 0 );
			break;
		}

		// Runs after every branch, the default included, so the shown point total is recalculated
		// each frame in any scene.
		CalcDispGalviroPoint();
	}


	/// <summary>
	/// Receives a main state and a sub state that no case matched; its body is empty, so the call
	/// has no effect.
	/// </summary>
	private void StateError( int state_m, int state_s )
	{
	}


	// ********************************************************************
	// * 発生に必要なデータを生成する
	// * MakeGenerateData( 木のレベル )
	// ********************************************************************
	private static bool MakeGenerateData( int bonsai_level )
	{
		// Builds the per-level file name with a two-digit level; for example, level 3 gives
		// c_GeneratePointDataName + "03.bin".
		string name = c_GeneratePointDataName + bonsai_level.ToString( "00" ) + ".bin";

		int		i = 0;
		// i is the read cursor, and every header check and every GetSaveData call advances it, so
		// the reads below must stay in file order.
		byte[]	data = FilePackManager.GetSeparateData( name );

		// The data must start with the characters G, P, D and a space, followed by a byte equal to
		// bonsai_level. On any mismatch the method returns false and leaves m_GenPointData and the
		// caps unchanged.
		if( data[ i++ ] == 'G' )
		{
			if( data[ i++ ] == 'P' )
			{
				if( data[ i++ ] == 'D' )
				{
					if( data[ i++ ] == ' ' )
					{
						if( bonsai_level == (byte)GetSaveData( typeof(byte), data, ref i ) )
						{
							// Next come a point count and then that many records, each an int
							// gen_id followed by floats pos_x, pos_y and pos_z. The array is
							// replaced, not appended to.
							int	num = (int)GetSaveData( typeof(int), data, ref i );
							SceneManager.Instance.m_GenPointData = new GEN_POINT[ num ];
							for( int index = 0; index < num; index++ )
							{
								SceneManager.Instance.m_GenPointData[ index ].gen_id = (int)GetSaveData( typeof(int), data, ref i );
								SceneManager.Instance.m_GenPointData[ index ].pos_x = (float)GetSaveData( typeof(float), data, ref i );
								SceneManager.Instance.m_GenPointData[ index ].pos_y = (float)GetSaveData( typeof(float), data, ref i );
								SceneManager.Instance.m_GenPointData[ index ].pos_z = (float)GetSaveData( typeof(float), data, ref i );
							}

							// 出現する小玉の最大数を決めちゃう
							for( int index = 0; index < SceneManager.Instance.m_BonsaiMax; index++ )
							{
								// The caps come from the first m_BonsaiInfo entry whose m_Level
								// equals the level. If no entry matches, the four m_Gen*Max values
								// keep their old contents and the method still returns true.
								if( bonsai_level == SceneManager.Instance.m_BonsaiInfo[ index ].m_Level )
								{
									SceneManager.Instance.m_GenGalviroMax				= SceneManager.Instance.m_BonsaiInfo[ index ].m_GalviroMax;
									SceneManager.Instance.m_GenInsectPestMax			= SceneManager.Instance.m_BonsaiInfo[ index ].m_InsectPestMax;
									SceneManager.Instance.m_GenGalviroTotalMax			= SceneManager.Instance.m_BonsaiInfo[ index ].m_GalviroTotalMax;
									SceneManager.Instance.m_GenInsectPestTotalMax		= SceneManager.Instance.m_BonsaiInfo[ index ].m_InsectPestTotalMax;
									break;
								}
							}

							return( true );
						}
					}
				}
			}
		}

		return( false );
	}


	// ********************************************************************
	// * 小玉を生成する領域を決める
	// ********************************************************************
	private float GenerateGalviro()
	{
		// The return value is -1 when nothing is done (no spuit set, or a tutorial block),
		// otherwise the seconds computed below. It stays 0 when the count is already at its cap or
		// the clock is before spuit_start_ticks.
		long		time = 0;

		// With spuit_set_type 0 the method returns at once, so an expired rare window is not
		// cleared on this call.
		if( m_SaveData.spuit_set_type == 0 )
		{
			return( -1f );
		}

		// Below the cap, the time elapsed since spuit_start_ticks is turned into spawns. At the
		// cap, the else branch pins the timer to now, so time spent full is never counted later.
		if( GetAppearGalviroNum() < GetAppearGalviroMax() )
		{
			long	hh = 0;
			long	mm = 0;
			long	ss = 0;
			int		rare_index = 0;
			int		rare_num = 0;

			// 吸い込んだ時間を求める
			if( System.DateTime.Now.Ticks >= m_SaveData.spuit_start_ticks )
			{
				// rare_index is taken only while now lies in the range from rare_start_ticks up
				// to, but not including, rare_end_ticks; otherwise it stays 0.
				if( System.DateTime.Now.Ticks >= m_SaveData.rare_start_ticks )
				{
					if( System.DateTime.Now.Ticks < m_SaveData.rare_end_ticks )
					{
						rare_index = m_SaveData.rare_index;
					}
				}

				// 生成されるスペースを求める
				long	space_secs = NextGalviroTim( GetAppearGalviroNum() );

				// During the tutorial, spawning is allowed only at tutorial step 2 with sub-step
				// 1100, and then with zero spacing. Every other tutorial case restarts the timer
				// and returns -1, so no time builds up.
				if( IsTutorial() )
				{
					// チュートリアル中
					if( SceneManager.Instance.m_SaveData.tutorial_step == 2 )
					{
						if( m_TutorialSubStep == 1100 )
						{
							space_secs = MathManager.ConvHHMMSS2Sec( 0, 0, 0 );
						}
						else
						{
							m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
							return( -1f );
						}
					}
					else
					{
						m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
						return( -1f );
					}
				}

				// Only the ss output of ConvTicks2HHMMSS is used as the elapsed budget; hh and mm
				// are filled but not read afterwards.
				MathManager.ConvTicks2HHMMSS( System.DateTime.Now.Ticks - m_SaveData.spuit_start_ticks, ref hh, ref mm, ref ss );
				int		num = 0;
				long	space_ticks = ss;
				int		index;

				// スペースの時間から、生成出来る小玉の数を求める
				for( index = 0; GetAppearGalviroNum() + index < GetAppearGalviroMax(); index++ )
				{
					// Each further spawn costs NextGalviroTim for the count it would reach, so the
					// spacing grows. With a 60 s interval, no items, 0 present and ss = 150, the
					// first costs 60 (leaving 90, num 1) and the second costs 120 (leaving -30),
					// so num ends at 1.
					space_ticks -= NextGalviroTim( GetAppearGalviroNum() + index );

					if( space_ticks < 0 )
					{
						break;
					}
					num++;
				}

				// 一つ生成したときの余りの時間を求める
				time = space_secs - ss;

				// 生成数は、足りない分なので反転する
				if( ss < 0 )
				{
					// After the loop num is never negative, so this matters only for a negative
					// ss, where it makes num zero or less and the spawning block is skipped.
					num = -num;
				}

				// 発生する必要があるなら
				if( num > 0 )
				{
					// num 数分生成させる
					for( index = 0; index < num; index++ )
					{
						// 生成数が既定値に満たない場合の処理
						if( GetAppearGalviroNum() >= GetAppearGalviroMax() )
						{
							break;
						}

						// One spawn is attempted per counted slot, and CheckGenerateRate may
						// refuse. On success, spuit_start_ticks moves forward by
						// NextGalviroTim(count - 1) seconds, so only the time used up is removed
						// and the rest carries over; bit 2 of butterfly_net_capture_num is also
						// cleared.
						if( CheckGenerateRate( rare_index, 0f, 0f, 0 ) )
						{
							// 一つ生成するときの余りの時間を求める
							time = NextGalviroTim( GetAppearGalviroNum() - 1 );

							// 小玉を生成してきた時間を計算しなおす
							m_SaveData.spuit_start_ticks += MathManager.ConvHHMMSS2Ticks( 0, 0, time );

							// 小玉の捕獲状態をリセットする
							SceneManager.Instance.m_SaveData.butterfly_net_capture_num &= ~( 1 << 2 );
						}
					}
				}
			}
		}
		else
		{
// While at the cap the start stamp follows the clock, so once a galviro leaves, the spacing counts
// from the last call made at the cap.
m_SaveData.spuit_start_ticks = System.DateTime.Now.Ticks;
		}

		// Once the rare window has passed, all three rare fields are zeroed. This runs on every
		// path except the early returns.
		if( System.DateTime.Now.Ticks > m_SaveData.rare_end_ticks )
		{
			m_SaveData.rare_start_ticks = 0;
			m_SaveData.rare_end_ticks = 0;
			m_SaveData.rare_index = 0;
		}

		return( time );
	}


	// ********************************************************************
	// * 次に小玉が発生するまでの時間を求める
	// * NextGalviroTim( 発生した小玉の数 )
	// ********************************************************************
	private long NextGalviroTim( int kodamanum )
	{
		// 次に小玉が発生するまでの時間（単位：秒）
		long		time_sec = 0;

		// Holds the number of seconds to cut from the spacing, built from the marquee item and
		// then MushiKorori.
		int			calc_temp = 0;
		// bonsai_level in the save is 1-based and m_BonsaiInfo is 0-based. The level's interval is
		// then multiplied by kodamanum + 1; for example, 30 s with 2 already present gives 90 s.
		int			bonsai_level = (int)m_SaveData.bonsai_level - 1;

		// 次に小玉が生成する時間
		time_sec = MathManager.ConvHHMMSS2Sec( m_BonsaiInfo[ bonsai_level ].m_IntervalGalviroHour, m_BonsaiInfo[ bonsai_level ].m_IntervalGalviroMin, m_BonsaiInfo[ bonsai_level ].m_IntervalGalviroSec );

		// 次に小玉が生成する時間 x 発生した小玉の数
		time_sec *= ( kodamanum + 1 );

		// 虹虫の使用を考慮
		if( m_SaveData.get_item_num[ c_LayerMarquee ] > 0 )
		{
			// ParamA works as a percentage of the already multiplied time: 100 s with ParamA 20
			// gives a 20 s cut. The int cast drops fractions.
			calc_temp = (int)( time_sec * m_ItemInfo[ c_LayerMarquee ].m_ParamA / 100f );
		}

		// むしこ〜の使用を考慮する
		if( MushiKorori() != 0 )
		{
			// むしこ〜で短縮する時間
			float[] rate = { 0f, 0.3f, 0.5f };

			// 比率
			if( calc_temp == 0 )
			{
				// MushiKorori must return 0, 1 or 2, which index rate and give 0, 30 or 50
				// percent. Used alone, it cuts that share of time_sec.
				calc_temp = (int)( time_sec * rate[ MushiKorori() ] );
			}
			else
			{
				// After a marquee cut, MushiKorori enlarges that cut instead of cutting time_sec.
				// For example, a 20 s cut at level 1 becomes 20 + 6 = 26 s, leaving 74 of 100.
				calc_temp += (int)( calc_temp * rate[ MushiKorori() ] );
			}
		}

		// 発生した時間から、行動を短縮した分を引く
		time_sec -= calc_temp;
		// Only a negative result is raised to 1 s, and an exact zero is returned as 0. For
		// example, 100 s with ParamA 100 and MushiKorori 2 gives 100 - 150, which is raised to 1.
		if( time_sec < 0 )
		{
			time_sec = 1;
		}

		return( time_sec );
	}


	// ********************************************************************
	// * 虫害を発生させるか求める
	// * CheckInsectPest()
	// ********************************************************************
	private bool CheckInsectPest()
	{
		// The tutorial never spawns pests and leaves the pest timers as they are.
		if( IsTutorial() )
		{
			return( false );
		}

		// day and days receive the first two outputs of ConvTicks2HHMMSS; only sec is used.
		long		day = 0;
		long		days = 0;
		long		sec = 0;

		// スペースの時間から生成出来る数を調べていく
		if( System.DateTime.Now.Ticks >= m_SaveData.no_insect_pest_start_ticks
		 && System.DateTime.Now.Ticks < m_SaveData.no_insect_pest_end_ticks )
		{
			// During a no-pest period all three pest timers are zeroed, so the schedule starts
			// over after the period ends.
			m_SaveData.spuit_start_insect_pest_ticks = 0;
			m_SaveData.spuit_insect_pest_space_ticks = 0;
			m_SaveData.spuit_fall_space_ticks = 0;
		}
		else
		{
			// 小玉が一匹でもいなくなったらリセットする
			if( GetAppearGalviroNum() < GetAppearGalviroMax() )
			{
				// Pests build up only while every galviro slot is filled; any gap zeroes the
				// timers again.
				m_SaveData.spuit_start_insect_pest_ticks = 0;
				m_SaveData.spuit_insect_pest_space_ticks = 0;
				m_SaveData.spuit_fall_space_ticks = 0;
			}
			else if( m_SaveData.spuit_start_insect_pest_ticks == 0 )
			{
// On the first full check, the first pest is due the level's appear delay after spuit_start_ticks,
// and both spacing fields take the level's pest interval (level index bonsai_level - 1).
m_SaveData.spuit_start_insect_pest_ticks = m_SaveData.spuit_start_ticks + MathManager.ConvHHMMSS2Ticks( m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_AppearInsectPestHour, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_AppearInsectPestMin, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_AppearInsectPestSec );
m_SaveData.spuit_insect_pest_space_ticks = MathManager.ConvHHMMSS2Ticks( m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestHour, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestMin, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestSec );
m_SaveData.spuit_fall_space_ticks = MathManager.ConvHHMMSS2Ticks( m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestHour, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestMin, m_BonsaiInfo[ SceneManager.Instance.m_SaveData.bonsai_level - 1 ].m_IntervalInsectPestSec );
			}
		}

		// 虫が既定の数以上生成することはない
		if( CharacterManager.GetInsectPestNum() + GetGenerateInsectPestNum() >= m_GenInsectPestTotalMax )
		{
			// Living pests plus queued pests are counted against m_GenInsectPestTotalMax, so the
			// cap also covers pests not yet placed.
			return( false );
		}

		// 発生地点を決める
		if( System.DateTime.Now.Ticks >= m_SaveData.spuit_start_insect_pest_ticks )
		{
			// A zero spacing means the timers were reset above and no schedule is running.
			if( m_SaveData.spuit_insect_pest_space_ticks <= 0 )
			{
				return( false );
			}

			// 吸い込んだ時間を求める
			MathManager.ConvTicks2HHMMSS( ( System.DateTime.Now.Ticks - m_SaveData.spuit_start_insect_pest_ticks ), ref day, ref days, ref sec );
			// As in GenerateGalviro, only the sec output of each conversion is used.
			long		calc_temp1_ticks = sec;

			// 生成されるスペースを求める
			MathManager.ConvTicks2HHMMSS( m_SaveData.spuit_insect_pest_space_ticks, ref day, ref days, ref sec );
			long		calc_temp2_ticks = sec;

			// num is the number of whole intervals that have passed; for example, 250 s elapsed
			// with a 60 s interval gives num 4 and 10 s left over.
			int			num = (int)( calc_temp1_ticks / calc_temp2_ticks );
			if( num > 0 )
			{
				for( int i = 0; i < num; i++ )
				{
					// Up to num pests are spawned, stopping at the first GenerateInsectPest
					// failure.
					if( GenerateInsectPest(
							m_SaveData.spuit_start_insect_pest_ticks
							, m_SaveData.spuit_start_insect_pest_ticks
							, m_SaveData.spuit_fall_space_ticks
							, 0f
							, 0f ) )
					{
						continue;
					}
					else
					{
						break;
					}
				}

				// 計算に使った分を飛ばす
				m_SaveData.spuit_start_insect_pest_ticks = System.DateTime.Now.Ticks;
				// The start stamp becomes now minus the leftover seconds (10 s in the example), so
				// progress toward the next pest is kept. The method returns true whenever num was
				// positive, even if no pest was made.
				m_SaveData.spuit_start_insect_pest_ticks -= MathManager.ConvHHMMSS2Ticks( 0, 0, ( calc_temp1_ticks - ( calc_temp2_ticks * num ) ) );

				return( true );
			}
		}

		return( false );
	}


	// ********************************************************************
	// * 生成待ちの小玉の数を求める
	// * GetGenerateGalviroNum()
	// ********************************************************************
	public static int GetGenerateGalviroNum()
	{
		// Counts queued entries that are not pests. m_CharacterId is 1-based against eCharaID,
		// hence the -1. A null or empty queue gives 0. The method is static, so it reads the queue
		// through SceneManager.Instance.
		int		num = 0;

		if( SceneManager.Instance.m_GenerateData != null
		 && SceneManager.Instance.m_GenerateData.Count > 0 )
		{
			for( int i = 0; i < SceneManager.Instance.m_GenerateData.Count; i++ )
			{
				if( SceneManager.Instance.m_GenerateData[ i ].m_CharacterId - 1 != (int)CharacterManager.eCharaID.NP03_GAICHU )
				{
					num++;
				}
			}
		}

		return( num );
	}

	// ********************************************************************
	// * 生成待ちの虫の数を求める
	// * GetGenerateInsectPestNum()
	// ********************************************************************
	private int GetGenerateInsectPestNum()
	{
		// Works like GetGenerateGalviroNum but counts only queued entries whose character is
		// NP03_GAICHU.
		int		num = 0;

		if( m_GenerateData != null
		 && m_GenerateData.Count > 0 )
		{
			for( int i = 0; i < m_GenerateData.Count; i++ )
			{
				if( m_GenerateData[ i ].m_CharacterId - 1 == (int)CharacterManager.eCharaID.NP03_GAICHU )
				{
					num++;
				}
			}
		}

		return( num );
	}


	// ********************************************************************
	// * CheckGenerateRate	小玉を生成する
	// * rate_index			小玉を生成する確率
	// * gen_start_sec		生成するのに必要な時間
	// * gen_fluct_sec		生成するのに必要な時間のゆらぎ
	// * fall_perc			乾く％
	// ********************************************************************
	private bool CheckGenerateRate( int rate_index, float gen_start_sec = 0f, float gen_fluct_sec = 5f, int fall_perc = 0 )
	{
		// Living galviro plus queued galviro may not reach m_GenGalviroTotalMax; at the cap
		// nothing is drawn.
		if( ( CharacterManager.GetGalviroNum() + GetGenerateGalviroNum() ) >= m_GenGalviroTotalMax )
		{
			return( false );
		}


		// Holds the weight of the entry being tested; after each entry that does not end the
		// method, the weight is subtracted from rate_rand.
		int		rare_num = 0;

		// データメンテ用
		rate_index = 0;

		// rate_index has just been overwritten with 0, so every draw uses index 0 whatever the
		// caller passed. retry starts the whole draw again when the picked character has never
		// been obtained while IsNewAppearGalviro is true.
		bool	retry = true;
		while( retry )
		{
			retry = false;

			// The m_Gen* tables are indexed by bonsai_level as stored and by spuit_set_type,
			// unlike m_BonsaiInfo, which uses bonsai_level - 1. rate_rand is drawn against the
			// total weight of that slot.
			int		rate_rand = MathManager.Rand( m_GenMaxRate[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_index ] );
			bool	rate_check = false;
			int		chr_id = 0;
			int		time_zone = m_SaveData.time_zone;
			// During the tutorial the time zone is forced to 0.
			if( IsTutorial() )
			{
				time_zone = 0;
			}

			// この排出状態から排出されうるキャラクター
			for( int rate_num = 0; rate_num < m_GenRateNum[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ]; rate_num++ )
			{
				// type_gen gives the time zones the entry's character may appear in: 0, 1 and 2
				// allow one zone each, 3 allows zones 0 and 1, 4 allows 1 and 2, 5 allows 2 and 0,
				// and 6 or any other value allows all zones.
				int		type_gen = m_GalviroInfo[ m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_Galviro_ID - 1 ].m_GenTime;

				rate_check = false;
				switch( type_gen )
				{
				case 0:
					if( time_zone == 0 )
					{
						rate_check = true;
					}
					break;
				case 1:
					if( time_zone == 1 )
					{
						rate_check = true;
					}
					break;
				case 2:
					if( time_zone == 2 )
					{
						rate_check = true;
					}
					break;
				case 3:
					if( time_zone == 0 || time_zone == 1 )
					{
						rate_check = true;
					}
					break;
				case 4:
					if( time_zone == 1 || time_zone == 2 )
					{
						rate_check = true;
					}
					break;
				case 5:
					if( time_zone == 2 || time_zone == 0 )
					{
						rate_check = true;
					}
					break;
				case 6:
					rate_check = true;
					break;
				default:
					rate_check = true;
					break;
				}
				// Outside its zones an entry keeps its weight but yields m_ChangeGalviro_ID
				// instead of its own character.
				if( rate_check == false )
				{
					chr_id = m_GalviroInfo[ m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_Galviro_ID - 1 ].m_ChangeGalviro_ID;
				}
				else
				{
					chr_id = m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_Galviro_ID;
				}

				// eRare.Normal uses m_RateA, Upx1 uses m_RateB and Upx2 uses m_RateC; any other
				// value weighs 0.
				switch( (eRare)rate_index )
				{
				case eRare.Normal:
					rare_num = m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_RateA;
					break;
				case eRare.Upx1:
					rare_num = m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_RateB;
					break;
				case eRare.Upx2:
					rare_num = m_GenRateInfo[ (int)m_SaveData.bonsai_level ][ (int)m_SaveData.spuit_set_type ][ rate_num ].m_RateC;
					break;
				default:
					rare_num = 0;
					break;
				}
				// This is a weighted pick in table order. With weights 50, 30 and 20 and rate_rand
				// 65, the first test fails (65 - 50 leaves 15) and the second matches (15 < 30).
				if( rate_rand < rare_num )
				{
					// A retry throws away this pick: the break leaves the entry loop, and the
					// while loop draws a new rate_rand.
					if( IsNewAppearGalviro() && SceneManager.Instance.m_SaveData.get_galviro_num[ chr_id - 1 ] == 0 )
					{
						Debug.Log( "retry char : " + ( chr_id - 1 ) );
						retry = true;
						break;
					}

					Debug.Log( "next char : " + ( chr_id - 1 ) );

					int		point_num = 0;
					int[]	point_index = new int[ m_GenPointData.Length ];
					// move_type sets the gen_id a point needs: type 0 takes gen_id 1 or 2, types 1
					// to 5 each take one fixed gen_id, type 6 takes c_LayerFade, and 7, 8 or any
					// other value take any point.
					int		move_type = m_GalviroInfo[ chr_id - 1 ].m_MoveType;

					for( int i = 0; i < m_GenPointData.Length; i++ )
					{
						rate_check = false;
						switch( move_type )
						{
						case 0:
							if( m_GenPointData[ i ].gen_id == 1 || m_GenPointData[ i ].gen_id == 2 )
							{
								rate_check = true;
							}
							break;
						case 1:
							if( m_GenPointData[ i ].gen_id == 1 )
							{
								rate_check = true;
							}
							break;
						case 2:
							if( m_GenPointData[ i ].gen_id == 2 )
							{
								rate_check = true;
							}
							break;
						case 3:
							if( m_GenPointData[ i ].gen_id == 5 )
							{
								rate_check = true;
							}
							break;
						case 4:
							if( m_GenPointData[ i ].gen_id == 10 )
							{
								rate_check = true;
							}
							break;
						case 5:
							if( m_GenPointData[ i ].gen_id == 18 )
							{
								rate_check = true;
							}
							break;
						case 6:
							if( m_GenPointData[ i ].gen_id == SceneManager.c_LayerFade )
							{
								rate_check = true;
							}
							break;
						case 7:
						case 8:
							rate_check = true;
							break;
						default:
							rate_check = true;
							break;
						}

						if( rate_check == false )
						{
							continue;
						}

						// 他の小玉のいない場所選ぶ
						if( m_GenerateData != null
						 && m_GenerateData.Count > 0 )
						{
							for( int j = 0; j < m_GenerateData.Count; j++ )
							{
								// A point already held by a queued entry is skipped; only the
								// queue is checked here, not characters already placed.
								if( m_GenerateData[ j ].m_PointIndex == i )
								{
									rate_check = false;
									break;
								}
							}
						}

						if( rate_check == false )
						{
							continue;
						}

						// 猫の場合、半分済ますと猫が出現設定しているかチェック
						if( chr_id - 1 == (int)CharacterManager.eCharaID.NP05_KODAMASKAT )
						{
							bool		all = true;

							for( int j = 0; j < SceneManager.Instance.m_SaveData.exist_galviro_num; j++ )
							{
								if( j == (int)CharacterManager.eCharaID.NP01_KODAMAMERI
								 || j == (int)CharacterManager.eCharaID.NP05_KODAMASKAT
								 || j == (int)CharacterManager.eCharaID.NP06_KODAMAILNOS
								 || j == (int)CharacterManager.eCharaID.NP03_GAICHU
									)
								{
									continue;
								}
								if( SceneManager.Instance.m_SaveData.get_galviro_num[ j ] == 0 )
								{
									all = false;
									break;
								}
							}

							if( all == false )
							{
								continue;
							}
						}

						point_index[ point_num++ ] = i;
					}

					// With no candidate point, control falls through to the subtraction below.
					// rate_rand is then negative, so the next entry with weight zero or more
					// matches, and the pick moves to that entry.
					if( point_num > 0 )
					{
						// One candidate is chosen at random. The queued entry stores the point
						// index, the 1-based character ID, two zero vectors and a delay drawn from
						// gen_start_sec and gen_fluct_sec.
						int		index = point_index[ MathManager.Rand( point_num ) ];

						if( m_GenerateData != null )
						{
m_GenerateData.Add( new GenerateData( index, chr_id, new Vector3( 0f, 0f, 0f ), new Vector3( 0f, 0f, 0f ), MathManager.Rand( gen_start_sec, gen_fluct_sec ) ) );
							// The save counts every queued galviro here.
							m_SaveData.gen_galviro_num++;

							return( true );
						}
					}
				}

				rate_rand -= rare_num;
			}
		}

		// Reached when rate_rand passes every weight without a successful queue entry.
		return( false );
	}


	// ********************************************************************
	// * 発生地点の座標を求める
	// * GetGeneratePoint( キャラID, 発生地点の番号 )
	// ********************************************************************
	public static Vector3 GetGeneratePoint( CharacterManager.eCharaID char_id, int point_index )
	{
		// point_index must be valid for the m_GenPointData loaded by MakeGenerateData. The stored
		// X and Z are negated to give the world position, and some characters are lowered:
		// NP04_KODAMANJU and NP04_KODAMANJU2 by 4, and NP05_KODAMASKAT by 12.
		float	adj_y = 0f;
		if( char_id == CharacterManager.eCharaID.NP04_KODAMANJU )
		{
			adj_y = -4f;
		}
		else if( char_id == CharacterManager.eCharaID.NP04_KODAMANJU2 )
		{
			adj_y = -4f;
		}
		else if( char_id == CharacterManager.eCharaID.NP05_KODAMASKAT )
		{
			adj_y = -12f;
		}

		return( new Vector3(
			-SceneManager.Instance.m_GenPointData[ point_index ].pos_x,
			SceneManager.Instance.m_GenPointData[ point_index ].pos_y + adj_y,
			-SceneManager.Instance.m_GenPointData[ point_index ].pos_z ) );
	}
}
