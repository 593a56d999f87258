using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bazaar.Poolakey;
using Bazaar.Poolakey.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : StandInTest
{
    /// <summary>
    /// Product ids in the order BuyItemByIndex addresses them: indices 0 to 2 are hearts, 3 and 4
    /// are balls.
    /// </summary>
    static readonly string[] Ids = { "Heart_1", "Heart_2", "Heart_3", "Ball_1", "Ball_2" };
    /// <summary>
    /// Title labels in product order, so tests can compare the displayed titles with Ids.
    /// </summary>
    readonly List<Text> titles = new List<Text>();
    GameObject success, failure;
    Text console, failureText, heartCount, ballCount;

    /// <summary>The shop scene, opened: PoolakeyExample with its panels, texts and one ShopItem a product.</summary>
    PoolakeyExample Shop(params string[] ids)
    {
        (success, failure) = (Panel(), Panel());
        (console, failureText, heartCount, ballCount) = (Add<Text>(), Add<Text>(), Add<Text>(), Add<Text>());
        var products = ids.Select(id =>
        {
            titles.Add(Add<Text>());
            return new Product { id = id, shopItem = Add<ShopItem>("titleText", titles.Last(), "priceText", Add<Text>()) };
        }).ToList();
        var shop = Add<PoolakeyExample>("successPanel", success, "failurePanel", failure, "waitingPanel", Panel(),
            "consoleText", console, "products", products, "failureMessageText", failureText, "heartCountText", heartCount,
            "ballCountText", ballCount);
        Host.Step(Frame);
        return shop;
    }

    /// <summary>
    /// Queries every held purchase through a fresh Payment; the held list is shared store state,
    /// not kept per instance.
    /// </summary>
    static List<PurchaseInfo> Held() => new Payment(null).GetPurchases(SKUDetails.Type.all).Result.data;

    [Fact]
    public void OpeningTheShopShowsEachProductAndConsumesHeldPurchases()
    {
        Payment.AcceptPurchases(true);
        // A Ball_1 purchase made before the shop opens must be consumed on opening and credit 100
        // to Bally.
        new Payment(null).Purchase("Ball_1", SKUDetails.Type.inApp, null, null, "", null);
        Shop(Ids);
        Assert.Equal(Ids, titles.Select(title => title.text));
        Assert.Equal(100, PlayerPrefs.GetInt("Bally"));
        Assert.Empty(Held());
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheTranslatedFailureForTwoSeconds()
    {
        // The store still refuses payment, as set by the base constructor. Buying index 0 must
        // show the failure panel with its message, hide it after about two seconds and credit no
        // hearts.
        Shop(Ids).BuyItemByIndex(0);
        Assert.True(failure.activeSelf);
        Assert.Equal(":ﻖﻓﻮﻣﺎﻧ ﺪﯾﺮﺧ " + ".ﺪﯿﻨﮐ ﺵﻼﺗ ﻩﺭﺎﺑﻭﺩ ﺎﻔﻄﻟ .ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺖﺧﺍﺩﺮﭘ", failureText.text);
        Play(2.1f);
        Assert.False(failure.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Heart"));
    }

    [Theory]
    [InlineData(0, "Heart", 5)]
    [InlineData(1, "Heart", 10)]
    [InlineData(2, "Heart", 20)]
    [InlineData(3, "Bally", 100)]
    [InlineData(4, "Bally", 250)]
    public void AnAcceptedPurchaseIsConsumedAndCreditedOnce(int index, string key, int amount)
    {
        // Purchases are accepted only after the shop opens. Each index must credit its amount once
        // and show it on its count label; for example, index 2 credits 20 hearts.
        var shop = Shop(Ids);
        Payment.AcceptPurchases(true);
        shop.BuyItemByIndex(index);
        Assert.True(success.activeSelf);
        Assert.Equal(amount, PlayerPrefs.GetInt(key));
        Assert.Equal(key == "Heart" ? ":ﺐﻠﻗ " + amount : ":ﭖﻮﺗ " + amount, (key == "Heart" ? heartCount : ballCount).text);
        Assert.Empty(Held());
        Play(2.1f);
        Assert.False(success.activeSelf);
    }

    [Fact]
    public void AnIndexOutOfRangeOrAProductNotListedIsOnlyLogged()
    {
        // Only Heart_1 is listed. Index 7 lies outside the five ids, which the range message
        // quotes as 0 to 4, and index 1 names Heart_2, which has no product. Both may only be
        // logged.
        var shop = Shop("Heart_1");
        Payment.AcceptPurchases(true);
        shop.BuyItemByIndex(7);
        shop.BuyItemByIndex(1);
        Assert.Contains("Invalid index: 7. Please use a value between 0 and 4.", console.text);
        Assert.Contains("Product with ID 'Heart_2' not found.", console.text);
        Assert.False(success.activeSelf || failure.activeSelf);
        Assert.Empty(Held());
    }

    [Fact]
    public void AFailedConsumeCreditsNothing()
    {
        var shop = Shop(Ids);
        // The store never issued this token, so the consume fails; Consume is private and is
        // reached by reflection, and it must credit nothing.
        var purchase = new PurchaseInfo { productId = "Heart_1", purchaseToken = "not held" };
        typeof(PoolakeyExample).GetMethod("Consume", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shop, new object[] { purchase });
        Assert.Equal(0, PlayerPrefs.GetInt("Heart"));
    }

    [Fact]
    public void QuittingDisconnectsFromTheStore()
    {
        Shop(Ids);
        Assert.True(Payment.connected);
        Application.Quit();
        Assert.False(Payment.connected);
    }
}
