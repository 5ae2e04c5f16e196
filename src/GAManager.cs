/*
 * Passes design and business events to GameAnalytics. A business name such as "Store:IAP:Success:"
 * loses its outer colons and splits into cart "Store", item type "IAP" and item id "Success". A
 * one-part name fills all three fields.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	// eventName reads "CartType:ItemType:ItemId:", e.g. "Store:IAP:Success:"; amount is in cents.
	public void LogBusinessEvent(string eventName, string currency, int amount)
	{
		string[] parts = eventName.Trim(':').Split(':');
		string itemType = parts.Length > 1 ? parts[1] : parts[0];
		GameAnalytics.NewBusinessEvent(currency, amount, itemType, parts[parts.Length - 1], parts[0]);
	}
}
