// Stand-in for the in-app billing phone plugin: billing is supported, a restore finds no
// purchase, and a purchase answers unpaid (purchaseFailedEvent) unless a test sets
// IABAndroid.purchaseAnswer first. Answers are raised during the call, after the caller has
// subscribed.
using System;
using UnityEngine;

#pragma warning disable 0067 // events src/ subscribes to that this stand-in never raises

public static class IABAndroid
{
	public enum PurchaseAnswer
	{
		Failed,
		Succeeded
	}

	/// <summary>
	/// How the next purchases answer. For tests only; nothing in the game or the start sets it.
	/// </summary>
	public static PurchaseAnswer purchaseAnswer = PurchaseAnswer.Failed;

	public static void init(string publicKey)
	{
		Debug.Log("Billing: supported");
		IABAndroidManager.RaiseBillingSupported(true);
	}

	public static void restoreTransactions()
	{
		Debug.Log("Billing: restore found no purchase");
		IABAndroidManager.RaiseTransactionsRestored();
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("Billing: purchase " + productId + " -> " + purchaseAnswer);
		switch (purchaseAnswer)
		{
			case PurchaseAnswer.Succeeded:
				IABAndroidManager.RaisePurchaseSucceeded(productId);
				break;
			default:
				IABAndroidManager.RaisePurchaseFailed("unpaid");
				break;
		}
	}
}

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void RaiseBillingSupported(bool supported)
	{
		if (billingSupportedEvent != null) billingSupportedEvent(supported);
	}

	internal static void RaiseTransactionsRestored()
	{
		if (transactionsRestoredEvent != null) transactionsRestoredEvent();
	}

	internal static void RaisePurchaseSucceeded(string productId)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}
