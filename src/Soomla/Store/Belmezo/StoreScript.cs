using UnityEngine;

namespace Soomla.Store.Belmezo
{
	/// <summary>
	/// Starts the store with the game's economy and runs the store actions of the menu buttons.
	/// </summary>
	public class StoreScript : MonoBehaviour {

		void Start () {
			SoomlaStore.Initialize(new SSSAssets());
		}

		/// <summary>
		/// Gives as many credits as one 10 credits pack holds, without buying the pack.
		/// </summary>
		public void GiveCredits(){
			StoreInventory.GiveItem(SSSAssets.SSS_CURRENCY.ID, SSSAssets.TEN_CREDITS_PACK.CurrencyAmount);
		}

		public void RemoveCredits(){
			StoreInventory.TakeItem(SSSAssets.SSS_CURRENCY.ID, SSSAssets.TEN_CREDITS_PACK.CurrencyAmount);
		}

		/// <summary>
		/// Buys the no-ads good through the market.
		/// </summary>
		public void RemoveAds(){
			StoreInventory.BuyItem(SSSAssets.NO_ADS_LTVG.ID);
		}
	}
}
