// Stand-in for the Unibill billing plug-in: the biller becomes ready, but there is no store here, so every purchase answers unpaid.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR
}

public class PurchasableItem
{
	public string Id { get; private set; }

	// No store answers here, so there is no price to show.
	public string localizedPriceString { get { return "-.--"; } }

	public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	private static Dictionary<string, PurchasableItem> _items = new Dictionary<string, PurchasableItem>();

	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		if (!_items.TryGetValue(id, out item)) _items[id] = item = new PurchasableItem(id);
		return item;
	}

	public static void initiatePurchase(string id, string developerPayload)
	{
		Debug.Log("Unibill: no store to pay " + id + " - purchase failed");
		if (onPurchaseFailed != null) onPurchaseFailed(GetPurchasableItemById(id));
	}

	/// <summary>
	/// Tests only (internal): the store answers that the item was paid.
	/// </summary>
	internal static void PayForTest(string id)
	{
		if (onPurchaseComplete != null) onPurchaseComplete(GetPurchasableItemById(id));
	}
}
