// Replacement of Soomla Store's API, written from SSSAssets' calls: the ways an item is paid for.
namespace Soomla.Store
{
	public abstract class PurchaseType {
	}

	/// <summary>
	/// Paid with real money through the app store's billing; the item is given only if the purchase comes back paid.
	/// </summary>
	public class PurchaseWithMarket : PurchaseType {

		public readonly string ProductId;
		public readonly double Price;

		public PurchaseWithMarket(string productId, double price){
			ProductId = productId;
			Price = price;
		}
	}

	/// <summary>
	/// Paid with Amount of the item TargetItemId (a currency).
	/// </summary>
	public class PurchaseWithVirtualItem : PurchaseType {

		public readonly string TargetItemId;
		public readonly int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount){
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}
}
