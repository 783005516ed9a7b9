/*
 * Tests MarketManager's store listing, purchase, restore and release against TestHost's game
 * server and the GooglePlayIABInterface, AndroidJavaObject and Application types the tests
 * inspect. They also test the purchase agreement call, LobiCommunity's opening and the generated
 * market service's receipt checks. The constructor clears the shared lists and MarketManager's
 * static fields, then subscribes to MarketManager's events so that each report is added to seen as
 * one line of text. Each test compares seen with the expected lines and checks the server's user,
 * its call log and the store's owned purchases. Start logs in and initializes the manager before
 * any purchase is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obtero.Common;
using Obtero.Models.Data;
using Obtero.Service;
using UnityEngine;
using Xunit;

public class MarketTests
{
    /// <summary>What MarketManager reported, oldest first.</summary>
    private readonly List<string> seen = new List<string>();

    public MarketTests()
    {
        TestHost.Fresh();
        GooglePlayIABInterface.Reset();
        FoxManager.Instance.sent.Clear();
        AndroidJavaObject.installedPackages.Clear();
        AndroidJavaObject.startedActivities.Clear();
        // A new run of the app: MarketManager's static state starts empty.
        foreach (FieldInfo field in typeof(MarketManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Each static field goes back to its default: value types get a fresh default instance
            // and reference types get null. The backing fields of field-like events are static
            // fields too, so handlers from an earlier test are dropped and the subscriptions below
            // start from empty invocation lists.
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
        MarketManager.onGetStoreItems += items => seen.Add("items " + string.Join(",", items.Select(i => i.id)));
        MarketManager.onErrorGetStoreItems += message => seen.Add("store error " + message);
        MarketManager.onPurchased += (gold, overflow) => seen.Add("purchased " + gold + " " + overflow);
        MarketManager.onCanceledPurchase += () => seen.Add("canceled");
        MarketManager.onRestored += restored => seen.Add("restored " + restored);
        MarketManager.onErrorPlatformAPI += message => seen.Add("platform " + message);
        // The error id is cast to int so the line holds its number, for example "game 1000", which
        // the tests compare with server constants.
        MarketManager.onErrorGameAPI += meta => seen.Add("game " + (int)meta.error.errorId);
    }

    private static GameServer.User ServerUser
    {
        get { return TestHost.server.users.Single(); }
    }

    private static int PurchaseCalls
    {
        // The count is taken under the server's sync lock, which guards the calls list, and only
        // calls to the googleplay purchase endpoint are counted.
        get { lock (TestHost.server.sync) return TestHost.server.calls.Count(c => c.StartsWith("market/purchase/googleplay?")); }
    }

    private static void Start()
    {
        TestHost.Login();
        MarketManager.Initialize();
    }

    private static MarketItemLargeData Item(string productId)
    {
        return MasterDataManager.GetMarketItemFromProduct(productId);
    }

    private static void Maintenance(bool on)
    {
        // A window from DateTime.MinValue to DateTime.MaxValue contains any current time, so the
        // server stays under maintenance until null clears it.
        MasterDataManager.maintenanceData = on ? new MaintenanceData { startAt = DateTime.MinValue, endAt = DateTime.MaxValue } : null;
    }

    [Fact]
    public void StoreItemsAreTheMasterDataItemsTheStoreSellsByAscendingId()
    {
        MarketManager.Initialize();
        MarketManager.GetStoreItem();
        Assert.Equal(new[] { "items 1,2,3" }, seen);
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        // No market items in the master data: the store refuses the empty query.
        MasterDataManager.LoadResources("{}");
        MarketManager.GetStoreItem();
        Assert.Equal("store error DEVELOPER_ERROR: no product ids", seen.Last());
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());
    }

    [Fact]
    public void APurchaseIsCancelledUnlessTheTestLetsOneThrough()
    {
        Start();
        MarketManager.RequestPurchase(Item("gold pack 100"));
        // Without LetNextPurchaseThrough the store cancels, so nothing reaches the server and
        // nothing stays owned.
        Assert.Equal(new[] { "canceled" }, seen);
        Assert.Equal(0, PurchaseCalls);
        Assert.Empty(GooglePlayIABInterface.ownedPurchases);

        // Worked cap: 99949 plus the pack's 100 gold is 100049. The server clamps this to 99999
        // and reports the 50 over in the overflow message, the purchase is consumed and one entry
        // goes to FoxManager.
        ServerUser.gold = 99949;
        GooglePlayIABInterface.LetNextPurchaseThrough();
        MarketManager.RequestPurchase(Item("gold pack 100"));
        TestHost.Until(() => seen.Count == 2);
        Assert.Equal("purchased 99999 50 gold over the limit of 99999 was not added.", seen[1]);
        Assert.Equal(99999, ServerUser.gold);
        Assert.Equal(99999, MyUserData.Instance.gold);
        Assert.Empty(GooglePlayIABInterface.ownedPurchases);
        Assert.Equal(new[] { "3104 " + ServerUser.id + " goldpack100 120" }, FoxManager.Instance.sent);
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        // Only that one purchase went through.
        MarketManager.RequestPurchsae("gold pack 500");
        Assert.Equal("canceled", seen.Last());
        Assert.Equal(1, PurchaseCalls);
    }

    [Fact]
    public void APurchaseWithoutSignatureThrowsAndTheServerRefusesItOnRestore()
    {
        Start();
        GooglePlayIABInterface.LetNextPurchaseThrough();
        // The TestProductId purchase comes back without a signature, so the request throws before
        // any server call, yet the loading indicator is still cleared.
        Assert.Throws<InvalidOperationException>(() => MarketManager.RequestPurchsae(GooglePlayIABInterface.TestProductId));
        Assert.Equal(0, PurchaseCalls);
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        // Still owned, so a restore sends it; the server's refusal reaches onErrorGameAPI.
        MarketManager.RestoreTransaction();
        TestHost.Until(() => seen.Count == 1);
        // The server rejects the unsigned receipt with ERROR_RECEIPT, the gold stays at its
        // starting 100 and the purchase remains owned.
        Assert.Equal("game " + GameServer.Server.ERROR_RECEIPT, seen[0]);
        Assert.Equal(100, ServerUser.gold);
        Assert.Single(GooglePlayIABInterface.ownedPurchases);
        Assert.Empty(FoxManager.Instance.sent);
    }

    [Fact]
    public void OwnedPurchasesAreRestoredOneAtATime()
    {
        Start();
        // Bought while the server is under maintenance: paid in the store, not yet granted.
        Maintenance(true);
        foreach (string product in new[] { "gold pack 100", "gold pack 500" })
        {
            GooglePlayIABInterface.LetNextPurchaseThrough();
            MarketManager.RequestPurchsae(product);
        }
        Assert.Equal(new[] { "game 1000", "game 1000" }, seen);
        Assert.Equal(2, GooglePlayIABInterface.ownedPurchases.Count);
        Maintenance(false);

        bool overlapped = false;
        // Runs every frame while the restore is in flight. It flags the moment two purchase calls
        // exist while both purchases are still owned, which would mean the second was sent before
        // the first was consumed.
        Action check = () => overlapped |= PurchaseCalls == 2 && GooglePlayIABInterface.ownedPurchases.Count == 2;
        FrameDriver.onFrame += check;
        try
        {
            // Requesting an owned product restores both owned purchases instead of buying again,
            // and one "restored True" reports the batch; worked total: 100 plus 100 plus 500 is
            // 700.
            MarketManager.RequestPurchsae("gold pack 100");
            TestHost.Until(() => seen.Count == 3);
        }
        finally
        {
            // onFrame is static, so the check must come off it even when the wait fails, or it
            // would keep running in later tests.
            FrameDriver.onFrame -= check;
        }
        Assert.Equal("restored True", seen[2]);
        Assert.False(overlapped);
        Assert.Equal(700, ServerUser.gold);
        Assert.Empty(GooglePlayIABInterface.ownedPurchases);
        Assert.Equal(2, FoxManager.Instance.sent.Count);
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        MarketManager.RestoreTransaction();
        MarketManager.FinishTransactions();
        // With nothing owned, both calls report false and send no further purchase.
        Assert.Equal(new[] { "restored False", "restored False" }, seen.Skip(3));
        Assert.Equal(2, PurchaseCalls);
    }

    [Fact]
    public void TheAgreementReachesTheServerWithTheAdultFlag()
    {
        TestHost.Login();
        int answered = 0;
        Metadata failure = null;
        MarketManager.SendPurchaseAgreement(false, () => answered++, meta => failure = meta);
        // Waiting on either outcome lets a server failure end the wait instead of running into the
        // timeout.
        TestHost.Until(() => answered == 1 || failure != null);
        Assert.Null(failure);
        Assert.False(TestHost.server.purchaseAgreements[ServerUser.id]);

        MarketManager.SendPurchaseAgreement(true, () => answered++, meta => failure = meta);
        TestHost.Until(() => answered == 2);
        Assert.True(TestHost.server.purchaseAgreements[ServerUser.id]);
    }

    [Fact]
    public void ReleaseRemovesTheStoreObjectWholeOnlyWhenItHoldsNothingElse()
    {
        MarketManager.Initialize();
        GooglePlayIABInterface store = UnityEngine.Object.FindObjectOfType<GooglePlayIABInterface>();
        GameObject made = store.gameObject;
        Assert.Equal("_Market_Manager_", made.name);
        MarketManager.Release();
        // Unity destroys objects at the end of a frame, and its overloaded == reports a destroyed
        // object as null, so the frame must run before these checks.
        FrameDriver.RunFrame();
        Assert.True(made == null);

        // A store found in the scene is reused; its object keeps its other parts.
        GameObject scene = new GameObject("scene");
        scene.AddComponent<UILabel>();
        store = scene.AddComponent<GooglePlayIABInterface>();
        MarketManager.Initialize();
        Assert.Same(store, UnityEngine.Object.FindObjectOfType<GooglePlayIABInterface>());
        MarketManager.Release();
        FrameDriver.RunFrame();
        Assert.True(store == null);
        Assert.False(scene == null);
        Assert.NotNull(scene.GetComponent<UILabel>());
    }

    [Fact]
    public void TheCommunityOpensInTheAppWhenInstalledElseTheWebPage()
    {
        LobiCommunity.Open();
        LobiCommunity.Open("g42");
        string page = Application.openedURLs[0];
        Assert.StartsWith("https://", page);
        Assert.Equal(new[] { page, page + "/group/g42" }, Application.openedURLs);

        // Installed but without a launch intent: still the web page.
        AndroidJavaObject.installedPackages["com.beltelio.nakamap"] = false;
        LobiCommunity.Open("g42");
        Assert.Equal(page + "/group/g42", Application.openedURLs[2]);
        Assert.Empty(AndroidJavaObject.startedActivities);

        AndroidJavaObject.installedPackages["com.beltelio.nakamap"] = true;
        LobiCommunity.Open();
        LobiCommunity.Open("g42");
        Assert.Equal(new[]
        {
            "android.intent.action.VIEW lobi://public_groups_tree?category=1207",
            "android.intent.action.VIEW lobi://group/g42",
        }, AndroidJavaObject.startedActivities);
        // The app path starts VIEW intents instead of opening URLs, so the count stays at the
        // three URLs opened earlier.
        Assert.Equal(3, Application.openedURLs.Count);
    }

    [Fact]
    public void StoreAndServerFaultsReachTheirHandlers()
    {
        Start();
        // The store does not sell item 4.
        MarketManager.RequestPurchase(Item("gold pack 3000"));
        Assert.Equal(new[] { "platform ITEM_UNAVAILABLE: gold pack 3000" }, seen);
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        Maintenance(true);
        GooglePlayIABInterface.LetNextPurchaseThrough();
        MarketManager.RequestPurchsae("gold pack 1200");
        Maintenance(false);
        // Under maintenance the paid purchase stays owned, so its receipt and signature can be
        // submitted directly.
        PurchasedItemData purchase = GooglePlayIABInterface.ownedPurchases["gold pack 1200"];

        var results = new List<string>();
        MarketService service = MarketServiceGenerated.New();
        MarketServiceGenerated.OnSuccessPurchaseGoogleplay granted = (gold, overflow, item) => results.Add("granted " + gold + " " + item.id + " " + overflow);
        AbstractService.OnFailure refused = meta => results.Add("refused " + meta.error.id);
        // A signature missing its first character and a receipt that is not base64 are both
        // refused with 2001. Both are sent before the wait because their results look the same.
        service.PurchaseGoogleplay(purchase.encodedReceipt, purchase.signature.Substring(1), granted, refused);
        service.PurchaseGoogleplay("not base64", purchase.signature, granted, refused);
        TestHost.Until(() => results.Count == 2);
        service.PurchaseGoogleplay(purchase.encodedReceipt, purchase.signature, granted, refused);
        TestHost.Until(() => results.Count == 3);
        service.PurchaseGoogleplay(purchase.encodedReceipt, purchase.signature, granted, refused);
        TestHost.Until(() => results.Count == 4);
        // Worked grant: 100 plus 1200 is 1300 for item 3 with an empty overflow. The same receipt
        // sent again is refused with 2002 and grants nothing, and MyUserData follows the server's
        // gold.
        Assert.Equal(new[] { "refused 2001", "refused 2001", "granted 1300 3 ", "refused 2002" }, results);
        Assert.Equal(1300, ServerUser.gold);
        Assert.Equal(1300, MyUserData.Instance.gold);

    }
}
