/*
 * xUnit checks of the Store screen against the Prime31 billing stub. Tests either raise billing
 * events directly, standing in for Google Play, or click buy buttons. They then read
 * MenuPage.TotalCoins, the saved prefs and which buy buttons remain shown. One test first runs the
 * try-again page to see how a coin total with a fraction is saved.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoreTests
{
    /// <summary>
    /// A product id is this prefix plus the pack's name in lower case, such as propack.
    /// </summary>
    const string product = "com.galvidor.highspeedracer.";

    public StoreTests()
    {
        PlayerPrefs.DeleteAll();
        // Drops the handlers of stores from earlier tests, so each raised event reaches only this
        // test's store.
        GoogleIABManager.removeAll();
        MenuPage.TotalCoins = 0;
        Application.loadedLevelName = null;
    }

    /// <summary>
    /// As these tests check, pack1 goes with NoAds, pack4 with the Pro pack, pack5 with Super and
    /// pack6 with Mega.
    /// </summary>
    static bool Shown(int pack) => GameObject.Find("pack" + pack + "_buy").activeSelf;

    static void OpenStore()
    {
        Scenes.OpenStore();
        // The Store's start-up runs in this first frame, so owned packs are hidden only after it.
        UnityLoop.Frame();
    }

    [Fact]
    public void OpeningHidesTheBuyButtonOfEachOwnedPackOnly()
    {
        PlayerPrefs.SetString(gameEnum.NoAds, "true");
        PlayerPrefs.SetString(gameEnum.superPack, "true");
        OpenStore();

        Assert.Equal(new[] { false, true, true, true, false, true, true, true },
                     new[] { Shown(1), Shown(2), Shown(3), Shown(4), Shown(5), Shown(6), Shown(7), Shown(8) });
        Assert.Equal(0, MenuPage.TotalCoins);
    }

    [Fact]
    public void EachPurchaseCreditsOnlyItsOwnPack()
    {
        OpenStore();

        // Credits traced here: Pro adds 25000 (0 to 25000), Super 50000 (to 75000), Mega 75000 (to
        // 150000), and in the fraction test Mini adds 5000.
        GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = product + "propack" });
        Assert.Equal(25000, MenuPage.TotalCoins);
        Assert.Equal(25000, PlayerPrefs.GetInt(gameEnum.TotalCoins));
        Assert.Equal("true", PlayerPrefs.GetString(gameEnum.proPack));
        Assert.Equal("", PlayerPrefs.GetString(gameEnum.superPack));
        Assert.False(Shown(4));
        Assert.True(Shown(5));

        GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = product + "superpack" });
        Assert.Equal(75000, PlayerPrefs.GetInt(gameEnum.TotalCoins));
        Assert.Equal("true", PlayerPrefs.GetString(gameEnum.superPack));
        Assert.False(Shown(5));

        // an owned purchase that the inventory reports is restored the same way
        GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase> { new GooglePurchase { productId = product + "megapack" } },
                                                 new List<GoogleSkuInfo>());
        Assert.Equal(150000, PlayerPrefs.GetInt(gameEnum.TotalCoins));
        Assert.Equal("true", PlayerPrefs.GetString(gameEnum.megaPack));
        Assert.False(Shown(6));
        Assert.True(Shown(7));
    }

    [Fact]
    public void AnUnpaidBuyCreditsNothingAndAsksForTheInventoryAgain()
    {
        OpenStore();
        List<string> failed = new List<string>();
        int inventories = 0;
        // The test's own listeners count the stub's answers.
        GoogleIABManager.purchaseFailedEvent += (error, response) => failed.Add(error);
        GoogleIABManager.queryInventorySucceededEvent += (purchases, skus) => inventories++;

        // The stub fails every purchase, naming the product id in its error.
        Scenes.Click("pack5_buy");

        Assert.Equal(new[] { "unpaid: " + product + "superpack" }, failed);
        // The stub answers the new query at once with an empty inventory, so nothing is credited.
        Assert.Equal(1, inventories);
        Assert.Equal(0, MenuPage.TotalCoins);
        Assert.Equal("", PlayerPrefs.GetString(gameEnum.superPack));
        Assert.True(Shown(5));
    }

    [Fact]
    public void ATotalWithAFractionFromARaceIsSavedByTheRaceAndByALaterPurchase()
    {
        // Distance 0.25 is expected to give 2.5 coins at 10 per unit, as 12 x 10 in the try-again
        // test shows, which is a fraction the int pref can't hold.
        Scenes.OpenTryagain(0, 0.25f, 0, 0, 0);
        UnityLoop.Frame();
        camfollow.mee.stopthiscamera = true;
        UnityLoop.Frame();
        Assert.Equal(2.5f, MenuPage.TotalCoins);
        // 2.5 is saved as 2.
        Assert.Equal(2, PlayerPrefs.GetInt(gameEnum.TotalCoins));

        OpenStore();
        GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = product + "minipack" });
        // 2.5 + 5000 = 5002.5 in memory is saved as 5002.
        Assert.Equal(5002, PlayerPrefs.GetInt(gameEnum.TotalCoins));
        Assert.Equal("true", PlayerPrefs.GetString(gameEnum.miniPack));
    }

    [Fact]
    public void BackLoadsTheMenu()
    {
        OpenStore();
        // Set to false first, so the assert shows that Back itself sets it.
        Store.fromStore = false;

        Scenes.Click("BackBtn");

        Assert.Equal("NewMenu", Application.loadedLevelName);
        Assert.True(Store.fromStore);
    }
}
