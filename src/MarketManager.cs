/*
 * Wraps Google Play in-app billing and the game server's market service behind static events.
 * Initialize must run first: it creates the service and a GooglePlayIABInterface component and
 * subscribes the private handlers. A purchase goes from the platform request, to a platform
 * callback, to server verification through PurchaseGoogleplay, then to consumption on the
 * platform. OnConsumed ends the flow by raising onPurchased or by advancing the restore queue.
 * Restored transactions are queued and handled one at a time under _isRestoring, and a loading
 * indicator is shown before each platform call and hidden in each callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Beltelio;
using Obtero.Models.Data;
using Obtero.Service;
using Obtero.Common;

/// <summary>
/// アイテム購入ロジック
/// </summary>
public class MarketManager
{
    public delegate void OnGetStoreItemsDelegate(List<MarketItemLargeData> items);
    public delegate void OnErrorGetStoreItemsDeleaget(string errorMessage);
    public delegate void OnPurchasedDelegate(int afterGold, string overflowMessage);
    public delegate void OnCanceledPurchaseDelegate();
    public delegate void OnRestoredDelegate(bool isRestored);
    public delegate void OnErrorPlatformAPIDelegate(string errorMessage);    // プラットフォームのエラー（Android OS側で出るエラー)
    public delegate void OnErrorGameAPIDelegate(Metadata meta);// ゲーム側のAPIエラー(サーバから返ってくるエラー)

    public static event OnGetStoreItemsDelegate onGetStoreItems;
    public static event OnErrorGetStoreItemsDeleaget onErrorGetStoreItems;
    public static event OnPurchasedDelegate onPurchased;
    public static event OnCanceledPurchaseDelegate onCanceledPurchase;
    public static event OnRestoredDelegate onRestored;
    public static event OnErrorPlatformAPIDelegate onErrorPlatformAPI;
    public static event OnErrorGameAPIDelegate onErrorGameAPI;

    /// <summary>
    /// Created lazily here or in SendPurchaseAgreement; the purchase and restore paths call it
    /// directly, so Initialize must have run first.
    /// </summary>
    private static MarketService _svc;

    public static void Initialize()
    {
        if (null == _svc)
            _svc = MarketServiceGenerated.New();

        // Handlers are subscribed only when this call creates the component; a
        // GooglePlayIABInterface already present in the scene is reused as is.
        if (_googleInterface == null)
        {
            if ((_googleInterface = GameObject.FindObjectOfType<GooglePlayIABInterface>()) == null)
            {
                var managerObject = new GameObject("_Market_Manager_");
                _googleInterface = managerObject.AddComponent<GooglePlayIABInterface>();

                _googleInterface.Init(false);

                _googleInterface.onRestoredTransactions += MarketManager.OnRestoredTransactions;
                _googleInterface.onErrorRestoredTransactions += MarketManager.OnErrorRestroedTransactions;
                _googleInterface.onGetStoreItems += OnGetStoreItems;
                _googleInterface.onErrorGetStoreItems += OnErrorGetStoreItems;
                _googleInterface.onPurchased += MarketManager.OnPurchased;
                _googleInterface.onCanceledPurchase += OnCanceledPurchase;
                _googleInterface.onErrorPurchased += OnErrorPurchase;
                _googleInterface.onItemAlreadyOwned += OnItemAlreadyOwned;
                _googleInterface.onConsumed += OnConsumed;
                _googleInterface.onErrorConsumed += OnErrorConsumed;
            }
        }
    }

    /// <summary>
    /// 決済契約を送る
    /// </summary>
    /// <param name="isAdultPlayer">成人プレイヤーならば true 違えば false</param>
    public static void SendPurchaseAgreement(
        bool isAdultPlayer,
        MarketServiceGenerated.OnSuccessAgreement onSuccess,
        AbstractService.OnFailure onFailure)
    {

        if (null == _svc)
            _svc = MarketServiceGenerated.New();

        _svc.Agreement(isAdultPlayer, onSuccess, onFailure);
    }

    /// <summary>
    /// シーン上の動的生成オブジェクトを取り除いてnull参照代入
    /// </summary>
    public static void Release()
    {
        // Destroys the component (or its whole object, see destroy) and clears the listed events,
        // so a later Initialize builds everything again.
        destroy<GooglePlayIABInterface>(_googleInterface);

        _googleInterface = null;
        onPurchased = null;
        onRestored = null;
        onCanceledPurchase = null;
        onGetStoreItems = null;
        onErrorGameAPI = null;
        onErrorPlatformAPI = null;
    }

    /// <summary>
    /// Null until Initialize and again after Release; every platform request goes through it.
    /// </summary>
    private static GooglePlayIABInterface _googleInterface = null;


    #region 保有商品取得

    #region パブリックメソッド

    /// <summary>
    /// ストアの商品一覧を取得
    /// </summary>
    public static void GetStoreItem()
    {
        // Product ids come from master data; they go out as one request whose answer arrives in
        // OnGetStoreItems or OnErrorGetStoreItems.
        var ids = new List<string>();
        var list = MasterDataManager.marketItems;
        foreach (var it in list)
        {
            Debug.Log(it.productIdentifier);
            ids.Add(it.productIdentifier);
        }

        LoadingManager.Instance.DisplayLoading();

        _googleInterface.GetStoreItem(ids);
    }

    #endregion

    #endregion

    #region 商品購入

    #region パブリックメソッド

    /// <summary>
    /// 購入リクエスト
    /// </summary>
    /// <param name="masterData"></param>
    public static void RequestPurchase(MarketItemLargeData masterData)
    {
        RequestPurchsae(masterData.productIdentifier);
    }
    /// <summary>
    /// リクエストしてほしい商品の productId
    /// 外部からはこれを使用してほしい
    /// </summary>
    /// <param name="productId"></param>
    public static void RequestPurchsae(string productId)
    {
        // The outcome arrives through OnPurchased, OnCanceledPurchase, OnErrorPurchase or
        // OnItemAlreadyOwned.
        LoadingManager.Instance.DisplayLoading();

        _googleInterface.RequestPurchase(productId);

    }
    #endregion

    #endregion

    #region リストア

    #region パブリックメソッド

    /// <summary>
    /// 購入リストアリクエスト
    /// </summary>
    public static void RestoreTransaction(bool execApiIfIphone = true)
    {
        // Restored purchases come back through OnRestoredTransactions or
        // OnErrorRestroedTransactions.
        LoadingManager.Instance.DisplayLoading();

        _googleInterface.RestoreTransaction();

    }

    /// <summary>
    /// リストアを終了させる
    /// リストアをさせる処理をしていない場合など
    /// </summary>
    public static void FinishTransactions()
    {
        // Raises onRestored(false) directly, without contacting the platform.
        if (onRestored != null)
        {
            onRestored(false);
        }
    }

    #endregion
    public static bool hasRestoredTransactions
    {
        get
        {
            // A null list and an empty list both count as no restored transactions.
            return _restoredTransactions != null && _restoredTransactions.Count > 0;
        }
    }

    public static void ConsumeRestoredTransactions()
    {
        // _isRestoring lets only one receipt be verified and consumed at a time; a call while one
        // is in flight does nothing, and OnConsumed starts the next.
        if (hasRestoredTransactions && _isRestoring == false)
        {
            _isRestoring = true;

            // The head entry stays queued until OnConsumed removes it by signature.
            var target = _restoredTransactions[0];

            // Reset before verification so a message from an earlier purchase is not carried over.
            _overflowMessage = null;
            // The server verifies the receipt first; only on success is the item consumed on the
            // platform and the LTV event sent.
            _svc.PurchaseGoogleplay(
                target.encodedReceipt,
                target.signature,
                (afterGold, overflowMessage, marketItem) =>
                {
                    _overflowMessage = overflowMessage;
                    if (_googleInterface != null)
                    {
                        LoadingManager.Instance.DisplayLoading();
                        _googleInterface.ConsumeRestored(target);
                    }
                    SendPurchaseLtv(marketItem);
                }, OnFailureGameAPI);
        }
    }

    private static bool RemoveRestoredTransactions(PurchasedItemData data)
    {
        if (_restoredTransactions != null)
            return _restoredTransactions.RemoveAll((o) => o.signature == data.signature) > 0;
        return false;
    }

    static string _overflowMessage = null;
    /// <summary>
    /// Queue of restored but not yet consumed purchases, filled by OnRestoredTransactions and
    /// drained by OnConsumed.
    /// </summary>
    static List<PurchasedItemData> _restoredTransactions = null;
    static bool _isRestoring = false;
    #endregion

    #region 内部処理

    static void OnFailureGameAPI(Metadata meta)
    {
        if (onErrorGameAPI != null)
            onErrorGameAPI(meta);
    }

    static void OnRestoredTransactions(List<PurchasedItemData> restoredTransactions)
    {
        LoadingManager.Instance.HideLoading();
        // A null or empty result ends the restore with onRestored(false).
        if (restoredTransactions == null || restoredTransactions.Count == 0)
        {
            if (onRestored != null)
            {
                onRestored(false);
            }
            return;
        }

        // The first batch becomes the queue itself; later batches are appended to it.
        if (_restoredTransactions == null)
        {
            _restoredTransactions = restoredTransactions;
        }
        else
        {
            _restoredTransactions.AddRange(restoredTransactions);
        }

        ConsumeRestoredTransactions();
    }

    static void OnErrorRestroedTransactions(string errorMessage)
    {
        LoadingManager.Instance.HideLoading();
        if (onErrorPlatformAPI != null)
        {
            onErrorPlatformAPI(errorMessage);
        }
    }

    static void OnGetStoreItems(List<StoreItemDetailData> skus)
    {
        LoadingManager.Instance.HideLoading();

        if (onGetStoreItems != null)
        {
            // The list is built only when onGetStoreItems has subscribers. Skus with no master
            // entry are dropped, and the comparison a.id - b.id sorts by ascending id, so ids 7, 3
            // become 3, 7.
            var items = new List<MarketItemLargeData>();
            foreach (var item in skus)
            {
                Debug.Log(item.ToString());
                MarketItemLargeData master = MasterDataManager.GetMarketItemFromProduct(item.productId);
                if (master != null)
                {
                    items.Add(master);
                }
            }

            // 昇順ソート
            items.Sort((a, b) => { return a.id - b.id; });

            onGetStoreItems(items);
        }
    }

    static void OnErrorGetStoreItems(string errorMessage)
    {
        LoadingManager.Instance.HideLoading();
        if (onErrorGetStoreItems != null)
        {
            onErrorGetStoreItems(errorMessage);
        }
    }

    static void OnPurchased(PurchasedItemData purchasedItemData)
    {
        LoadingManager.Instance.HideLoading();
        // Missing data, receipt or signature throws before any server call; the server call itself
        // sends encodedReceipt.
        if (purchasedItemData == null ||
            string.IsNullOrEmpty(purchasedItemData.receipt) ||
            string.IsNullOrEmpty(purchasedItemData.signature))
        {
            throw new InvalidOperationException("購入処理時のデータが不正");
        }

        // The gold amount returned here is ignored; onPurchased later reads
        // MyUserData.Instance.gold instead.
        _svc.PurchaseGoogleplay(
            purchasedItemData.encodedReceipt,
            purchasedItemData.signature,
            (_, overflowMessage, marketItem) =>
            {
                _overflowMessage = overflowMessage;
                if (_googleInterface != null)
                {
                    LoadingManager.Instance.DisplayLoading();
                    _googleInterface.ConsumePurchased(purchasedItemData);
                }
                SendPurchaseLtv(marketItem);
            },
            OnFailureGameAPI
       );
    }

    static void OnCanceledPurchase()
    {
        LoadingManager.Instance.HideLoading();
        if (onCanceledPurchase != null)
        {
            onCanceledPurchase();
        }
    }

    static void OnErrorPurchase(string errorMessage)
    {
        LoadingManager.Instance.HideLoading();
        if (onErrorPlatformAPI != null)
        {
            onErrorPlatformAPI(errorMessage);
        }
    }

    static void OnItemAlreadyOwned()
    {
        LoadingManager.Instance.HideLoading();
        // An item that is already owned starts a restore, so its consumption runs through the
        // restore queue.
        RestoreTransaction();
    }

    static void OnConsumed(PurchasedItemData purchasedItemData)
    {
        LoadingManager.Instance.HideLoading();
        // A consume counts as part of a restore only while restoring and when its signature was
        // queued; then the next entry is processed, or onRestored(true) marks the end. Any other
        // consume reports onPurchased with current gold and the overflow message saved at
        // verification.
        if (_isRestoring && RemoveRestoredTransactions(purchasedItemData))
        {
            _isRestoring = false;
            if (hasRestoredTransactions)
            {
                ConsumeRestoredTransactions();
            }
            else
            {
                if (onRestored != null)
                {
                    onRestored(true);
                }
            }
        }
        else
        {
            if (onPurchased != null)
            {
                onPurchased(MyUserData.Instance.gold, _overflowMessage);
            }
        }
    }

    static void OnErrorConsumed(string errorMessage)
    {
        LoadingManager.Instance.HideLoading();
        if (onErrorPlatformAPI != null)
        {
            onErrorPlatformAPI(errorMessage);
        }
    }
    #endregion

    /// <summary>
    /// When the target has no children and its object holds just two components (Transform and the
    /// target), the whole GameObject is destroyed; otherwise only the component is, and the object
    /// stays.
    /// </summary>
    static void destroy<T>(T target) where T : MonoBehaviour
    {
        if (target == null)
            return;

        if (target.gameObject != null && target.transform.childCount == 0)
        {
            var components = target.GetComponents<Component>();
            if (components.Length == 2)
            {
                // GameObject, Transform
                UnityEngine.Object.Destroy(target.gameObject);
            }
            else
            {
                UnityEngine.Object.Destroy(target);
            }
        }
        else
        {
            UnityEngine.Object.Destroy(target);
        }
    }

    /// <summary>
    /// Called after each successful server verification; a null item is only logged.
    /// </summary>
    public static void SendPurchaseLtv(MarketItemLargeData marketItem)
    {
        Debug.Log("SendPurchaseLtv");
        if (marketItem == null)
        {
            Debug.Log("SendPurchaseLtv market Item is null");
            return;
        }

        // id setting
        string iapId = marketItem.productIdentifier;
        // Spaces are stripped from the product id, so "gold pack 1" becomes "goldpack1".
        iapId = iapId.Replace(" ", string.Empty);

        // User id and price are sent as strings along with the cleaned product id.
        FoxManager.Instance.SendFoxInformationPurchase(
            FoxLtvPoint.payment,
            MyUserData.Instance.id.ToString(),
            iapId,
            marketItem.price.ToString()
        );
    }
}
