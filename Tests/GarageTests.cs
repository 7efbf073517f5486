/*
 * Tests scene 0's garage and store by calling their public methods by name. PlayerPrefs are seeded
 * before a load so the game reads cash and ownership on start. A bike counts as owned when its
 * "truckPurN" string is "yes", and tests set that string directly to unlock one without buying.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Scene 0's garage (TruckScript) and store (Purchaser).
public class GarageTests : GameTest
{
    [Fact]
    public void GarageShowsCashAndEachBikesValuesLockAndPrice()
    {
        // Cash is saved before the load so that the start reads it into the Cash text.
        PlayerPrefs.SetInt("Cash", 300);
        Run("load 0");
        Assert.Equal("300", TextOf("Cash"));

        // Bike 1 shows speed 130, acceleration 200, brake 150 and price 10000, and is locked. Bike
        // 0 shows 120 with no lock, so it is owned without a purchase.
        Run("call TruckScript.nextBtnScript 1");
        Assert.Equal(new[] { "130", "200", "150", "10000" }, new[] { TextOf("speedValue"), TextOf("accelrationValue"), TextOf("brakeValue"), TextOf("priceText") });
        Assert.Equal(5, Find("speeedSlider").GetComponent<Slider>().value);
        Assert.True(Shown("lockImage") && Shown("PriceBike"));

        Run("call TruckScript.preBtnScript 0");
        Assert.Equal("120", TextOf("speedValue"));
        Assert.False(Shown("lockImage") || Shown("PriceBike"));
    }

    [Fact]
    public void BuyingALockedBikeSpendsCashOrOpensTheNoCashDialog()
    {
        PlayerPrefs.SetInt("Cash", 15000);
        // Bike 2's price is more than 15000, so OK opens the no-cash dialog and cash stays the
        // same. Bike 1 costs 10000: 15000 - 10000 = 5000.
        Run("load 0", "call TruckScript.nextBtnScript 2", "call TruckScript.buyCarScript");
        Assert.True(Shown("buyCarDialog"));
        Run("call TruckScript.okBtnScript");
        Assert.True(Shown("noCashDialog"));
        Assert.Equal(15000, PlayerPrefs.GetInt("Cash"));
        Run("call TruckScript.cancelBtnScript");
        Assert.False(Shown("noCashDialog"));
        Assert.True(Shown("Bikes"));

        Run("call TruckScript.nextBtnScript 1", "call TruckScript.buyCarScript", "call TruckScript.okBtnScript");
        Assert.False(Shown("buyCarDialog") || Shown("lockImage"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("yes", PlayerPrefs.GetString("truckPur1"));
        Assert.Equal("5000", TextOf("Cash"));
    }

    [Fact]
    public void UpgradesGoOnlyToABoughtBike()
    {
        PlayerPrefs.SetInt("Cash", 10000);
        // Bike 2 is not owned, so its speed upgrade leaves cash at 10000.
        Run("load 0", "call TruckScript.nextBtnScript 2", "call TruckScript.speedBtnClick");
        Assert.Equal(10000, PlayerPrefs.GetInt("Cash"));

        PlayerPrefs.SetString("truckPur2", "yes");
        Run("call TruckScript.speedBtnClick", "call TruckScript.accelBtnClick", "call TruckScript.brakeBtnClick");
        // Once owned, the three upgrades cost 140 + 300 + 200 = 640, leaving 9360.
        Assert.Equal(10000 - 140 - 300 - 200, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(new[] { "250", "100", "2s" }, new[] { TextOf("speedValue"), TextOf("accelrationValue"), TextOf("brakeValue") });
    }

    [Fact]
    public void PlayTakesAnOwnedBikeToSceneTwoAndALockedOneShowsTheDialog()
    {
        // Locked bike 3 opens the dialog and stays in scene 0. Once owned, Play saves Car 3 and
        // scene 2 is loaded.
        Run("load 0", "call TruckScript.nextBtnScript 3", "call TruckScript.playBtnScript", "frames 1");
        Assert.True(Shown("LockedBikeDialog"));
        Assert.Equal(0, EngineHost.scene);

        PlayerPrefs.SetString("truckPur3", "yes");
        Run("call TruckScript.playBtnScript", "frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("Car"));
        Assert.Equal(2, EngineHost.scene);
    }

    [Fact]
    public void SwipeObjectHidesAndEscapeClosesADialogElseLoadsTheMenu()
    {
        // Frames are 0.02 s each: the swipe object is still shown at 0.9 s and hidden by 1.1 s.
        Run("load 0", "frames 45");
        Assert.True(Shown("SwipeControl Example3DObjects"));
        Run("frames 10");
        Assert.False(Shown("SwipeControl Example3DObjects"));

        // Escape closes the no-cash dialog, then the buy dialog, and with no dialog open it
        // reloads scene 0.
        Run("call TruckScript.nextBtnScript 1", "call TruckScript.okBtnScript", "key Escape", "frames 1");
        Assert.False(Shown("noCashDialog"));
        Run("call TruckScript.buyCarScript", "key Escape", "frames 1");
        Assert.False(Shown("buyCarDialog"));
        Assert.Contains("scene 0 loaded", Run("key Escape", "frames 1"));
        Assert.Contains("scene 0 loaded", Run("call TruckScript.menuBtnScript", "frames 1"));
    }

    [Fact]
    public void StoreRefusesUnpaidPurchasesAndACompletedOneUnlocks()
    {
        Run("load 0");
        // Both purchases fail with PaymentDeclined, so truckPur6 stays unset and reads as the "no"
        // default.
        string shown = Run("call Purchaser.BuyCar 6", "call Purchaser.removeAd");
        Assert.Contains("Purchasing product asychronously: 'com.fo.b5'", shown);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.fo.b5', PurchaseFailureReason: PaymentDeclined", shown);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.fo.removeads'", shown);
        Assert.Equal("no", PlayerPrefs.GetString("truckPur6", "no"));

        Purchaser store = Find("Store").GetComponent<Purchaser>();
        store.carLockImage.SetActive(true);
        // Calling ProcessPurchase directly stands for a completed purchase. It saves truckPur3 and
        // removeAd and hides the lock image and price panel.
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(Purchaser.car3Key, ProductType.NonConsumable))));
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(Purchaser.removeAdKey, ProductType.NonConsumable))));
        Assert.Equal("yes", PlayerPrefs.GetString("truckPur3"));
        Assert.Equal("yes", PlayerPrefs.GetString("removeAd"));
        Assert.False(store.carLockImage.activeSelf || store.pricePanel.activeSelf);
    }
}
