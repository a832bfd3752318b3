// Replacement of Soomla Store's API, written from SSSAssets' calls: the items that have a balance, each known by its item id (its ID).
namespace Soomla.Store
{
	public abstract class VirtualItem : SoomlaEntity {

		/// <summary>
		/// How BuyItem pays for one of this item; null when it cannot be bought.
		/// </summary>
		public readonly PurchaseType PurchaseType;

		protected VirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId){
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId, null){}
	}

	public class VirtualCurrencyPack : VirtualItem {

		public readonly int CurrencyAmount;
		public readonly string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType){
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : VirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType){}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType){}
	}

	public class SingleUseVG : VirtualGood {
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType){}
	}

	/// <summary>
	/// One level of an upgrade of the good GoodItemId; PrevItemId and NextItemId are the neighbouring levels (null at the ends).
	/// </summary>
	public class UpgradeVG : VirtualGood {

		public readonly string GoodItemId;
		public readonly string PrevItemId;
		public readonly string NextItemId;

		public UpgradeVG(string goodItemId, string prevItemId, string nextItemId, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType){
			GoodItemId = goodItemId;
			PrevItemId = prevItemId;
			NextItemId = nextItemId;
		}
	}
}
