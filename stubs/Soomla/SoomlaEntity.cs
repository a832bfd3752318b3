// Replacement of Soomla's core API, written from SSSAssets' calls: the named entity the store items derive from.
namespace Soomla
{
	public abstract class SoomlaEntity {

		public readonly string Name;
		public readonly string Description;
		public readonly string ID;

		protected SoomlaEntity(string name, string description, string id){
			Name = name;
			Description = description;
			ID = id;
		}
	}
}
