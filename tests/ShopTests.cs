// The shop and purchases through the billing stand-in.
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static Scenes.Garage OpenShop()
	{
		foreach (string id in new[] { Globals.CASH_3X, Globals.CASH_4X, Globals.CASH_5X, Globals.CASH_6X, Globals.CASH_DOUBLER, Globals.REMOVE_ADS, Globals.PREMIUM_CAR_1 })
			GoogleIAB.storeProducts.Add(new GoogleSkuInfo { productId = id, price = "$" + id.Length + ".99" });
		Scenes.Boot();
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		GameObject shopButton = Scenes.Button<ShopButton>("Shop_Button");
		UnityHost.Step();
		Scenes.Click(shopButton);
		UnityHost.Step();
		return g;
	}

	static MyIABGUIManager Iab() { return GameObject.Find("MyIABGUIManager").GetComponent<MyIABGUIManager>(); }

	[Fact]
	public void TheStoresPricesFillTheShop()
	{
		Scenes.Garage g = OpenShop();
		Assert.True(g.shop.panel_shop.activeSelf);
		Assert.Equal("$7.99", Iab().cash3x_label.text);
		Assert.Equal("$12.99", Iab().cash_doubler_label.text);
		Assert.Equal("$10.99", Iab().remove_ads_label.text);
		Assert.False(g.shop.panel_waiting.activeSelf);
	}

	[Fact]
	public void WithoutBillingTheNoPaymentsPopupShows()
	{
		GoogleIAB.billingSupported = false;
		Scenes.Garage g = OpenShop();
		Assert.True(g.shop.panel_no_payments.activeSelf);
		Assert.Empty(GoogleIAB.purchaseRequests);
	}

	[Fact]
	public void AnUnpaidPurchaseShowsTheFailPopupAndGrantsNothing()
	{
		Scenes.Garage g = OpenShop();
		Scenes.Button<BuyButton3X>("Buy_3X");
		UnityHost.Step();
		Scenes.Click(GameObject.Find("Buy_3X"));
		Assert.True(g.shop.panel_waiting.activeSelf);
		UnityHost.Step();

		Assert.True(g.shop.panel_purchase_fail.activeSelf);
		Assert.Equal("Purchase failed.", g.shop.label_purchase_fail.text);
		Assert.Equal(0, SaveGameManager.getTotalMoney());
		g.shop.buyRemoveAdsPressed();
		UnityHost.Step();
		Assert.False(SecureSaveGameManager.getHasRemoveAds());
		Assert.False(Globals.hasRemoveAds);
	}

	[Fact]
	public void PaidPurchasesAreGrantedAndSavedOnce()
	{
		Scenes.Garage g = OpenShop();
		GoogleIAB.willPay = true;
		g.shop.buy4XPressed();
		UnityHost.Step();
		UnityHost.Step();
		Assert.Equal(80000, SaveGameManager.getTotalMoney());
		Assert.Equal("You got 80000 cash!", g.shop.label_purchase_success.text);
		Assert.DoesNotContain(Globals.CASH_4X, GoogleIAB.ownedProducts);

		g.shop.buyDoubleCashPressed();
		UnityHost.Step();
		g.shop.buyRemoveAdsPressed();
		UnityHost.Step();
		g.shop.shopPressed();
		UnityHost.Step();
		Game.Restart();
		Assert.Equal(80000, SaveGameManager.getTotalMoney());
		Assert.True(SecureSaveGameManager.getHasDoubleCash());
		Assert.True(SecureSaveGameManager.getHasRemoveAds());
		Assert.True(Globals.hasRemoveAds);
	}

	[Fact]
	public void APaidPremiumCarIsOwnedInTheGarage()
	{
		GoogleIAB.storeProducts.Add(new GoogleSkuInfo { productId = Globals.PREMIUM_CAR_1, price = "4,99 €" });
		Scenes.Boot();
		SaveGameManager.saveLastSelectedCarNo(1);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, Globals.PREMIUM_CAR_ID_1, 0);
		g.cars[1].isPremium = true;
		UnityHost.Step();
		g.osd.gameObject.SendMessage("leftPressed");
		g.osd.gameObject.SendMessage("rightPressed");
		Assert.Equal("4,99 €", g.osd.carPremiumPriceLabel.text);

		GoogleIAB.willPay = true;
		g.osd.buyPressed();
		UnityHost.Step();
		UnityHost.Step();
		Assert.True(g.osd.playButton.isEnabled);
		Game.Restart();
		Assert.True(SecureSaveGameManager.getHasPremiumCar1());
	}

	[Fact]
	public void RestoreSavesWhatIsOwned()
	{
		Scenes.Boot();
		GoogleIAB.ownedProducts.AddRange(new[] { Globals.CASH_DOUBLER, Globals.REMOVE_ADS, Globals.PREMIUM_CAR_1 });
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		Scenes.Button<BuyButtonRestore>("Restore");
		UnityHost.Step();
		Scenes.Click(GameObject.Find("Restore"));
		UnityHost.Step();

		Assert.True(g.shop.panel_purchase_success.activeSelf);
		Game.Restart();
		Assert.True(SecureSaveGameManager.getHasDoubleCash());
		Assert.True(SecureSaveGameManager.getHasRemoveAds());
		Assert.True(SecureSaveGameManager.getHasPremiumCar1());
	}

	[Fact]
	public void ARestoreWithNothingOwnedSaysSoAndLeavesNoPendingRestore()
	{
		Scenes.Boot();
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		g.shop.restorePurchasesPressed();
		UnityHost.Run(0.05f);
		Assert.Equal("No purchases to restore.", g.shop.label_purchase_fail.text);
		Assert.True(g.shop.panel_purchase_fail.activeSelf);
		g.shop.popupFailOkPressed();

		GoogleIAB.ownedProducts.Add(Globals.REMOVE_ADS);
		g.shop.shopPressed();
		UnityHost.Run(0.05f);
		Assert.False(g.shop.panel_purchase_success.activeSelf);
		Assert.True(Globals.hasRemoveAds);
	}

	[Fact]
	public void BillingStartCreditsAStillOwnedCashPackOnce()
	{
		GoogleIAB.ownedProducts.Add(Globals.CASH_5X);
		Scenes.Boot();
		Assert.Equal(300000, SaveGameManager.getTotalMoney());
		GoogleIAB.queryInventory(new[] { Globals.CASH_5X });
		UnityHost.Step();
		Assert.Equal(300000, SaveGameManager.getTotalMoney());
	}
}
