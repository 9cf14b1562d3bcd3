/*
 * Wraps Google Play billing through GoogleIAB and GoogleIABManager in a singleton MonoBehaviour
 * whose static methods read and write the one instance. Buy, Restore and RequestProductData start
 * asynchronous calls and set flags. The GoogleIABManager event handlers later clear is_purchase
 * and store a result code in purchase_info, so callers poll IsPurchase and Purchase. Restore
 * queries the inventory and then, one step per Update, walks the returned purchases.
 * Non-consumable purchases go straight to the restore callback; consumable ones are consumed first
 * and reported after the consume event. Every static accessor except SetRestoreCB needs Awake to
 * have set instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 課金管理
/// </summary>
public class StoreManager : MonoBehaviour
{
	// 商品所得
	public static StoreManager instance = null;

    /// <summary>
    /// Entries are indexed by position in ProductList, not by arrival order of the store results.
    /// </summary>
    private CItemInfo[] m_ItemInfo;
    private bool is_iteminfo;
    private int iteminfo_state;
    private bool iteminfo_use;
    /// <summary>
    /// True while a purchase, consume or restore is pending; the event handlers and the restore
    /// loop clear it.
    /// </summary>
    private bool is_purchase;
    /// <summary>
    /// Holds PURCHASE, FAILED or RESTORE_END once a request finishes.
    /// </summary>
    private int purchase_info;
    /// <summary>
    /// Set by a successful inventory query and cleared in LateUpdate, so it reads true only for the
    /// rest of that frame.
    /// </summary>
    private bool purchase_update;
    private bool m_IsPayment;
    private bool m_RestoreProcess;
    private bool m_EndRestore;
    /// <summary>
    /// Restore step: 0 idle, 1 examine the current purchase, 2 wait for a consume, 10 advance to
    /// the next purchase.
    /// </summary>
    private int m_ResotreState;
    private static bool m_RestoreFlg;
    /// <summary>
    /// Cursor into m_PurchaseList for the restore pass.
    /// </summary>
    private static int m_RestoreCount;
    private CItemInfo[] m_RestoreItem;
    private RestoreCallBack m_RestoreCB;
    private List<GooglePurchase> m_PurchaseList;

    /// <summary>
    /// Passed to GoogleIAB.init in Start.
    /// </summary>
    private string store_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// The array index is the product number used by Buy, GetItemInfo and CItemInfo.id.
	/// </summary>
	private static ProductItemDat[] ProductList = {
		new ProductItemDat(ProductType.CONSUME, "galviro_item1"),
		new ProductItemDat(ProductType.CONSUME, "galviro_item2"),
		new ProductItemDat(ProductType.CONSUME, "galviro_item3"),
		new ProductItemDat(ProductType.NO_CONSUME, "galviro_mizusashi"),
	};

	// デバッグ用
	private bool dbg_payment = true;
	private int dbg_purchase = 1;
	private int dbg_iteminfo = 1;

	public static int ITEMINFO_OK = 1;
	public static int ITEMINFO_FAILED = 2;
	public static readonly int PURCHASE = 1;
	public static readonly int CANCEL = 2;
	public static readonly int FAILED = 3;
	public static readonly int RESTORE_END = 4;

    /// <summary>
    /// 課金有効か
    /// </summary>
    public static bool IsStore()
	{
		if( IsPayment() && IsUseInfo() ){
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// アイテム情報取得可能か
	/// </summary>
	/// <returns>The si payment.</returns>
	public static bool IsPayment()
	{
		// Dereferences instance directly, so it must not be called before Awake.
		return (instance.m_IsPayment);
	}

	/// <summary>
	/// 課金アイテムのリストア開始
	/// </summary>
	public static void Restore()
	{
		// The flag stays false until queryInventorySucceededEvent sees state 1 and starts the
		// loop. RestoreExe therefore idles until the purchase list arrives.
		m_RestoreFlg = false;
		instance.is_purchase = true;
		instance.m_ResotreState = 1;
		m_RestoreCount = 0;

		RequestProductData();

        UnityEngine.Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        UnityEngine.Handheld.StartActivityIndicator();
    }

	/// <summary>
	/// 購入済み課金アイテムの数
	/// </summary>
	/// <returns>The restore.</returns>
	public static int RestoreNum()
	{
		// Sized to the inventory's purchase count. Slots for purchases that were not reported stay
		// null.
		return( instance.m_RestoreItem.Length);
	}

	/// <summary>
	/// 購入済み課金アイテムのID取得
	/// </summary>
	/// <returns>The owner items.</returns>
	public static CItemInfo GetRestoreItem(int idx)
	{
		return(instance.m_RestoreItem[idx]);
	}

	/// <summary>
	/// コールバック設定
	/// </summary>
	/// <param name="cb">Cb.</param>
	public static void SetRestoreCB(RestoreCallBack cb)
	{
		if( instance != null){
		    instance.m_RestoreCB = cb;
		}
	}

	/// <summary>
	/// 購入
	/// </summary>
	/// <param name="no">No.</param>
	public static void Buy(int no)
	{
		// no indexes ProductList. The outcome arrives through the purchase or consume events,
		// which clear is_purchase.
		GoogleIAB.purchaseProduct(ProductList[no].m_id);

        instance.is_purchase = true;
        UnityEngine.Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        UnityEngine.Handheld.StartActivityIndicator();
    }

	/// <summary>
	/// 課金アイテム情報取得の要求
	/// </summary>
	public static void RequestProductData()
	{
		string[] qlist = new string[ProductList.Length];
		for( int i = 0; i < ProductList.Length; i++){
			qlist[i] = ProductList[i].m_id;
		}
		GoogleIAB.queryInventory(qlist);
		instance.is_iteminfo = true;
		// Cleared so IsInfoUpdate turns true only when this query's result arrives.
		instance.purchase_update = false;
	}

	/// <summary>
	/// アイテム情報が書き換わったか
	/// </summary>
	/// <returns><c>true</c>, if info update was ised, <c>false</c> otherwise.</returns>
	public static bool IsInfoUpdate()
	{
		return(instance.purchase_update);
	}

	/// <summary>
	/// 課金アイテム情報が使える状態か
	/// </summary>
	/// <returns><c>true</c>, if use info was ised, <c>false</c> otherwise.</returns>
	public static bool IsUseInfo()
	{
		return(instance.iteminfo_use);
	}

	/// <summary>
	/// アイテム情報を取得
	/// </summary>
	/// <returns>The item info.</returns>
	/// <param name="no">No.</param>
	public static CItemInfo GetItemInfo(int no)
	{
		return( instance.m_ItemInfo[no]);
	}

	/// <summary>
	/// 商品購入は完了したか
	/// </summary>
	/// <returns><c>true</c>, if purchase was ised, <c>false</c> otherwise.</returns>
	public static bool IsPurchase()
	{
		return(instance.is_purchase);
	}

	/// <summary>
	/// 商品購入の成功、失敗は
	/// </summary>
	public static int Purchase()
	{
		return (instance.purchase_info);
	}

	/// <summary>
	/// アイテム情報の取得は完了した
	/// </summary>
	public static bool IsItemInfo()
	{
		return (instance.is_iteminfo);
	}

	/// <summary>
	/// アイテム情報取得後の状態
	/// </summary>
	public static int ItemInfoState()
	{
		return (instance.iteminfo_state);
	}

    //==================================
    // イベント用
    //==================================

	void OnEnable()
	{
		// Listen to all events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

    //==================================
    // ストア関数
    //==================================

    void Awake()
    {
		// Keeps the first instance across scene loads and destroys any later duplicate object.
		if( instance == null ){
			instance = gameObject.GetComponent<StoreManager>();
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			Destroy( gameObject );
		}
    }

    void Start()
    {
        // Assumed available until billingNotSupportedEvent or a failed inventory query clears it.
        m_IsPayment = true;
		m_RestoreFlg = false;
		m_RestoreCount = 0;
		m_ResotreState = 0;
		iteminfo_use = false;
		// Placeholder data, so GetItemInfo returns entries before the inventory arrives.
		DefaultSet();
		GoogleIAB.init( store_key);
		RequestProductData();
		// RequestProductData just set this to true. This line overrides it, so after Start it
		// reads false until another request.
		is_iteminfo = false;
		is_purchase = false;
		purchase_info = 0;
		iteminfo_state = 0;
    }

	void Update()
	{
		RestoreExe();
	}

	void LateUpdate()
	{
		purchase_update = false;
	}

	/// <summary>
	/// 消えない商品か
	/// </summary>
	/// <returns><c>true</c> if is no consume the specified productId; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	private bool IsNoConsume(string id)
	{
		// Unknown ids also return false, so they take the consumable path.
		bool flg = false;

		for( int i = 0; i < ProductList.Length; i++ ){
			if( id.CompareTo( ProductList[i].m_id) == 0){
				if( ProductList[i].m_type == ProductType.NO_CONSUME ){
					flg = true;
				}
				break;
			}
		}
		return( flg);
	}

	/// <summary>
	/// With the current ProductList this returns 1.
	/// </summary>
	private int GetNoConsumeNum()
	{
		int cnt = 0;
		for( int i = 0; i < ProductList.Length; i++ ){
			if( ProductList[i].m_type == ProductType.NO_CONSUME ){
				cnt++;
			}
		}
		return( cnt);
	}

	/// <summary>
	/// リストア監視
	/// </summary>
	private void RestoreExe()
	{
		GooglePurchase purchase;

		if( m_RestoreFlg == false ){
			return;
		}
		// Valid because case 10 stops the loop once m_RestoreCount reaches the list count.
		purchase = m_PurchaseList[m_RestoreCount];

		switch( m_ResotreState ){
		// 0:停止中
		case 1:
			// Non-consumables are reported without consuming. A purchase not in Purchased state is
			// skipped without a callback.
			if( IsNoConsume( purchase.productId) == true){
				if( purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased){
					SetRestoreData( m_RestoreCount, purchase);
					m_RestoreCB( m_RestoreItem[m_RestoreCount]);
				}
				m_ResotreState = 10;
			}
			else{
				if( purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased ){
					is_purchase = true;
					// Consuming fires the consume events, which clear is_purchase and set
					// purchase_info. Case 2 waits for that.
					GoogleIAB.consumeProduct( purchase.productId);
					m_ResotreState ++;
				}else{
					m_ResotreState = 10;
				}
			}
			break;
		// 2:消去待ち
		case 2:
			if( is_purchase == false ){
                UnityEngine.Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);

				// Reports the item only if the consume succeeded; a consume failure leaves FAILED
				// and skips it.
				if( purchase_info == PURCHASE){
					SetRestoreData( m_RestoreCount, purchase);
					m_RestoreCB( m_RestoreItem[m_RestoreCount]);
				}
				m_ResotreState = 10;
			}
			break;
		// 10:次の項目
		case 10:
			// Example: with 2 purchases, the count goes 0→1 and back to step 1, then 1→2, which
			// ends the restore with RESTORE_END.
			m_ResotreState = 1;
			m_RestoreCount++;
			if( m_RestoreCount >= m_PurchaseList.Count){
				is_purchase = false;
				purchase_info = RESTORE_END;
				m_RestoreFlg = false;
				UnityEngine.Handheld.StopActivityIndicator();
				m_ResotreState = 0;
			}
			break;
		}
	}

	/// <summary>
	/// 取得したアイテム情報を設定
	/// </summary>
	/// <param name="p">Info.</param>
	private void SetItemData(GoogleSkuInfo p)
	{
		// SKUs whose id is not in ProductList are ignored.
		for( int i = 0; i < ProductList.Length; i++ ){
			if( p.productId.CompareTo( ProductList[i].m_id) == 0){
				m_ItemInfo[i] = new CItemInfo();
				m_ItemInfo[i].id = i;
				m_ItemInfo[i].name = p.title;
				m_ItemInfo[i].desc = p.description;
				m_ItemInfo[i].price = p.price;
				break;
			}
		}
	}

	/// <summary>
	/// 復元したアイテム情報を設定
	/// </summary>
	/// <param name="idx">Index.</param>
	/// <param name="p">Info.</param>
	private void SetRestoreData( int idx, GooglePurchase p)
	{
		// name takes the purchase's packageName rather than a product title. id stays 0 if the
		// product id is unknown.
		m_RestoreItem[idx] = new CItemInfo();
		m_RestoreItem[idx].purchased = true;
		m_RestoreItem[idx].name = p.packageName;
		for( int i = 0; i < ProductList.Length; i++ ){
			if( p.productId.CompareTo( ProductList[i].m_id) == 0){
				m_RestoreItem[idx].id = i;
				break;
			}
		}
	}

    //==================================
    // イベント受け取り
    //==================================

	// ストアサポート
	void billingSupportedEvent()
	{
		m_IsPayment = true;
	}

	// ストアサポートなし
	void billingNotSupportedEvent( string error)
	{
		m_IsPayment = false;
	}

	// アイテム情報取得成功
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		int idx = 0;

		m_PurchaseList = purchases;
		// Rebuilt on every successful query, replacing the defaults.
		m_ItemInfo = new CItemInfo[skus.Count];
		foreach( GoogleSkuInfo sku in skus)
		{
			SetItemData(sku);
			idx++;
		}
		purchase_update = true;
		// Only when Restore requested this query. An empty purchase list ends the restore at once.
		if( m_ResotreState >= 1){
			if( m_PurchaseList.Count <= 0){
				m_RestoreFlg = false;
				is_purchase = false;
				purchase_info = RESTORE_END;
				UnityEngine.Handheld.StopActivityIndicator();
			}
			else{
				m_RestoreFlg = true;
				m_RestoreItem = new CItemInfo[m_PurchaseList.Count];
			}
		}
		// Marks the store data as usable for IsStore and IsUseInfo.
		iteminfo_use = true;
	}

	// アイテム情報取得失敗
	void queryInventoryFailedEvent(string error)
	{
        UnityEngine.Handheld.StopActivityIndicator();
        // Disables payment, so IsStore returns false after a failed query.
        m_IsPayment = false;
		is_purchase = false;
		purchase_info = FAILED;
	}

	// 購入成功
	void purchaseSucceededEvent( GooglePurchase purchase)
	{
        UnityEngine.Handheld.StopActivityIndicator();
		// A non-consumable finishes here. A consumable is consumed next and keeps is_purchase true
		// until the consume event.
		if( IsNoConsume( purchase.productId) == true){
			is_purchase = false;
			purchase_info = PURCHASE;
		}
		else{
			GoogleIAB.consumeProduct(purchase.productId);
		}
	}

	// 購入失敗
	void purchaseFailedEvent( string error, int response)
	{
        UnityEngine.Handheld.StopActivityIndicator();
		is_purchase = false;
		purchase_info = FAILED;
	}

	// 所持アイテム情報の解除成功
	void consumePurchaseSucceededEvent( GooglePurchase purchase)
	{
        // Also ends a consumable purchase started by Buy, reporting PURCHASE.
        UnityEngine.Handheld.StopActivityIndicator();
		is_purchase = false;
		purchase_info = PURCHASE;
	}

	// 所持アイテム情報の解除失敗
	void consumePurchaseFailedEvent( string error)
	{
        UnityEngine.Handheld.StopActivityIndicator();
		is_purchase = false;
		purchase_info = FAILED;
	}

	//==================================
	//  コールバック
	//==================================

	// 復元、コールバック処理
	public delegate void RestoreCallBack( CItemInfo	info);

	//==================================
	//  内部処理
	//==================================

	// デフォルト設定
	private void DefaultSet()
	{
		// Three placeholder entries at the positions of the three consumable products.
		m_ItemInfo = new CItemInfo[3];
		m_ItemInfo[0] = new CItemInfo();
		m_ItemInfo[0].name = "item1";
		m_ItemInfo[0].desc = "item1";
		m_ItemInfo[0].price = "\\100";
		m_ItemInfo[1] = new CItemInfo();
		m_ItemInfo[1].name = "item2";
		m_ItemInfo[1].desc = "item2";
		m_ItemInfo[1].price = "\\100";
		m_ItemInfo[2] = new CItemInfo();
		m_ItemInfo[2].name = "item3";
		m_ItemInfo[2].desc = "item3";
		m_ItemInfo[2].price = "\\100";
	}

	/// <summary>
	/// 商品IDから登録番号取得
	/// </summary>
	/// <returns>The item ID.</returns>
	/// <param name="id">Identifier.</param>
	private int GetItemID( string id)
	{
		// Returns -1 when the id is not in ProductList.
		int ret = -1;

		for( int i = 0; i < ProductList.Length; i++ ){
			if( id.CompareTo( ProductList[i].m_id) == 0){
				ret = i;
				break;
			}
		}
		return( ret);
	}

	//==================================
	//  処理用インスタンス
	//==================================

	public class CItemInfo
	{
		public bool purchased;
		/// <summary>
		/// Position of the product in ProductList.
		/// </summary>
		public int id;
		public string name;
		public string desc;
		public string price;

		public CItemInfo()
		{
			purchased = false;
			id = 0;
			name = string.Empty;
			desc = string.Empty;
			price = string.Empty;
		}
	}

	// 課金アイテムの種類
	private enum ProductType
	{
		/// <summary>
		/// NO_CONSUME products are never consumed. IsNoConsume decides the path in purchase and
		/// restore.
		/// </summary>
		NO_CONSUME = 0,
		CONSUME = 1,
		SUBSCRIPTION = 2,
	}

	// 商品を設定
	private struct ProductItemDat
	{
		public ProductType m_type;
		public string m_id;
		public ProductItemDat( ProductType type, string id)
		{
			m_type = type;
			m_id = id;
		}
	}

}
