// Stand-in for the Unibill billing plug-in: the biller becomes ready, but there is no store here, so every purchase is answered unpaid (at the end of the frame).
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
	private static readonly List<string> _unanswered = new List<string>();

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

	/// <summary>
	/// The store answers at the end of the frame, as after its own dialog: unpaid, unless a test paid first.
	/// </summary>
	public static void initiatePurchase(string id, string developerPayload)
	{
		_unanswered.Add(id);
		Action answer = null;
		answer = () =>
		{
			Engine.FrameEnded -= answer;
			if (!_unanswered.Remove(id)) return;
			Console.WriteLine("Unibill: no store to pay " + id + " - purchase failed");
			if (onPurchaseFailed != null) onPurchaseFailed(GetPurchasableItemById(id));
		};
		Engine.FrameEnded += answer;
	}

	/// <summary>
	/// Tests only (internal): the store answers a pending purchase that the item was paid.
	/// </summary>
	internal static void PayForTest(string id)
	{
		_unanswered.Remove(id);
		if (onPurchaseComplete != null) onPurchaseComplete(GetPurchasableItemById(id));
	}
}
