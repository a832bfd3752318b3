// Replacement of Soomla Store's API, written from SSSAssets' calls: a named group of item ids.
using System.Collections.Generic;

namespace Soomla.Store
{
	public class VirtualCategory {

		public readonly string Name;
		public readonly List<string> ItemIds;

		public VirtualCategory(string name, List<string> itemIds){
			Name = name;
			ItemIds = itemIds;
		}
	}
}
