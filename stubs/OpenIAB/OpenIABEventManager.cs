// Stand-in for OpenIAB's event manager: the events the billing stand-in raises.
using System;

public static class OpenIABEventManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<OnePF.Purchase> purchaseSucceededEvent;
	public static event Action<int, string> purchaseFailedEvent;
	public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported()
	{
		billingSupportedEvent?.Invoke();
	}

	internal static void RaiseBillingNotSupported(string error)
	{
		billingNotSupportedEvent?.Invoke(error);
	}

	internal static void RaiseQueryInventorySucceeded(OnePF.Inventory inventory)
	{
		queryInventorySucceededEvent?.Invoke(inventory);
	}

	internal static void RaiseQueryInventoryFailed(string error)
	{
		queryInventoryFailedEvent?.Invoke(error);
	}

	internal static void RaisePurchaseSucceeded(OnePF.Purchase purchase)
	{
		purchaseSucceededEvent?.Invoke(purchase);
	}

	internal static void RaisePurchaseFailed(int errorCode, string error)
	{
		purchaseFailedEvent?.Invoke(errorCode, error);
	}

	internal static void RaiseConsumePurchaseSucceeded(OnePF.Purchase purchase)
	{
		consumePurchaseSucceededEvent?.Invoke(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		consumePurchaseFailedEvent?.Invoke(error);
	}
}
