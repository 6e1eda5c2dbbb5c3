// Store stand-in (billing service, not rebuilt): registers the game's currencies and keeps item
// balances in memory, starting at 0. Nothing is bought here: only the game's own GiveItem or a
// test's call adds to a balance.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
    }

    public class VirtualItem
    {
        public string Name;
        public string Description;
        public string ItemId;
        public VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            Engine.StoreReset = StoreInventory.Clear;
            StoreInfo.Currencies = new List<VirtualCurrency>(storeAssets.GetCurrencies());
        }
    }

    public static class StoreInventory
    {
        static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
        internal static void Clear() { balances.Clear(); StoreInfo.Currencies.Clear(); }
        public static int GetItemBalance(string itemId) { int n; return balances.TryGetValue(itemId, out n) ? n : 0; }
        public static void GiveItem(string itemId, int amount) { balances[itemId] = GetItemBalance(itemId) + amount; }
        public static void TakeItem(string itemId, int amount) { balances[itemId] = GetItemBalance(itemId) - amount; }
    }
}
