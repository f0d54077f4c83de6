namespace Soomla.Store
{
	/// <summary>
	/// This is a wrapper around an item's purchase type (Market in the case of
	/// real purchases and VirtualItem if the user can purchase the item with
	/// other virtual items).
	/// </summary>
	public abstract class PurchaseType
	{
		/// <summary>
		/// Set to the item this purchase type belongs to; this base class never reads it.
		/// </summary>
		public PurchasableVirtualItem AssociatedItem;
		
		public abstract void Buy(string payload);
		public abstract bool CanAfford();
		public abstract string GetPrice();
		
	}
}
