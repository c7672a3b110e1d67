/*
 * Wraps OpenIAB in-app billing for one non-consumable no-ads product and up to four consumable
 * packs. Awake subscribes to the billing events, and OnDestroy removes them and unbinds the
 * service. Start maps each logical product name to a store SKU for Google and Amazon, and Init
 * starts the billing service. Once billing is supported, the inventory is queried, pack prices are
 * cached, an owned no-ads purchase is re-announced and leftover packs are consumed. Game code
 * hears of a purchase only through OnUserBoughtItem: 1 for no ads, or 2 to 5 for a pack once it
 * has been consumed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyIAB : MonoBehaviour
{
	public static bool Initialized;
	public static bool AutoStart;
	public bool isInitialized;
	
	private OnePF.Inventory _inventory;
	public string Product1;
	public string Product2;
	public string Product3;
	public string Product4;
	public string Product5;
	/// <summary>
	/// Filled from store details when the inventory query succeeds; title and price stay null until
	/// then.
	/// </summary>
	public MyProduct Item2;
	public MyProduct Item3;
	public MyProduct Item4;
	
	public struct MyProduct
	{
		 public String Title;
		 public String Price;
		 public int Value;
	}
	
	public delegate void MyIABInitialized();
	public static event MyIABInitialized OnMyIABInit;
	
	public delegate void UserBoughtItem(int ItemNum);
	public static event UserBoughtItem OnUserBoughtItem;
	
	/// <summary>
	/// Unsubscribes the same handlers Awake added, so the static OpenIAB events hold no reference
	/// to a destroyed object.
	/// </summary>
	void OnDestroy()
	{
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		OnePF.OpenIAB.unbindService();
	}
	
	
	void Awake()
	{
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	
		AutoStart = false;
		Initialized = true;
	}
	
	void Start() 
	{
		isInitialized = false;
		
		Product1 = "No Ads";
		Product2 = "Item1";
		Product3 = "Item2";
		Product4 = "Item3";
		Product5 = "Item4";
		
	
		// Purchases and queries below use the logical names, which OpenIAB translates to these
		// store SKUs.
		OnePF.OpenIAB.mapSku(Product1, OnePF.OpenIAB_Android.STORE_GOOGLE, "bubbledodge_noads");
		OnePF.OpenIAB.mapSku(Product2, OnePF.OpenIAB_Android.STORE_GOOGLE, "bubbledodge_packofgems");
		OnePF.OpenIAB.mapSku(Product3, OnePF.OpenIAB_Android.STORE_GOOGLE, "bubbledodge_sackofgems");
		OnePF.OpenIAB.mapSku(Product4, OnePF.OpenIAB_Android.STORE_GOOGLE, "bubbledodge_barrelofgems");
		OnePF.OpenIAB.mapSku(Product5, OnePF.OpenIAB_Android.STORE_GOOGLE, "no_product5");
		
		OnePF.OpenIAB.mapSku(Product1, OnePF.OpenIAB_Android.STORE_AMAZON, "bubbledodge_noads");
		OnePF.OpenIAB.mapSku(Product2, OnePF.OpenIAB_Android.STORE_AMAZON, "bubbledodge_packofgems");
		OnePF.OpenIAB.mapSku(Product3, OnePF.OpenIAB_Android.STORE_AMAZON, "bubbledodge_sackofgems");
		OnePF.OpenIAB.mapSku(Product4, OnePF.OpenIAB_Android.STORE_AMAZON, "bubbledodge_barrelofgems");
		OnePF.OpenIAB.mapSku(Product5, OnePF.OpenIAB_Android.STORE_AMAZON, "no_product5");
	

		// Awake sets AutoStart to false, so Init runs here only if something sets it true between
		// Awake and Start; otherwise another script must call Init.
		if(AutoStart) {Init();}
		
		MyTools.Log("MyIAB Class Initialized!");
	}


	public void Init()
	{
		if(!isInitialized)
		{
			MyTools.Log("Initializing IAB");
			OnePF.Options opt = new OnePF.Options();
			// The inventory check may take 20 seconds and store discovery 10. Google is preferred
			// and Amazon is also allowed, and the installing store is tried before the best match.
			opt.checkInventoryTimeoutMs=20000;
			opt.discoveryTimeoutMs=10000;
			opt.checkInventory=true;
			opt.verifyMode=OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN;
			opt.prefferedStoreNames=new string[] {OnePF.OpenIAB_Android.STORE_GOOGLE};
			opt.availableStoreNames=new string[] {OnePF.OpenIAB_Android.STORE_GOOGLE, OnePF.OpenIAB_Android.STORE_AMAZON};
			
			string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			opt.storeKeys = new Dictionary<string, string>{
			{ OnePF.OpenIAB_Android.STORE_GOOGLE, googleKey },
			};
			
			opt.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;
			OnePF.OpenIAB.init(opt);
			
			OnePF.OpenIAB.enableDebugLogging(MyTools.DebugEnabled);
			
		}
		else
		{
			MyTools.Log("MyIAB Initialized already!");
		}

		
	}


	/// <summary>
	/// Raised by OpenIAB once billing is available: marks the wrapper ready, tells listeners, then
	/// requests the inventory.
	/// </summary>
	void billingSupportedEvent() 
	{
		isInitialized = true;
		MyTools.Log("In-App Billing successfully initialized!");
		if(OnMyIABInit != null) {OnMyIABInit.Invoke();}
		QueryInventory();
	}
	
	private void QueryInventory()
	{
		MyTools.Log("Checking current inventory!");
		// Results arrive in queryInventorySucceededEvent or queryInventoryFailedEvent.
		OnePF.OpenIAB.queryInventory(new string[]{Product1, Product2, Product3, Product4});
	}
	
	void billingNotSupportedEvent(string error) {
		MyTools.Log("billingNotSupportedEvent: " + error);
	}
	
	
	
	void queryInventorySucceededEvent(OnePF.Inventory inventory) {
		MyTools.Log("queryInventorySucceededEvent: " + inventory);
		if(inventory != null)
		{
			MyTools.Log(inventory.ToString());
			// Kept for CheckItem and ConsumeItem, which return false or do nothing while it is
			// null.
			_inventory = inventory;
		
			// Value is the gem amount given per pack: 15000 for Item2, 40000 for Item3 and Item4. A
			// pack the store has no details for keeps its title and price.
			OnePF.SkuDetails MyPrice = inventory.GetSkuDetails(Product2);
			if(MyPrice != null)
			{
				Item2.Title = MyPrice.Title;
				Item2.Price = MyPrice.Price;
			}
			Item2.Value = 15000;
			MyPrice = null;
			MyPrice = inventory.GetSkuDetails(Product3);
			if(MyPrice != null)
			{
				Item3.Title = MyPrice.Title;
				Item3.Price = MyPrice.Price;
			}
			Item3.Value = 40000;
			MyPrice = null;
			MyPrice = inventory.GetSkuDetails(Product4);
			if(MyPrice != null)
			{
				Item4.Title = MyPrice.Title;
				Item4.Price = MyPrice.Price;
			}
			Item4.Value = 40000;
			MyPrice = null;
			
		
			// Passing an owned no-ads purchase through the purchase handler raises
			// OnUserBoughtItem(1) again on every inventory load. This restores the state without a
			// new purchase.
			if(_inventory.HasPurchase(Product1)){	purchaseSucceededEvent(_inventory.GetPurchase(Product1));}
			// Packs that were bought but not yet consumed are consumed now and reported through
			// consumePurchaseSucceededEvent.
			ConsumeItem();
		}
		else
		{
			MyTools.Log("Nothing on User Inventory!");
		}
	}
	
	
	void queryInventoryFailedEvent(string error) {
		MyTools.Log("queryInventoryFailedEvent: " + error);
	}
	
	
	void purchaseSucceededEvent(OnePF.Purchase purchase) {
		MyTools.Log("purchaseSucceededEvent: " + purchase);
		// Packs are consumed before being granted, so only the no-ads product, which is never
		// consumed, is announced here.
		if(purchase.Sku != Product1)
		{
			OnePF.OpenIAB.consumeProduct(purchase);
		}
		else
		{
			MyTools.Log("Successfully bought no ads product");
			if(OnUserBoughtItem != null) {OnUserBoughtItem.Invoke(1);}
		}

	}
	
	
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		MyTools.Log("purchaseFailedEvent: " + errorMessage);
	}
	
	
	void consumePurchaseSucceededEvent(OnePF.Purchase purchase) {
		MyTools.Log("consumePurchaseSucceededEvent: " + purchase);
		
		// An unrecognized SKU leaves ProductNum at 0, and listeners still receive that 0.
		int ProductNum = 0;
		
		if (purchase.Sku == Product2)
		{
			ProductNum = 2;
		}
		else if (purchase.Sku == Product3)
		{
			ProductNum = 3;
		}
		else if (purchase.Sku == Product4)
		{
			ProductNum = 4;
		}
		else if (purchase.Sku == Product5)
		{
			ProductNum = 5;
		}
		if(OnUserBoughtItem != null) {OnUserBoughtItem.Invoke(ProductNum);}
			
		
	}
	
	void consumePurchaseFailedEvent(string error) {
		MyTools.Log("consumePurchaseFailedEvent: " + error);
	}
	

	/// <summary>
	/// Numbers 1 to 5 select Product1 to Product5, and other numbers do nothing. An already-owned
	/// no-ads product is not bought again.
	/// </summary>
	public void BuyItem(int prod)
	{
		if(!CheckItem(prod))
		{
			switch(prod)
			{
				case 1:
					OnePF.OpenIAB.purchaseProduct(Product1);
				break;
				case 2:
					OnePF.OpenIAB.purchaseProduct(Product2);
				break;
				case 3:
					OnePF.OpenIAB.purchaseProduct(Product3);
				break;
				case 4:
					OnePF.OpenIAB.purchaseProduct(Product4);
				break;
				case 5:
					OnePF.OpenIAB.purchaseProduct(Product5);
				break;
				default:
				break;
			}
		}
		else
		{
			if(_inventory != null) {MyTools.Log("Inventory : " + _inventory);}
			if(prod != 1) {ConsumeItem();}
		}
	}

	/// <summary>
	/// Only item 1 is tracked: it returns true when the inventory has loaded and holds the no-ads
	/// purchase, and any other number returns false.
	/// </summary>
	public bool CheckItem(int Item)
	{

		switch(Item)
		{
			case 1:
				if(_inventory != null && _inventory.HasPurchase(Product1))
				{
					return true;
				}
				else
				{
					return false;
				}
		}
		return false;
	}

	/// <summary>
	/// Each owned pack in the cached inventory is sent for consumption, and the grants follow
	/// asynchronously in consumePurchaseSucceededEvent.
	/// </summary>
	private void ConsumeItem()
	{
		if(_inventory != null)
		{
			if(_inventory.HasPurchase(Product2)) {OnePF.OpenIAB.consumeProduct(_inventory.GetPurchase(Product2));}
			if(_inventory.HasPurchase(Product3)) {OnePF.OpenIAB.consumeProduct(_inventory.GetPurchase(Product3));}
			if(_inventory.HasPurchase(Product4)) {OnePF.OpenIAB.consumeProduct(_inventory.GetPurchase(Product4));}
			if(_inventory.HasPurchase(Product5)) {OnePF.OpenIAB.consumeProduct(_inventory.GetPurchase(Product5));}
		}
	}
	
	void OnLevelWasLoaded(int num)
	{
		if(Application.loadedLevelName!="SplashScreen" )
		{
			if (isInitialized==false)
			{
			}
			
		}
		
	}

	
}
