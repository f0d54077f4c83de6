// Plain local stand-in for the Soomla Store plugin for Unity (Soomla.Store), the in-app billing,
// written from the game's callers. Nothing is ever paid: BuyItem is always refused.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public class SoomlaEvent
	{
		public object Sender;

		public SoomlaEvent(object sender)
		{
			Sender = sender;
		}
	}

	public class PurchasableVirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		public PurchasableVirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public interface IStoreAssets
	{
		PurchasableVirtualItem[] GetGoods();
	}

	public static class SoomlaStore
	{
		/// <summary>Takes the game's goods; a good not seen before starts with balance 0.</summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			foreach (PurchasableVirtualItem good in storeAssets.GetGoods())
				StoreInventory.balances.TryAdd(good.ItemId, 0);
		}
	}

	public static class StoreInventory
	{
		// Balances by item id, kept for the process.
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		/// <summary>The billing stand-in answers every purchase as unpaid; nothing changes.</summary>
		public static void BuyItem(string itemId)
		{
			Console.WriteLine("Purchase refused (unpaid): " + itemId);
		}

		public static void TakeItem(string itemId, int amount)
		{
			balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);
		}

		/// <summary>Only tests call this, to stand for a purchase that went through.</summary>
		public static void GiveItem(string itemId, int amount)
		{
			balances[itemId] = GetItemBalance(itemId) + amount;
		}
	}
}
