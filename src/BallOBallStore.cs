using Soomla.Store;

/// <summary>
/// The game's store assets: one lifetime good, the super power, bought with money.
/// </summary>
public class BallOBallStore : IStoreAssets {

	public static PurchasableVirtualItem SUPER_POWER = new PurchasableVirtualItem ("Super Power", "Bigger energy bar, softer damage, no jump cost and no ads", "super_power_id");

	public PurchasableVirtualItem[] GetGoods () {
		return new PurchasableVirtualItem[] { SUPER_POWER };
	}
}
