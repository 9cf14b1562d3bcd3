/*
 * Builds and scrolls two sideways-paged lists: the echo row of galviro characters with NEW badges,
 * and the bonsai shop tray of buttons with lock, NEW and price marks. Each list has a Make method
 * and a Move method. The Make method creates objects for the window around a saved start index.
 * The Move method takes drag speed, eases the offset toward a snap point, and pages the start
 * index once the offset passes one slot width. After paging it rebuilds through Make, then slides
 * the existing objects to their new x. Make must have run first, because Move only moves objects
 * that Make created. Both pairs share their state through Instance: offsets, start indexes, and
 * the galviro drag speed m_NowA.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {

	//エコーズ実装
	public static void MakeEchoGalviroList()
	{
		//リスト取得
		int[] list = new int[30];
		
		// Builds the display order: slot b holds the galviro index whose book number is b + 1. A
		// book number with no match leaves its slot at 0, so galviro index 0 is shown there.
		for( int book = 0;book < 30;book++ ){
			for( int i = 0;i < c_ExistGalviroNum;i++ )
			{
				// The inner loop stops at the first match, so if two galviro share a book number,
				// the lower index wins.
				if( Instance.m_GalviroInfo[i].m_BookNumber == book + 1 )
				{
					list[book] = i;
					break;
				}
			}
		}
		
		// The window starts two slots left of the saved start index, so the first visible galviro
		// sits at the third drawn position.
		int start_index = Instance.m_SaveData.list_start_galviro_index;
		
		//座標取得
		float x = -130f + Instance.m_ListGalviroPositionX;
		// Slot pitch matches the paging step in MoveEchoGalviroList (restart_range 32.5). Changing
		// one without the other makes icons jump on each page turn.
		const float add_x = 32.5f;
		
		//開始インデックス
		int list_index = start_index - 2;
		// Entry k ends up at x = -130 + (k - start + 2) * 32.5 + offset. For example, start 1
		// clamps list_index from -1 to 0 and skips only i = 0, so entry 0 is drawn at -97.5 +
		// offset.
		if( list_index < 0 )
			list_index = 0;
		
		// Nine slots: two to the left of the start index, the visible ones, and spare on the
		// right. MoveEchoGalviroList walks eleven, so its last two slots may touch galviro that were
		// not created here.
		for( int i = 0;i < 9;i++ )
		{
			// Near the list start there are no galviro left of the start index. The empty slots
			// still advance x, which keeps index 0 at its fixed position; e.g. start 0 skips i = 0
			// and 1.
			if( start_index + i < 2 )
			{
				x = x + add_x;
				continue;
			}
			
			// This stops the window at the 30th entry. For example, start 25 begins at list_index
			// 23 and draws only 23 to 29, which is seven galviro.
			if( list_index == 30 )
			{
				break;
			}
			
			//生成
			CharacterManager.MakeCharacter( (CharacterManager.eCharaID)list[list_index] , 0 , true );
			// Layer and transform are set right after creation, before the state checks below read
			// the same galviro.
			CharacterManager.ChangeLayer( (CharacterManager.eCharaID)list[list_index] , 0 , 0 , 10 );
			
			//設定
			if( SceneManager.IsDownBanner() ){
				// The row sits higher when the banner is at the bottom (-76 against -100). The
				// per-galviro book offset is added in both cases.
				CharacterManager.SetPosition( (CharacterManager.eCharaID)list[list_index] , 0 , x , -76f + Instance.m_GalviroInfo[list[list_index]].m_BookOfsY , 0f );
			}else{
				CharacterManager.SetPosition( (CharacterManager.eCharaID)list[list_index] , 0 , x , -100f + Instance.m_GalviroInfo[list[list_index]].m_BookOfsY , 0f );
			}
			// Rotation and scale come from the galviro's book data. The same m_BookScale value is
			// used on all three axes.
			CharacterManager.SetRotation( (CharacterManager.eCharaID)list[list_index] , 0 , Instance.m_GalviroInfo[list[list_index]].m_BookRotX , 0f , 0f );
			CharacterManager.SetScale( (CharacterManager.eCharaID)list[list_index] , 0 , Instance.m_GalviroInfo[list[list_index]].m_BookScale , Instance.m_GalviroInfo[list[list_index]].m_BookScale , Instance.m_GalviroInfo[list[list_index]].m_BookScale , false );
			
			//未発見以外ならばレベルを見て書き換える
			if( SceneManager.GetGalviroBookState(list[list_index]) == 0 ){
				// Undiscovered galviro (book state 0) are drawn as a black silhouette and get no
				// NEW badge.
				CharacterManager.SetShaderBlack( (CharacterManager.eCharaID)list[list_index] , 0 );	//黒く染める
			}else{
				//レベルが２以上
				if( SceneManager.GetGalviroLevel(list[list_index]) > 1 )
				{
					// A level above 1 ORs bits 0x1 and 0x4 into the saved book state. Repeated
					// builds leave the value unchanged, but drawing the list writes into save
					// data.
					Instance.m_SaveData.galviro_book_state[list[list_index]] |= 0x1;	//２進数の0001
					Instance.m_SaveData.galviro_book_state[list[list_index]] |= 0x4;	//２進数の0100
					
				}
				
				
				//NEWならば表示
				bool flag = false;
				// The NEW badge is tied to the galviro's collider ID, so MoveEchoGalviroList can
				// find it again by the same key.
				flag = Instance.IsGalviroPlayNew( list[list_index] );
				// Only galviro that IsGalviroPlayNew reports get a badge, so the badge lookups in
				// MoveEchoGalviroList also run for galviro without one.
				if( flag )
				{
					ItemManager.MakeItem( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) , true );
					ItemManager.ChangeLayer( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) , 0 , 10 );
					// The badge sits 10 units right of its galviro. MoveEchoGalviroList reapplies
					// the same +10 when sliding.
					if( SceneManager.IsDownBanner() ){
						// Badge heights follow the same banner switch as the galviro row. z = -10
						// keeps it in front.
						ItemManager.SetPosition( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) , x + 10f , -43f , -10f );
					}else{
						ItemManager.SetPosition( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) , x + 10f , -65f , -10f );
					}
				}
			}
			
			
			//インデックス進める
			list_index++;
			
			//座標進める
			x = x + add_x;
		}
		
	}
	
	/// <summary>
	/// Each call updates m_ListGalviroPositionX. While dragging (m_NowA nonzero) it adds the speed;
	/// on release it eases toward a snap target. Which rule applies depends on whether the window
	/// is at the start (index 0), at the end (index 25 or more), or in between. Paging and
	/// repositioning follow.
	/// </summary>
	public static void MoveEchoGalviroList(){
	
		//リスト取得
		int[] list = new int[30];
		
		// Same book-order table as MakeEchoGalviroList. Both must agree or positions will be
		// applied to the wrong galviro.
		for( int book = 0;book < 30;book++ ){
			for( int i = 0;i < c_ExistGalviroNum;i++ )
			{
				if( Instance.m_GalviroInfo[i].m_BookNumber == book + 1 )
				{
					list[book] = i;
					break;
				}
			}
		}
		
		// This flag is set when the offset is clamped or is being pulled back from an end. It
		// blocks paging for this call, so the rubber band at an end never changes the start index.
		bool restart_flag = false;
		int start_index = Instance.m_SaveData.list_start_galviro_index;
		if( start_index == 0 )
		{
			//ドラック中ならば斥力を消しておく
			if( Instance.m_NowA == 0f )
			{
				if( Instance.m_ListGalviroPositionX < 0f )
				{
					// The ease rate is one eighth of the remaining distance, floored at 0.01. For
					// example, an offset of -10 gives 22.5 / 8 = 2.8125. At index 0, any negative
					// offset on release is pulled toward a full slot (-32.5), so paging forward
					// completes.
					float rate = Mathf.Abs( ( Instance.m_ListGalviroPositionX - -32.5f ) / 8f );
					if( rate < 0.01f ) rate = 0.01f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , -32.5f , rate );
				}
				
			}else{
			
				// While dragging, the speed is added straight to the offset with no easing.
				Instance.m_ListGalviroPositionX += Instance.m_NowA;
			}
			
			//右端にぶつかり
			if( Instance.m_ListGalviroPositionX > 16.25f ){
			
				// A positive offset at the start of the list is capped at half a slot (16.25), and
				// the drag speed is dropped.
				Instance.m_ListGalviroPositionX = 16.25f;
				Instance.m_NowA = 0f;
				restart_flag = true;
			}
			
			if( Instance.m_ListGalviroPositionX > 0f ){
			
			
				// A positive offset here always eases back toward 0, even during a drag. For
				// example, 16.25 gives a rate of about 2.03.
				float rate = Mathf.Abs( Instance.m_ListGalviroPositionX / 8f );
				if( rate < 0.01f ) rate = 0.01f;
				
				MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , 0f , rate );
				
				
				restart_flag = true;
			}
			
		}else
		if( start_index >= 25 )
		{
			//ドラック中ならば斥力を消しておく
			if( Instance.m_NowA == 0f )
			{
				if( Instance.m_ListGalviroPositionX > 0f )
				{
					float rate = Mathf.Abs( ( Instance.m_ListGalviroPositionX - 32.5f ) / 8f );
					if( rate < 0.01f ) rate = 0.01f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , 32.5f , rate );
				}
			}else{
			
				Instance.m_ListGalviroPositionX += Instance.m_NowA;
			}
			
			
			//左端にぶつかったら
			if( Instance.m_ListGalviroPositionX < -16.25f ){
			
				Instance.m_ListGalviroPositionX = -16.25f;
				Instance.m_NowA = 0f;
				restart_flag = true;
			}
			
			//左端に戻す
			if( Instance.m_ListGalviroPositionX < 0f ){
			
			
				float rate = Mathf.Abs( Instance.m_ListGalviroPositionX / 8f );
				if( rate < 0.01f ) rate = 0.01f;
				
				MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , 0f , rate );
				
				
				restart_flag = true;
			}
			
		}else
		{
			// In the middle of the list, a release within half a slot returns to 0; otherwise it
			// continues to the nearer full slot. For example, -20 targets -32.5 at a rate of 12.5
			// / 8 = 1.5625.
			if( Instance.m_NowA == 0f )
			{
				//左右から離れていたら
				if( Mathf.Abs( Instance.m_ListGalviroPositionX ) < 16.25f )
				{
					float rate = Mathf.Abs( Instance.m_ListGalviroPositionX / 8f );
					if( rate < 0.01f ) rate = 0.01f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , 0f , rate );
				
				}else{
					//左ならば
					if( Instance.m_ListGalviroPositionX < 0f )
					{
						float rate = Mathf.Abs( ( Instance.m_ListGalviroPositionX - -32.5f ) / 8f );
						if( rate < 0.01f ) rate = 0.01f;
						
						MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , -32.5f , rate );
					
						
					//右ならば
					}else{
						float rate = Mathf.Abs( ( Instance.m_ListGalviroPositionX - 32.5f ) / 8f );
						if( rate < 0.01f ) rate = 0.01f;
						
						MathManager.ConvergenceValue( ref Instance.m_ListGalviroPositionX , 32.5f , rate );
					}
				}
				
				
				
			}else{
				
				Instance.m_ListGalviroPositionX += Instance.m_NowA;
			}
			
		}
		
		
		//再帰判定
		if( restart_flag == false )
		{
		
			// Both thresholds equal the slot pitch, so one page equals exactly one slot of offset.
			const float restart_jud = 32.5f;
			const float restart_range = 32.5f;
			
			//左に戻り
			if( Instance.m_ListGalviroPositionX <= -restart_jud )
			{
				// Each pass shifts the offset by one slot and advances the start index. For
				// example, a drag to -70 takes two passes, ending at -5 with the index raised by
				// 2. At index 25 the offset still shifts but the index stays.
				do
				{
					Instance.m_ListGalviroPositionX += restart_range;
					
					if( Instance.m_SaveData.list_start_galviro_index < 25 )
					{
						Instance.m_SaveData.list_start_galviro_index++;
						// Each page moves the leftward speed 0.2 toward zero, clamped so it cannot
						// change sign.
						Instance.m_NowA += 0.2f;	//ドラック速度ボーナス
						if( Instance.m_NowA > 0f ) Instance.m_NowA = 0f;
					}
					
				} while( Instance.m_ListGalviroPositionX <= -restart_jud );
				
				//アイテムリスト再生封
				if( Instance.m_SaveData.list_start_galviro_index > 0 )
				{
					// Paging changes which galviro are on screen, so every character and item
					// object is destroyed and rebuilt for the new window.
					CharacterManager.DeleteCharaObjList( true );
					ItemManager.DeleteItemObjAll();
					MakeEchoGalviroList();
					// start_index is reread so the reposition loop below walks the window that
					// MakeEchoGalviroList just built.
					start_index = Instance.m_SaveData.list_start_galviro_index;
				}
				
			}
			
			//右に戻り
			if( Instance.m_ListGalviroPositionX >= restart_jud )
			{
				do
				{
					Instance.m_ListGalviroPositionX += -restart_range;
					
					// This mirrors the left case: the index floors at 0, and a positive speed
					// loses 0.2 per page without going negative.
					if( Instance.m_SaveData.list_start_galviro_index > 0 )
					{
						Instance.m_SaveData.list_start_galviro_index--;
						Instance.m_NowA -= 0.2f;	//ドラック速度ボーナス
						if( Instance.m_NowA < 0f ) Instance.m_NowA = 0f;
					}
					
				} while( Instance.m_ListGalviroPositionX >= restart_jud );
				
				//アイテムリスト再生封
				if( Instance.m_SaveData.list_start_galviro_index >= 0 )
				{
					CharacterManager.DeleteCharaObjList( true );
					ItemManager.DeleteItemObjAll();
					MakeEchoGalviroList();
					start_index = Instance.m_SaveData.list_start_galviro_index;
				}
				
			}
		}
		
		//座標取得
		float x = -130f + Instance.m_ListGalviroPositionX;
		const float add_x = 32.5f;
		
		//開始インデックス
		int list_index = start_index - 2;
		if( list_index < 0 )
			list_index = 0;
		
		// Eleven slots are walked here against nine created in MakeEchoGalviroList.
		for( int i = 0;i < 11;i++ )
		{
			// These skip and stop rules match MakeEchoGalviroList, so each slot addresses the same
			// galviro that Make created there.
			if( start_index + i < 2 )
			{
				x = x + add_x;
				continue;
			}
			if( list_index == 30 )
			{
				break;
			}
			
			// Only x changes. The y and z set at build time, including the banner height and the
			// book offset, are kept.
			Vector3 pos = CharacterManager.GetPosition( (CharacterManager.eCharaID)list[list_index] , 0 );
			CharacterManager.SetPosition( (CharacterManager.eCharaID)list[list_index] , 0 , x , pos.y , pos.z );
			
			// The badge is found again by the galviro's collider ID and keeps its own height.
			pos = ItemManager.GetPosition( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) );
			ItemManager.SetPosition( ItemManager.eItemID.EF02_NEW , CharacterManager.GetColID( (CharacterManager.eCharaID)list[list_index] , 0 ) , x + 10f , pos.y , pos.z );
			
			//インデックス進める
			list_index++;
			
			//座標進める
			x = x + add_x;
		}
		
	}
	
	//元アイテムＩＤ取得
	public static int GetItemID( int disp_item_id )
	{
		// Turns a display value back into a plain item ID. A negative value is mirrored first,
		// then a value of 100 or more is integer-divided by 100. For example, -7 gives 7, 1203
		// gives 12, -1203 gives 12, and 0 stays 0. These encoded forms are the ones
		// MakeShopBonsaiList draws as locked.
		if( disp_item_id < 0 ){
			disp_item_id *= -1;
		}
		
		if( disp_item_id >= 100 ){
			disp_item_id /= 100;
		}
		
		return disp_item_id;
	}
	
	//盆栽ショップ創出
	public static void MakeShopBonsaiList()
	{
		//リスト取得
		int[] list = new int[21];
		
		// For each shop slot, this finds the first of the first 30 item infos with shop number
		// slot + 1, then takes the first shop good whose plain ID matches it. A slot with no item
		// or no matching good stays 0, which the loops below treat as empty.
		for( int shop_id = 0;shop_id < 21;shop_id++ )
		{
			//全アイテムから合うものを回す
			for( int book = 0;book < 30;book++ )
			{
				if( Instance.m_ItemInfo[book].m_ShopNumber == shop_id + 1 )
				{
					for( int i = 0;i < SceneManager.Instance.m_ShopBonsaiIndexMax;i++ )
					{
						if( Instance.m_ItemInfo[book].m_Item_ID == GetItemID( SceneManager.Instance.m_ShopBonsaiGoods[i] ) )
						{
							list[shop_id] = SceneManager.Instance.m_ShopBonsaiGoods[i];
							break;
						}
					}
					// The search stops at the first item info with this shop number, whether or
					// not any good matched it.
					break;
				}
			}
			
		}
		
		//座標取得
		int start_index = Instance.m_ListStartShopBonsaiIndex;
		// Entry positions start three slots left of the start index at 0.25 pitch. With start 0, i
		// = 0 to 2 are skipped, so the first good sits at -0.25 + offset.
		float x = -1f + Instance.m_ListShopBonsaiPositionX;
		const float add_x = 0.25f;
		
		//開始インデックス
		int list_index = start_index - 3;
		if( list_index < 0 )
			list_index = 0;
		
		for( int i = 0;i < 21;i++ )
		{
			if( start_index + i < 3 )
			{
				x = x + add_x;
				continue;
			}
			
			//アイテムが存在しない
			if( list[list_index] == 0 )
			{
				list_index++;	//インデックス進める
				continue;
			}
				
			// Every UI object for this good is keyed by its plain ID. The encoded value is kept
			// for the texture and the lock decision.
			int button_id = GetItemID( list[list_index] );
			int item_id = list[list_index];
			
			//盆栽商品トレイボタン
			UIManager.MakeUI( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , true );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM , x , 0.2f , 0f , button_id );
			UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM , UIManager.eProcessState.Non , button_id );
			UIManager.SetItemTex( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , item_id );
			UIManager.SetStretchTex( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , false );
			UIManager.SetStretchPos( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , false );
			
			// All three branches set the same half-transparent grey. Only the process state
			// differs: encoded (locked) goods get ShopBonsaiHint, and plain goods get ShopBonsai.
			if( item_id < 0 ){
				UIManager.SetColor( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , new Color( 0.5f,0.5f,0.5f,0.5f ) , string.Empty );
				UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM , UIManager.eProcessState.ShopBonsaiHint , button_id );
			}else
			if( item_id >= 100 ){
				UIManager.SetColor( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , new Color( 0.5f,0.5f,0.5f,0.5f ) , string.Empty );
				UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM , UIManager.eProcessState.ShopBonsaiHint , button_id );
			}else{
				UIManager.SetColor( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id , new Color( 0.5f,0.5f,0.5f,0.5f ) , string.Empty );
				UIManager.SetProcessState( UIManager.eUIID.UI05LY0001_SHOPITEM , UIManager.eProcessState.ShopBonsai , button_id );
			}
			
			//鍵付き
			if( item_id < 0 || item_id >= 100 )
			{
				//鍵
				UIManager.MakeUI( UIManager.eUIID.UI05LY0000_LOCK , button_id , true );
				UIManager.SetPosition( UIManager.eUIID.UI05LY0000_LOCK , x , 0.2f , 0f , button_id );
				UIManager.SetProcessState( UIManager.eUIID.UI05LY0000_LOCK , UIManager.eProcessState.Non , button_id );
				UIManager.SetStretchTex( UIManager.eUIID.UI05LY0000_LOCK , button_id , false );
				UIManager.SetStretchPos( UIManager.eUIID.UI05LY0000_LOCK , button_id , false );
				UIManager.SetScale( UIManager.eUIID.UI05LY0000_LOCK , 0.75f , 0.75f , 0f , button_id );
			}else{
				UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0000_LOCK , button_id );
			}
			
			//NEWのつくやつ
			if( ( Instance.m_SaveData.item_state[button_id - 1] & 1 ) != 0 &&
				( Instance.m_SaveData.item_state[button_id - 1] & 2 ) == 0 )
			{
				//new
				UIManager.MakeUI( UIManager.eUIID.UI06LY0005_NEW , button_id , true );
				UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW , x + 0.1f , 0.25f , 0f , button_id );
				// z = -4 puts the NEW mark in front of the button.
				UIManager.SetPositionZ( UIManager.eUIID.UI06LY0005_NEW , -4f , button_id );
				UIManager.SetScale( UIManager.eUIID.UI06LY0005_NEW , 0.75f , 0.75f , 0f , button_id );
				UIManager.SetProcessState( UIManager.eUIID.UI06LY0005_NEW , UIManager.eProcessState.Non , button_id );
				UIManager.SetStretchTex( UIManager.eUIID.UI06LY0005_NEW , button_id , false );
				UIManager.SetStretchPos( UIManager.eUIID.UI06LY0005_NEW , button_id , false );
			}else{
				UIManager.DeleteUIObj( UIManager.eUIID.UI06LY0005_NEW , button_id );
			}
			
			//値段
			UIManager.MakeUI( UIManager.eUIID.UI05LY0002_PRICE , button_id , true );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0002_PRICE , x , 0.1175f , 0f , button_id );
			UIManager.SetProcessState( UIManager.eUIID.UI05LY0002_PRICE , UIManager.eProcessState.Non , button_id );
			UIManager.SetStretchTex( UIManager.eUIID.UI05LY0002_PRICE , button_id , false );
			UIManager.SetStretchPos( UIManager.eUIID.UI05LY0002_PRICE , button_id , false );
			// The price comes from ConsumeItemMoney and the item info's m_Buy. The currency shown
			// is the item info's m_Money_ID.
			int price = ConsumeItemMoney( GetItemID( button_id - 1 ) , Instance.m_ItemInfo[button_id - 1].m_Buy );
			UIManager.SetItemPrice( UIManager.eUIID.UI05LY0002_PRICE , button_id , price , Instance.m_ItemInfo[button_id - 1].m_Money_ID );
			
			//インデックス進める
			list_index++;
			
			//座標進める
			x = x + add_x;
		}
		
		//全て売り切れたとき
		if( SceneManager.Instance.m_ShopBonsaiIndexMax == 0 )
		{
			// With no goods every slot is 0 and no buttons are made. The sold-out notice uses the
			// fixed ID 1000 and sits at x = 0, ignoring the scroll offset.
			int button_id = 1000;
			
			//全て売り切れました
			UIManager.MakeUI( UIManager.eUIID.UI05LY0004_SOLD , button_id , true );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0004_SOLD , 0f , 0.2f , 0f , button_id );
			UIManager.SetProcessState( UIManager.eUIID.UI05LY0004_SOLD , UIManager.eProcessState.Non , button_id );
			UIManager.SetStretchTex( UIManager.eUIID.UI05LY0004_SOLD , button_id , false );
			UIManager.SetStretchPos( UIManager.eUIID.UI05LY0004_SOLD , button_id , false );
			
		}
		
		//盆栽ショップで使うアイテム復元プロセス
		UIManager.SetProcessState( UIManager.eUIID.UI04LY0003_SHOPBONSAI , UIManager.eProcessState.ShopRestoreItem , 0 );
	}
	
	//盆栽ショップ移動
	public static void MoveShopBonsaiList( ref float now ){
		
		//リスト取得
		int[] list = new int[21];
		
		//ドラッグ加速度
		const float add_A = 16f;
		
		// The drag speed arrives by ref and belongs to the caller. This method zeroes it when the
		// offset is clamped, moves it toward zero when paging, and adds half of it to the offset
		// during a drag. add_A divides the distance to set the ease rate.
		for( int shop_id = 0;shop_id < 21;shop_id++ )
		{
			//全アイテムから合うものを回す
			for( int book = 0;book < 30;book++ )
			{
				if( Instance.m_ItemInfo[book].m_ShopNumber == shop_id + 1 )
				{
					for( int i = 0;i < SceneManager.Instance.m_ShopBonsaiIndexMax;i++ )
					{
						if( Instance.m_ItemInfo[book].m_Item_ID == GetItemID( SceneManager.Instance.m_ShopBonsaiGoods[i] ) )
						{
							list[shop_id] = SceneManager.Instance.m_ShopBonsaiGoods[i];
							break;
						}
					}
					break;
				}
			}
			
		}
		
		bool restart_flag = false;
		int start_index = Instance.m_ListStartShopBonsaiIndex;
		// With three or fewer goods the tray cannot page. Half the speed is still applied, the
		// offset is clamped to plus or minus 0.125 (half a slot), and any nonzero offset eases
		// back to 0 with paging blocked. For example, 0.1 gives a rate of 0.1 / 16 = 0.00625.
		if( start_index == 0 )
		{
			//流動が不可な場合
			if( SceneManager.Instance.m_ShopBonsaiIndexMax <= 3 )
			{
				//指を離した際の強制戻し
				Instance.m_ListShopBonsaiPositionX += ( now / 2f );
				
				//右端にぶつかり
				if( Instance.m_ListShopBonsaiPositionX > 0.125f ){	//３列目が真ん中までくるとき
				
					Instance.m_ListShopBonsaiPositionX = 0.125f;
					now = 0f;
					restart_flag = true;
				}
				
				//左端にぶつかり
				if( Instance.m_ListShopBonsaiPositionX < -0.125f ){
				
					Instance.m_ListShopBonsaiPositionX = -0.125f;
					now = 0f;
					restart_flag = true;
				}
				
				//元の位置に戻す
				if( Instance.m_ListShopBonsaiPositionX != 0f ){
				
				
					float rate = Mathf.Abs( Instance.m_ListShopBonsaiPositionX / add_A );
					if( rate < 0.001f ) rate = 0.001f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0f , rate );
					
					restart_flag = true;
				}
			
			}else{
			
				//最上部移動
				
				//ドラック中ならば斥力を消しておく
				if( now == 0f )
				{
					if( Instance.m_ListShopBonsaiPositionX < 0f )
					{
						// At the top of a scrollable tray, a negative offset on release is pulled
						// toward a full slot (-0.25) so paging forward completes. This rate floors
						// at 0.01, while the other shop eases floor at 0.001.
						float rate = Mathf.Abs( ( Instance.m_ListShopBonsaiPositionX - -0.25f ) / add_A );
						if( rate < 0.01f ) rate = 0.01f;
						
						MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , -0.25f , rate );
					}
					
				}else{
				
					Instance.m_ListShopBonsaiPositionX += ( now / 2f );
				}
				
				//右端にぶつかり
				if( Instance.m_ListShopBonsaiPositionX > 0.125f ){
				
					Instance.m_ListShopBonsaiPositionX = 0.125f;
					now = 0f;
					restart_flag = true;
				}
				
				//左端に戻す
				if( Instance.m_ListShopBonsaiPositionX > 0f ){
				
				
					float rate = Mathf.Abs( Instance.m_ListShopBonsaiPositionX / add_A );
					if( rate < 0.001f ) rate = 0.001f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0f , rate );
					
					restart_flag = true;
				}
			}
			
		}else
		if( start_index >= SceneManager.Instance.m_ShopBonsaiIndexMax - 3 )
		{
			//最下部移動
			
			//ドラック中ならば斥力を消しておく
			if( now == 0f )
			{
				if( Instance.m_ListShopBonsaiPositionX > 0f )
				{
					float rate = Mathf.Abs( ( Instance.m_ListShopBonsaiPositionX - 0.25f ) / add_A );
					if( rate < 0.001f ) rate = 0.001f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0.25f , rate );
				}
			}else{
			
				Instance.m_ListShopBonsaiPositionX += ( now / 2f );
			}
			
			
			//左端にぶつかったら
			if( Instance.m_ListShopBonsaiPositionX < -0.125f ){
			
				Instance.m_ListShopBonsaiPositionX = -0.125f;
				now = 0f;
				restart_flag = true;
			}
			
			//左端に戻す
			if( Instance.m_ListShopBonsaiPositionX < 0f ){
			
			
				float rate = Mathf.Abs( Instance.m_ListShopBonsaiPositionX / add_A );
				if( rate < 0.001f ) rate = 0.001f;
				
				MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0f , rate );
				
				restart_flag = true;
			}
			
		}else
		{
			//中腹中
			
			if( now == 0f )
			{
				//左右から離れていたら
				if( Mathf.Abs( Instance.m_ListShopBonsaiPositionX ) < 0.125f )
				{
					// On release, an offset within half a slot returns to 0; otherwise it goes to
					// the nearer full slot. For example, 0.2 targets 0.25 at a rate of 0.05 / 16 =
					// 0.003125.
					float rate = Mathf.Abs( Instance.m_ListShopBonsaiPositionX / add_A );
					if( rate < 0.001f ) rate = 0.001f;
					
					MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0f , rate );
				
				}else{
					
					//左ならば
					if( Instance.m_ListShopBonsaiPositionX < 0f )
					{
						float rate = Mathf.Abs( ( Instance.m_ListShopBonsaiPositionX - -0.25f ) / add_A );
						if( rate < 0.001f ) rate = 0.001f;
						
						MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , -0.25f , rate );
					
						
					//右ならば
					}else{
						float rate = Mathf.Abs( ( Instance.m_ListShopBonsaiPositionX - 0.25f ) / add_A );
						if( rate < 0.001f ) rate = 0.001f;
						
						MathManager.ConvergenceValue( ref Instance.m_ListShopBonsaiPositionX , 0.25f , rate );
					}
				}
				
			}else{
				
				Instance.m_ListShopBonsaiPositionX += ( now / 2f );
			}
			
		}
		
		//再帰判定
		if( restart_flag == false )
		{
		
			// The thresholds equal the 0.25 pitch. Each page moves the speed 0.05 toward zero
			// without changing its sign.
			const float restart_jud = 0.25f;
			const float restart_range = 0.25f;
			const float A_boost = 0.05f;
			
			//下に戻り
			if( Instance.m_ListShopBonsaiPositionX <= -restart_jud )
			{
				do
				{
					Instance.m_ListShopBonsaiPositionX += restart_range;
					
					// Paging is capped at start index 2, unlike the galviro cap of 25.
					if( Instance.m_ListStartShopBonsaiIndex < 2 )
					{
						Instance.m_ListStartShopBonsaiIndex++;
						now = now + A_boost;	//ドラック速度ボーナス
						if( now > 0f ) now = 0f;
					}
					
				} while( Instance.m_ListShopBonsaiPositionX <= -restart_jud );
				
				//アイテムリスト再生封
				if( Instance.m_ListStartShopBonsaiIndex > 1 )
				{
					for( int i = 0;i < 21;i++ )
					{
						//アイテムが存在しない
						if( list[i] == 0 )
						{
							continue;
						}
							
						int button_id = GetItemID( list[i] );
						
						UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id );
					}
					
					MakeShopBonsaiList();
					start_index = Instance.m_ListStartShopBonsaiIndex;
				}
				
			}
			
			//上に戻り
			if( Instance.m_ListShopBonsaiPositionX >= restart_jud )
			{
				do
				{
					Instance.m_ListShopBonsaiPositionX += -restart_range;
					
					if( Instance.m_ListStartShopBonsaiIndex > 0 )
					{
						Instance.m_ListStartShopBonsaiIndex--;
						now = now - A_boost;	//ドラック速度ボーナス
						if( now < 0f ) now = 0f;
					}
					
				} while( Instance.m_ListShopBonsaiPositionX >= restart_jud );
				
				//アイテムリスト再生封
				if( Instance.m_ListStartShopBonsaiIndex > 1 )
				{
					for( int i = 0;i < 21;i++ )
					{
						//アイテムが存在しない
						if( list[i] == 0 )
						{
							continue;
						}
							
						int button_id = GetItemID( list[i] );
						
						UIManager.DeleteUIObj( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id );
					}
					
					MakeShopBonsaiList();
					start_index = Instance.m_ListStartShopBonsaiIndex;
				}
			}
		}
		
		
		//座標更新
		start_index = Instance.m_ListStartShopBonsaiIndex;
		float x = -1f + Instance.m_ListShopBonsaiPositionX;
		const float add_x = 0.25f;
		
		//開始インデックス
		int list_index = start_index - 3;
		if( list_index < 0 )
			list_index = 0;
		
		for( int i = 0;i < 21;i++ )
		{
			if( start_index + i < 3 )
			{
				x = x + add_x;
				continue;
			}
			
			//アイテムが存在しない
			if( list[list_index] == 0 )
			{
				list_index++;	//インデックス進める
				continue;
			}
				
				
			int button_id = GetItemID( list[list_index] );
			int item_id = list[list_index];
			
			//UIプール位置更新
			Vector3 pos = UIManager.GetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM , button_id );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0001_SHOPITEM , x , pos.y , pos.z , button_id );
			
			// The lock, NEW and price objects move with the button and keep their own y and z. NEW
			// stays 0.1 to the right.
			pos = UIManager.GetPosition( UIManager.eUIID.UI05LY0000_LOCK , button_id );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0000_LOCK , x , pos.y , pos.z , button_id );
			
			//NEWのつくやつ
			pos = UIManager.GetPosition( UIManager.eUIID.UI06LY0005_NEW , button_id );
			UIManager.SetPosition( UIManager.eUIID.UI06LY0005_NEW , x + 0.1f , pos.y , pos.z , button_id );
			
			pos = UIManager.GetPosition( UIManager.eUIID.UI05LY0002_PRICE , button_id );
			UIManager.SetPosition( UIManager.eUIID.UI05LY0002_PRICE , x , pos.y , pos.z , button_id );
			
			//インデックス進める
			list_index++;
			
			//座標進める
			x = x + add_x;
		}
		
	}
}
