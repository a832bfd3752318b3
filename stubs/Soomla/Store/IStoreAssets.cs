// Replacement of Soomla Store's API, written from SSSAssets' calls: the economy a game hands to SoomlaStore.Initialize.
namespace Soomla.Store
{
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualGood[] GetGoods();
		VirtualCategory[] GetCategories();
	}
}
