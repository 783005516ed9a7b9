// Stand-in for the Google Play billing plugin's behaviour: it knows the store's products and answers each call at once
// through its events. Every purchase is answered unpaid (cancelled) unless a test's own call to LetNextPurchaseThrough
// lets exactly the next one through. A purchase that goes through is owned, with its purchase data (receipt) and the
// store's signature (Base64 of HMAC-SHA256 over the receipt, the key the game server stand-in verifies with), until it
// is consumed; owned purchases are kept in memory for the process, where a new run of the game can restore them, and
// buying an owned product again is answered "already owned". The reserved test product android.test.purchased comes
// without a signature, as Google's does.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class GooglePlayIABInterface : MonoBehaviour
{
    public const string TestProductId = "android.test.purchased";
    private const string ReceiptKey = "iab-receipt-signing-key";

    /// <summary>The products the store sells.</summary>
    public static readonly List<string> storeProducts = new List<string> { "gold pack 100", "gold pack 500", "gold pack 1200" };

    /// <summary>Purchases of this device's account not yet consumed, by product id.</summary>
    public static readonly Dictionary<string, PurchasedItemData> ownedPurchases = new Dictionary<string, PurchasedItemData>();

    private static bool _letNextPurchaseThrough;

    public event Action<List<PurchasedItemData>> onRestoredTransactions;
    public event Action<string> onErrorRestoredTransactions;
    public event Action<List<StoreItemDetailData>> onGetStoreItems;
    public event Action<string> onErrorGetStoreItems;
    public event Action<PurchasedItemData> onPurchased;
    public event Action onCanceledPurchase;
    public event Action<string> onErrorPurchased;
    public event Action onItemAlreadyOwned;
    public event Action<PurchasedItemData> onConsumed;
    public event Action<string> onErrorConsumed;

    /// <summary>A test's own call: the next purchase is paid.</summary>
    public static void LetNextPurchaseThrough()
    {
        _letNextPurchaseThrough = true;
    }

    /// <summary>An account that never bought anything.</summary>
    public static void Reset()
    {
        ownedPurchases.Clear();
        _letNextPurchaseThrough = false;
    }

    public void Init(bool isDebug)
    {
    }

    /// <summary>The details of the asked products that the store sells; asking for none is the store's developer error.</summary>
    public void GetStoreItem(List<string> productIds)
    {
        if (productIds.Count == 0)
        {
            onErrorGetStoreItems?.Invoke("DEVELOPER_ERROR: no product ids");
            return;
        }
        var items = new List<StoreItemDetailData>();
        foreach (string productId in productIds)
        {
            if (storeProducts.Contains(productId))
            {
                items.Add(new StoreItemDetailData { productId = productId });
            }
        }
        onGetStoreItems?.Invoke(items);
    }

    public void RequestPurchase(string productId)
    {
        if (!storeProducts.Contains(productId) && productId != TestProductId)
        {
            onErrorPurchased?.Invoke("ITEM_UNAVAILABLE: " + productId);
            return;
        }
        if (ownedPurchases.ContainsKey(productId))
        {
            onItemAlreadyOwned?.Invoke();
            return;
        }
        if (!_letNextPurchaseThrough)
        {
            onCanceledPurchase?.Invoke();
            return;
        }
        _letNextPurchaseThrough = false;
        string receipt = "{\"orderId\":\"GPA." + Guid.NewGuid().ToString("N") + "\",\"productId\":\"" + productId
            + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0}";
        string signature = string.Empty;
        if (productId != TestProductId)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(ReceiptKey)))
            {
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(receipt)));
            }
        }
        var purchase = new PurchasedItemData { receipt = receipt, encodedReceipt = Convert.ToBase64String(Encoding.UTF8.GetBytes(receipt)), signature = signature };
        ownedPurchases[productId] = purchase;
        onPurchased?.Invoke(purchase);
    }

    /// <summary>Reports the owned purchases, in a new list.</summary>
    public void RestoreTransaction()
    {
        onRestoredTransactions?.Invoke(new List<PurchasedItemData>(ownedPurchases.Values));
    }

    public void ConsumePurchased(PurchasedItemData purchase)
    {
        Consume(purchase);
    }

    public void ConsumeRestored(PurchasedItemData purchase)
    {
        Consume(purchase);
    }

    private void Consume(PurchasedItemData purchase)
    {
        foreach (KeyValuePair<string, PurchasedItemData> owned in ownedPurchases)
        {
            if (owned.Value.receipt == purchase.receipt)
            {
                ownedPurchases.Remove(owned.Key);
                onConsumed?.Invoke(purchase);
                return;
            }
        }
        onErrorConsumed?.Invoke("ITEM_NOT_OWNED");
    }
}
