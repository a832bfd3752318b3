// Replacement of Soomla Store's API, written from StoreScript's calls: starts the store with a game's economy.
namespace Soomla.Store
{
	public static class SoomlaStore {

		/// <summary>
		/// Registers every currency, pack and good by item id, all at balance 0; a second call starts again from empty balances.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets){
			StoreInventory.Reset();
			foreach(VirtualCurrency currency in storeAssets.GetCurrencies()){StoreInventory.Register(currency);}
			foreach(VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks()){StoreInventory.Register(pack);}
			foreach(VirtualGood good in storeAssets.GetGoods()){StoreInventory.Register(good);}
		}
	}
}
