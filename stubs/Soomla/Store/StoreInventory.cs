// Replacement of Soomla Store's API, written from StoreScript's calls: the balances of the registered items, kept in memory.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInventory {

		private static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		private static Dictionary<string, int> balances = new Dictionary<string, int>();

		internal static void Reset(){
			items.Clear();
			balances.Clear();
		}

		/// <summary>
		/// Throws if the item id is already registered.
		/// </summary>
		internal static void Register(VirtualItem item){
			items.Add(item.ID, item);
			balances.Add(item.ID, 0);
		}

		public static int GetItemBalance(string itemId){
			return balances[Find(itemId).ID];
		}

		public static void GiveItem(string itemId, int amount){
			SetBalance(itemId, GetItemBalance(itemId) + amount);
		}

		public static void TakeItem(string itemId, int amount){
			SetBalance(itemId, GetItemBalance(itemId) - amount);
		}

		/// <summary>
		/// Buys one of an item sold through the market; it is given only if the billing answers paid.
		/// </summary>
		public static void BuyItem(string itemId){
			PurchaseWithMarket market = Find(itemId).PurchaseType as PurchaseWithMarket;
			if(market!=null && Billing.Purchase(market.ProductId, market.Price)){
				GiveItem(itemId, 1);
			}
		}

		private static void SetBalance(string itemId, int balance){
			balances[itemId] = Math.Max(0, balance);
		}

		private static VirtualItem Find(string itemId){
			VirtualItem item;
			if(itemId==null || !items.TryGetValue(itemId, out item)){
				throw new KeyNotFoundException("Unknown item id: " + itemId);
			}
			return item;
		}
	}
}
