using Soomla.Store;

/// <summary>
/// The game's store assets: its one currency, squid. Every script reads it as
/// StoreInfo.Currencies[0] or spends it by the id "currency_SQUID".
/// </summary>
public class GameStoreAssets : IStoreAssets {

	public static VirtualCurrency SQUID_CURRENCY = new VirtualCurrency("Squid", "", "currency_SQUID");

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] { SQUID_CURRENCY };
	}
}
