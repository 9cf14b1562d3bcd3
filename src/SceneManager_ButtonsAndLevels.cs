using UnityEngine;
using System;

// --------------------------------------
//	シーン共通管理処理 [SceneManager.cs]
// --------------------------------------

/// <summary>
//シーン状態管理
/// </summary>
public partial class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	// メニュー画面のボタン表示
	static void MakeUIButton( eSceneState scene_state )
	{
		bool	small_screen = false;
		// pos_ez holds one small upward y offset per menu button: index 0 is the farm button, 1
		// the book button, 2 the shop button and 3 the tutorial button. Only the button of the
		// current screen gets 0.02. In Shop, for example, the shop button ends at y = -0.45 + 0.02
		// = -0.43 while the other three stay at -0.45.
		float[]	pos_ez = new float[4];

		pos_ez[0] = 0.0f;
		pos_ez[1] = 0.0f;
		pos_ez[2] = 0.0f;
		pos_ez[3] = 0.0f;

		// セット表示
		if( scene_state == eSceneState.Cultivate ||
			scene_state == eSceneState.Echo ||
			scene_state == eSceneState.Shop ||
			scene_state == eSceneState.Description ) {
			// The four menu buttons and the two plates are created only for these four screens.
			// For any other state, the default branch of the switch below deletes the same objects
			// instead. Each button gets its own process state and has texture and position
			// stretching turned off.
			UIManager.MakeUI( UIManager.eUIID.UI01LY0000_BTNSHOP,   0, true );
			// The shop button's x scale is read right after MakeUI, before the switch below sets
			// any scale. An exact 1.0 sets small_screen, which later changes how all four buttons
			// animate.
			if( UIManager.GetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, 0 ).x == 1.0f ) {
				small_screen = true;
			}
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0000_BTNSHOP,  UIManager.eProcessState.ButtonShop, 0 );
			UIManager.SetStretchTex( UIManager.eUIID.UI01LY0000_BTNSHOP, 0, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI01LY0000_BTNSHOP, 0, false );

			UIManager.MakeUI( UIManager.eUIID.UI01LY0001_BTNFARM,   0, true );
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.ButtonFarm, 0 );
			UIManager.SetStretchTex( UIManager.eUIID.UI01LY0001_BTNFARM, 0, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI01LY0001_BTNFARM, 0, false );

			UIManager.MakeUI( UIManager.eUIID.UI01LY0002_BTNBOOK,    0, true );
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0002_BTNBOOK,   UIManager.eProcessState.ButtonBook, 0 );
			UIManager.SetStretchTex( UIManager.eUIID.UI01LY0002_BTNBOOK, 0, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI01LY0002_BTNBOOK, 0, false );

			UIManager.MakeUI( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,    0, true );
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,   UIManager.eProcessState.ButtonTutorial, 0 );
			UIManager.SetStretchTex( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0, false );

			// Both plates sit at y -0.335, and the KP plate is also pushed to z -3.0. Echo later
			// deletes only the LV plate, and Description deletes both.
			UIManager.MakeUI( UIManager.eUIID.UI03LY0000_KPPLATE, 0, true );
			UIManager.SetPosition( UIManager.eUIID.UI03LY0000_KPPLATE, 0.0f, -0.335f, 0.0f, 0 );
			UIManager.SetProcessState( UIManager.eUIID.UI03LY0000_KPPLATE,  UIManager.eProcessState.KpPlate, 0 );
			UIManager.SetPositionZ( UIManager.eUIID.UI03LY0000_KPPLATE, -3.0f, 0 );

			UIManager.MakeUI( UIManager.eUIID.UI04LY0000_LVPLATE, 0, true );
			UIManager.SetPosition( UIManager.eUIID.UI04LY0000_LVPLATE, 0.0f, -0.335f, 0.0f, 0 );
			UIManager.SetProcessState( UIManager.eUIID.UI04LY0000_LVPLATE,  UIManager.eProcessState.Lvplate, 0 );
		}
		// These are the scale settings for the switch. The current screen's button restarts at
		// decide_scale (0.2) and grows toward scale0 (0.6) with change rate change_scale. Every
		// other button heads toward ext_scale (0.5) with change_scale2. Both rates are 8.0 here.
		float	decide_scale = 0.2f;
		float	ext_scale = 0.5f;
		float	scale0 = 0.6f;
		float	change_scale = 8.0f;
		float	change_scale2 = 8.0f;

		switch( scene_state ) {
		// 植物欄画面
		case eSceneState.Cultivate:
			// On the Cultivate screen, the farm button is the selected one. Its process state is
			// replaced with Non, and its y offset is raised by 0.02.
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0 );
			pos_ez[0] = 0.02f;
			// The grow-from-0.2 effect restarts only when the farm button is not already at 0.6.
			// Re-entering Cultivate while the button is at full size therefore leaves it as is.
			// Echo guards its book button the same way, but Shop and Description reset their
			// buttons on every call.
			if( UIManager.GetScale( UIManager.eUIID.UI01LY0001_BTNFARM, 0 ).x != scale0 ) {
				UIManager.SetScale( UIManager.eUIID.UI01LY0001_BTNFARM, decide_scale, decide_scale, 0.0f, 0 );
				UIManager.SetTargetScale( UIManager.eUIID.UI01LY0001_BTNFARM, scale0, scale0, 0.0f, 0 );
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0001_BTNFARM, change_scale, 0 );
			}
			// The three buttons that are not selected are retargeted to 0.5. A button that was the
			// selected one on the previous screen shrinks from 0.6 toward 0.5.
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0000_BTNSHOP, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0002_BTNBOOK, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, change_scale2, 0 );
			break;
		// こだま画面
		case eSceneState.Echo:
			// Echo selects the book button. It also deletes the LV plate and the "WATER_KUG" text
			// object but keeps the KP plate created above.
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0000_LVPLATE, 0 );
			TextManager.DeleteTextObj( "WATER_KUG" );
			pos_ez[1] = 0.02f;
			if( UIManager.GetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, 0 ).x != scale0 ) {
				UIManager.SetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, decide_scale, decide_scale, 0.0f, 0 );
				UIManager.SetTargetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, scale0, scale0, 0.0f, 0 );
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0002_BTNBOOK, change_scale, 0 );
			}
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0000_BTNSHOP, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0001_BTNFARM, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0001_BTNFARM, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, change_scale2, 0 );
			break;
		// ショップ画面
		case eSceneState.Shop:
			// Shop selects the shop button. It has no scale guard, so the shop button is forced
			// back to 0.2 and regrows to 0.6 every time this runs for Shop.
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0000_BTNSHOP,  UIManager.eProcessState.Non, 0 );
			pos_ez[2] = 0.02f;
			UIManager.SetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, decide_scale, decide_scale, 0.0f, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, scale0, scale0, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0000_BTNSHOP, change_scale, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0001_BTNFARM, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0001_BTNFARM, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0002_BTNBOOK, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, change_scale2, 0 );
			break;
		// 解説画面
		case eSceneState.Description:
			// Description selects the tutorial button. It deletes both plates and the "WATER_KUG"
			// text, and it resets the tutorial button's scale without a guard.
			UIManager.SetProcessState( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,  UIManager.eProcessState.Non, 0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI03LY0000_KPPLATE, 0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0000_LVPLATE, 0 );
			TextManager.DeleteTextObj( "WATER_KUG" );
			pos_ez[3] = 0.02f;
			UIManager.SetScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, decide_scale, decide_scale, 0.0f, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, scale0, scale0, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, change_scale, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0000_BTNSHOP, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0000_BTNSHOP, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0001_BTNFARM, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0001_BTNFARM, change_scale2, 0 );
			UIManager.SetTargetScale( UIManager.eUIID.UI01LY0002_BTNBOOK, ext_scale, ext_scale, 0.0f, 0 );
			UIManager.SetChangeScale( UIManager.eUIID.UI01LY0002_BTNBOOK, change_scale2, 0 );
			break;
		// 上記以外は表示しない
		default:
			// For any other scene, the whole menu bar is removed: the four buttons, the four NEW
			// icon instances, both plates and the text object. No later block of this method
			// recreates them.
			UIManager.DeleteUIObj( UIManager.eUIID.UI01LY0000_BTNSHOP,   0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI01LY0001_BTNFARM,   0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI01LY0002_BTNBOOK,    0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,0 );

			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW );

			UIManager.DeleteUIObj( UIManager.eUIID.UI03LY0000_KPPLATE, 0 );
			UIManager.DeleteUIObj( UIManager.eUIID.UI04LY0000_LVPLATE, 0 );
			TextManager.DeleteTextObj( "WATER_KUG" );
			break;
		}
		// 上パネル
		if( scene_state == eSceneState.Cultivate ||
			scene_state == eSceneState.Echo ||
			scene_state == eSceneState.Shop ||
			scene_state == eSceneState.Description ) {

			// This runs after the switch, so on a small screen it overrides the 8.0 change rates
			// just set for all four buttons with 0.0.
			if( small_screen ) {
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0.0f, 0 );
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0000_BTNSHOP, 0.0f, 0 );
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0001_BTNFARM, 0.0f, 0 );
				UIManager.SetChangeScale( UIManager.eUIID.UI01LY0002_BTNBOOK,  0.0f, 0 );
			}
			// The button x positions are spaced 0.25 apart: book -0.38, farm -0.13, shop 0.12,
			// tutorial 0.37. Each y is -0.45 plus that button's pos_ez entry.
			UIManager.SetPosition( UIManager.eUIID.UI01LY0000_BTNSHOP,   0.12f, (-0.45f+pos_ez[2]), 0.0f, 0 );
			UIManager.SetPosition( UIManager.eUIID.UI01LY0001_BTNFARM,  -0.13f, (-0.45f+pos_ez[0]), 0.0f, 0 );	// 植物欄
			UIManager.SetPosition( UIManager.eUIID.UI01LY0002_BTNBOOK, -0.38f, (-0.45f+pos_ez[1]), 0.0f, 0 );
			UIManager.SetPosition( UIManager.eUIID.UI01LY0003_BTNTUTORIAL, 0.37f, (-0.45f+pos_ez[3]), 0.0f, 0 );

			// The target position equals the position just set and the position change rate is 0,
			// so the buttons are placed directly at their slots.
			UIManager.SetTargetPosition( UIManager.eUIID.UI01LY0000_BTNSHOP,   0.12f, (-0.45f+pos_ez[2]), 0.0f, 0 );
			UIManager.SetTargetPosition( UIManager.eUIID.UI01LY0001_BTNFARM,  -0.13f, (-0.45f+pos_ez[0]), 0.0f, 0 );
			UIManager.SetTargetPosition( UIManager.eUIID.UI01LY0002_BTNBOOK,   -0.38f, (-0.45f+pos_ez[1]), 0.0f, 0 );
			UIManager.SetTargetPosition( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,0.37f, (-0.45f+pos_ez[3]), 0.0f, 0 );

			UIManager.SetChangePosition( UIManager.eUIID.UI01LY0000_BTNSHOP,   0.0f, 0 );
			UIManager.SetChangePosition( UIManager.eUIID.UI01LY0001_BTNFARM,   0.0f, 0 );
			UIManager.SetChangePosition( UIManager.eUIID.UI01LY0002_BTNBOOK,   0.0f, 0 );
			UIManager.SetChangePosition( UIManager.eUIID.UI01LY0003_BTNTUTORIAL,0.0f, 0 );
		}
	}

	// NEW アイコン
	static void MakeNewIcon( eSceneState scene_state )
	{
		// 初期チュートリアル中は NEW アイコン表示しない
		if( IsTutorial() ) {
			// During the initial tutorial, all four NEW icon instances are deleted and the method
			// returns before scene_state is examined.
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW );
			UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW );
			return;
		}
		// セット表示
		if( scene_state == eSceneState.Cultivate ||
			scene_state == eSceneState.Echo ||
			scene_state == eSceneState.Shop ||
			scene_state == eSceneState.Description ) {
			// -------- NEW アイコン ---------
			UIManager.MakeUI( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW, true );
			// Each NEW icon sits 0.08 to the right of a menu button at y -0.41 and half scale. The
			// zukan icon at -0.30 sits next to book (-0.38), bonsai at -0.05 next to farm (-0.13),
			// shop at 0.20 next to shop (0.12), and other at 0.45 next to tutorial (0.37).
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, -0.30f, -0.41f, 0.0f, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0.0f, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.SetProcessState( UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.SetStretchTex( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW, false );

			UIManager.MakeUI( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW, true );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, -0.05f, -0.41f, 0.0f, UIManager.c_BONSAI_NEW );
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0.0f, UIManager.c_BONSAI_NEW );
			UIManager.SetProcessState( UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, UIManager.c_BONSAI_NEW );
			UIManager.SetStretchTex( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW, false );

			UIManager.MakeUI( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW, true );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, 0.20f, -0.41f, 0.0f, UIManager.c_SHOP_NEW );
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0.0f, UIManager.c_SHOP_NEW );
			UIManager.SetProcessState( UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, UIManager.c_SHOP_NEW );
			UIManager.SetStretchTex( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW, false );

			UIManager.MakeUI( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW, true );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, 0.45f, -0.41f, 0.0f, UIManager.c_OTHER_NEW );
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.5f, 0.5f, 0.0f, UIManager.c_OTHER_NEW );
			UIManager.SetProcessState( UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, UIManager.c_OTHER_NEW );
			UIManager.SetStretchTex( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW, false );
		}
		// The icon beside the current screen's button is enlarged to 0.75 and lifted to y -0.37.
		// Cultivate lifts the bonsai icon and Echo lifts the zukan icon, matching the farm and
		// book buttons that MakeUIButton raises. For other states, nothing happens here.
		switch( scene_state ) {
		case eSceneState.Cultivate:
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.75f, 0.75f, 0.0f, UIManager.c_BONSAI_NEW );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, -0.05f, -0.37f, 0.0f, UIManager.c_BONSAI_NEW );
			break;
		case eSceneState.Echo:
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.75f, 0.75f, 0.0f, UIManager.c_GALVIRO_ZUKAN_NEW );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, -0.30f, -0.37f, 0.0f, UIManager.c_GALVIRO_ZUKAN_NEW );
			break;
		case eSceneState.Shop:
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.75f, 0.75f, 0.0f, UIManager.c_SHOP_NEW );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, 0.20f, -0.37f, 0.0f, UIManager.c_SHOP_NEW );
			break;
		case eSceneState.Description:
			UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW, 0.75f, 0.75f, 0.0f, UIManager.c_OTHER_NEW );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW, 0.45f, -0.37f, 0.0f, UIManager.c_OTHER_NEW );
			break;
		default:
			break;
		}
		// セット表示
		if( scene_state == eSceneState.Cultivate ||
			scene_state == eSceneState.Echo ||
			scene_state == eSceneState.Shop ||
			scene_state == eSceneState.Description ) {
			// ------ チェック -------
			// こだまに NEW 付きがあるか
			bool	new_icon = false;
			// All four icons were created above, and each one is now deleted unless its check
			// finds something flagged as new. An icon therefore survives only when its check
			// succeeds.
			new_icon = false;
			// Only creatures below exist_galviro_num are checked, and those with a book number of 0
			// are skipped, so they never count towards the badge.
			for( int i=0; i<SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_galviro_num; i++ ) {
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[i].m_BookNumber == 0 ) {
					continue;
				}
				// IsGalviroPlayNew decides per index whether a creature counts as new. The scan
				// stops at the first hit.
				if( SingletonMonoBehaviour<SceneManager>.Instance.IsGalviroPlayNew( i ) ) {
					new_icon = true;
					break;
				}
			}
			if( !new_icon ) {
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_GALVIRO_ZUKAN_NEW );
			}
			// 盆栽（盆栽種子）に NEW 付きがあるか
			new_icon = false;
			if( !new_icon ) {
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_BONSAI_NEW );
			}

			// アイテムに NEW 付きがあるか
			new_icon = false;
			// Items are scanned up to exist_item_num, and entries whose m_ShopNumber is 0 are
			// skipped.
			for( int i=0; i<SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num; i++ ) {
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[i].m_ShopNumber == 0 ) {
					continue;
				}
				// An item counts only when bit value 1 is set and bit value 2 is clear. A state of
				// 1 keeps the shop icon, while 3, 2 or 0 do not count.
				if( ( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[i] & 1 ) != 0 ) && 								// 購入済
					( ( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[i] & 2 ) == 0 ) ) {	// NEW表示
					new_icon = true;
					break;
				}
			}
			if( !new_icon ) {
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_SHOP_NEW );
			}
			// 壁紙に NEW 付きがあるか
			new_icon = false;
			// Wallpaper indices 0 to 7 are all checked, with no early exit. Any single true result
			// keeps the "other" icon.
			for( int i=0; i<8; i++ ) {
				if( IsNewWallPaper(i) ) {
					new_icon = true;
				}
			}
			if( !new_icon ) {
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW, UIManager.c_OTHER_NEW );
			}
		}
	}

	// 使用されたアイテムのマーク
	static void DispUseTankItem()
	{
		// The first three marks stack upward from pos_y -0.25 in steps of 0.07 at x 0.4. If all
		// three are shown, they land at -0.25, -0.18 and -0.11. A hidden group does not advance
		// pos_y, so the next mark takes its slot.
		float	pos_y = -0.25f;
		// layer is passed as the instance index of UI05LY0001_SHOPITEM. Using 1000, 2000, 3000 and
		// 4000 gives each mark group its own instance under the same UI ID.
		int	layer = 1000;
		int	item_id = 0;

		// An effect is active when start ticks <= DateTime.Now.Ticks < end ticks, measured in
		// local time. At exactly the end tick, the mark is no longer shown.
		if( DateTime.Now.Ticks >= SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_start_ticks ) {
			if( DateTime.Now.Ticks < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_end_ticks ) {
				// 虫よけ Ⅱ
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index == 2 ) {
					// item_id is handed to SetItemTex to choose the mark's texture. Index 2 is
					// checked before 1. Any other index value shows no mark and leaves pos_y
					// unchanged.
					item_id = 23;
					UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
					UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.4f, pos_y, 0.0f, layer );
					UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
					UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
					UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
					UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					pos_y += 0.07f;
				}
				// 虫よけ Ⅰ
				else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.no_insect_pest_index == 1 ) {
					item_id = 22;
					UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
					UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.4f, pos_y, 0.0f, layer );
					UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
					UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
					UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
					UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					pos_y += 0.07f;
				}
			}
		}
		layer = 2000;
		// The same half-open start/end window rule applies to the rare effect, with rare_index 2
		// taking precedence over 1.
		if( DateTime.Now.Ticks >= SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_start_ticks ) {
			if( DateTime.Now.Ticks < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_end_ticks ) {
				// 培養剤 Ⅱ
				if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index == 2 ) {
					item_id = 28;
					UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
					UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.4f, pos_y, 0.0f, layer );
					UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
					UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
					UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
					UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					UIManager.SetStretchPos( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					pos_y += 0.07f;
				}
				// 培養剤 Ⅰ
				else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.rare_index == 1 ) {
					item_id = 27;
					UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
					UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.4f, pos_y, 0.0f, layer );
					UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
					UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
					UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
					UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					UIManager.SetStretchPos( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
					pos_y += 0.07f;
				}
			}
		}
		layer = 3000;
		// When EnableTrimoti returns true, this mark takes the next free stacked slot. After both
		// timed marks, that slot is y -0.11.
		if( EnableTrimoti() ) {
			item_id = 29;
			UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.4f, pos_y, 0.0f, layer );
			UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
			UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
			UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
			UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
			UIManager.SetStretchPos( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
			pos_y += 0.07f;
		}
		// フィールド装飾品
		layer = 4000;
		// item_id is reset so a value left from the timed marks cannot cause the decoration mark
		// to be drawn.
		item_id = 0;
		// The decoration mark depends only on get_item_num[c_LayerMarquee] being positive. It is
		// placed at a fixed spot (0.25, -0.29), outside the pos_y stack.
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[c_LayerMarquee] > 0 ) {
			item_id = 13;
		}
		if( item_id > 0 ) {
			UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, true );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.25f, -0.29f, 0.0f, layer );
			UIManager.SetScale( UIManager.eUIID.UI05LY0001_SHOPITEM, 0.5f, 0.5f, 0.0f, layer );
			UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, layer );
			UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, item_id );
			UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM, layer, false );
		}
	}

	// こだまのレベル
	public static int GetGalviroLevel( int char_id )
	{
		// char_id is used directly as an index into galviro_lv, so it must be within that array's
		// range.
		return( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[char_id] );
	}

	// レベルアップしているか
	public static int IsGalviroLvUp( int char_id, int num )
	{
		// Only a one-step rise from the stored level is reported. The checks are stored 2 with num
		// >= NextLevelNum3 returning 3, stored 1 with NextLevelNum2 returning 2, and stored 0 with
		// NextLevelNum1 returning 1. A stored 0 with num past NextLevelNum3 still returns 1, and a
		// stored level of 3 always gives 0.
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[char_id] == 2 &&
			num >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum3 ) {
			return( 3 );
		}
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[char_id] == 1 &&
			num >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum2 ) {
			return( 2 );
		}
		if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.galviro_lv[char_id] == 0 &&
			num >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum1 ) {
			return( 1 );
		}
		// 0 means no level change, either because num is below the next threshold or because the
		// stored level has no higher step.
		return( 0 );
	}

	// 各こだまのかずに応じた入手ポイントの取得
  public static int GetAddGalviroPoint( int char_id )
  {
    // Thresholds are tested from highest to lowest against the owned count, not against the stored
    // level. With thresholds of 10, 30 and 60, a count of 35 fails 60, passes 30 and returns
    // m_GalviroPointAddNum2.
    if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[char_id] >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum3 ) {
      return( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_GalviroPointAddNum3 );
    } else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[char_id] >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum2 ) {
      return( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_GalviroPointAddNum2 );
    } else if( SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_galviro_num[char_id] >= SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_NextLevelNum1 ) {
      return( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_GalviroPointAddNum1 );
    }
    // A count below m_NextLevelNum1, including 0, falls through to the base amount
    // m_GalviroPointAddNum0.
    return( SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[char_id].m_GalviroPointAddNum0 );
  }
}
