// Plain stand-in for the app store's billing: there is no app store, so every purchase is answered unpaid.
namespace Soomla.Store
{
	internal static class Billing {

		/// <summary>
		/// Always false: no purchase is ever paid.
		/// </summary>
		internal static bool Purchase(string productId, double price){
			return false;
		}
	}
}
