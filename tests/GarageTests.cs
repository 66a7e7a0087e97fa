// The garage ("carselect_new").
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	static void Money(int amount) { SaveGameManager.saveTotalMoney(amount, true); }

	[Fact]
	public void NextAndPreviousShowPriceOrStatsAndSaveTheLastCar()
	{
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, 5000);
		Assert.Equal("60", g.osd.value_curSpeed.text);
		Assert.Equal("500", g.osd.value_speed_upgrade_cost.text);
		Assert.True(g.osd.upgradePanel.activeSelf);

		g.osd.gameObject.SendMessage("rightPressed");
		Assert.True(g.osd.carMoneyPanel.activeSelf);
		Assert.False(g.osd.upgradePanel.activeSelf);
		Assert.Equal("5000", g.osd.carMoneyLabel.text);
		Assert.False(g.osd.playButton.isEnabled);
		Assert.Equal(1, SaveGameManager.getLastSelectedCarNo());

		g.osd.gameObject.SendMessage("leftPressed");
		Assert.Equal(0, SaveGameManager.getLastSelectedCarNo());
		Assert.True(g.osd.playButton.isEnabled);
	}

	[Fact]
	public void BuyingACarAsksThenTakesThePriceAndSavesItOwned()
	{
		Money(6000);
		SaveGameManager.saveLastSelectedCarNo(1);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, 5000);
		GameObject buy = Scenes.Button<BuyButton>("Buy_Button");
		GameObject ok = Scenes.Button<PopupAreYouSureToBuyOkButton>("Popup_Ok");
		UnityHost.Step();

		Scenes.Click(buy);
		Assert.True(g.osd.panel_are_you_sure_to_buy.activeSelf);
		Assert.Equal("Buy this car for 5000?", g.osd.label_are_you_sure_to_buy.text);
		Scenes.Click(ok);
		UnityHost.Run(0.3f);

		Assert.False(g.osd.panel_are_you_sure_to_buy.activeSelf);
		Assert.Equal(1000, SaveGameManager.getTotalMoney());
		Assert.True(g.osd.playButton.isEnabled);
		Game.Restart();
		Assert.True(SaveGameManager.getAvailableForCar(2));
	}

	[Fact]
	public void WithoutEnoughMoneyTheNeedCashPopupShowsTheShortfall()
	{
		Money(2000);
		SaveGameManager.saveLastSelectedCarNo(1);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, 5000);
		g.osd.buyPressed();

		Assert.True(g.shop.panel_need_cash.activeSelf);
		Assert.Equal("You need 3000 more cash.", g.shop.label_need_cash.text);
		Assert.Equal(2000, SaveGameManager.getTotalMoney());

		g.shop.popupNoPressed();
		UnityHost.Run(0.3f);
		Assert.False(g.shop.panel_need_cash.activeSelf);
		Assert.False(g.shop.sprite_modal_background.activeSelf);
	}

	[Fact]
	public void UpgradesCostTwoToTheLevelTimesBaseUntilMaxedOut()
	{
		Money(10000);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		GameObject upgrade = Scenes.Button<UpgradeSpeedButton>("Upgrade_Speed");
		GameObject ok = Scenes.Button<PopupAreYouSureToUpgOkButton>("Popup_Upg_Ok");
		UnityHost.Step();

		Scenes.Click(upgrade);
		Assert.Equal("Upgrade speed for 500?", g.osd.label_are_you_sure_to_upgrade.text);
		Scenes.Click(ok);
		Assert.Equal(9500, SaveGameManager.getTotalMoney());
		Assert.Equal(1, SaveGameManager.getSpeedLevelForCar(1));
		Assert.Equal("1000", g.osd.value_speed_upgrade_cost.text);
		Assert.Equal("65", g.osd.value_curSpeed.text);

		UnityHost.Run(0.8f);
		Scenes.Click(upgrade);
		Scenes.Click(ok);
		Assert.Equal(8500, SaveGameManager.getTotalMoney());
		Assert.True(g.osd.panel_speed_maxed_out.activeSelf);
		Assert.False(g.osd.panel_upgrade_speed.activeSelf);
	}

	[Fact]
	public void PaintIsSavedAndALockedColourIsBoughtForThatCarOnly()
	{
		Money(1000);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, -1000, GameStateManager.POLICE_ID, -1000);
		g.osd.gameObject.SendMessage("bluePressed");
		Assert.Equal(1, SaveGameManager.getCurColorNoForCar(1));
		Assert.Equal(g.osd.colors[1], g.cars[0].renderer.sharedMaterials[0].color);

		Assert.True(g.colorLocks.lockColor4Button.activeSelf);
		GameObject unlock = Scenes.Button<UnlockColor4Pressed>("Unlock_Color4");
		GameObject ok = Scenes.Button<PopupAreYouSureToBuyColorOkButton>("Popup_Color_Ok");
		UnityHost.Step();
		Scenes.Click(unlock);
		Assert.Equal("Buy this color for 1000?", g.colorLocks.label_are_you_sure_to_buy.text);
		Scenes.Click(ok);

		Assert.Equal(0, SaveGameManager.getTotalMoney());
		Assert.True(SaveGameManager.getColor4AvailableForCar(1));
		Assert.False(SaveGameManager.getColor4AvailableForCar(2));
		Assert.False(g.colorLocks.lockColor4Button.activeSelf);
		Assert.Equal(4, SaveGameManager.getCurColorNoForCar(1));

		// the police car has its own colours only, while browsing too
		g.osd.rightPressed();
		g.osd.rightPressed();
		Assert.False(g.osd.orangeButton.activeSelf);
		Assert.False(g.colorLocks.lockColor3Button.activeSelf);
		g.osd.leftPressed();
		Assert.True(g.osd.orangeButton.activeSelf);
		Assert.True(g.colorLocks.lockColor3Button.activeSelf);
	}

	[Fact]
	public void WheelsAreSavedSentToTheRaceAndLocksFollowTheCar()
	{
		Money(2000);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, -1000);
		GameObject wheel3 = Scenes.Button<Wheel3Pressed>("Wheel3");
		GameObject unlock = Scenes.Button<UnlockWheel5Pressed>("Unlock_Wheel5");
		GameObject ok = Scenes.Button<PopupAreYouSureToBuyWheelOkButton>("Popup_Wheel_Ok");
		UnityHost.Step();

		Scenes.Click(wheel3);
		Assert.Equal(2, SaveGameManager.getCurWheelNoForCar(1));
		Scenes.Click(unlock);
		Scenes.Click(ok);
		Assert.Equal(0, SaveGameManager.getTotalMoney());
		Assert.True(SaveGameManager.getWheel5AvailableForCar(1));
		Assert.False(g.wheelLocks.lockWheel5Button.activeSelf);
		Assert.Equal(5, SaveGameManager.getCurWheelNoForCar(1));

		g.osd.gameObject.SendMessage("rightPressed");
		Assert.True(g.wheelLocks.lockWheel5Button.activeSelf);
		g.osd.gameObject.SendMessage("leftPressed");
		Assert.False(g.wheelLocks.lockWheel5Button.activeSelf);
		g.osd.playPressed();
		Assert.Equal(5, GameStateManager.carWheelNo);
	}

	[Fact]
	public void PlaySendsTheCarThroughTheModeScreenToTheChosenRace()
	{
		SaveGameManager.saveSpeedLevelForCar(3, 1);
		SaveGameManager.saveCurWheelNoForCar(3, 4);
		Scenes.Garage g = Scenes.OpenGarage(3, -1000);
		g.osd.gameObject.SendMessage("greenPressed");
		GameObject play = Scenes.Button<PlayButton>("Play");
		UnityHost.Step();
		Scenes.Click(play);

		Assert.Equal(95f, GameStateManager.carSpeed);
		Assert.Equal(50f, GameStateManager.carHandling);
		Assert.Equal(40f, GameStateManager.carBraking);
		Assert.Equal(2, GameStateManager.selectedCarNo);
		Assert.Equal(4, GameStateManager.carWheelNo);
		Assert.Equal(g.osd.colors[3], GameStateManager.carColor);
		Assert.Equal("gamemode", GameStateManager.menuToLoad);
		UnityHost.Step();
		Assert.Equal("menu_loader", Application.loadedLevelName);
		Scenes.Loader().gameObject.SetActive(true);
		UnityHost.Run(0.3f);
		Assert.Equal("gamemode", Application.loadedLevelName);

		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		modes.timeAttackPressed();
		modes.location2Pressed();
		UnityHost.Step();
		Scenes.Loader().gameObject.SetActive(true);
		UnityHost.Run(0.3f);
		Assert.Equal("lvl2_yeni", Application.loadedLevelName);
		RaceScene.Open();
		GameObject body = GameObject.FindGameObjectWithTag("body");
		Assert.Equal("car2(Clone)", body.transform.parent.name);
		Assert.Equal(g.osd.colors[3], body.renderer.materials[0].color);
		Assert.Equal(95f, GameStateManager.carSpeed);
		Assert.Equal(GameMode.TIME_ATTACK, GameStateManager.gameMode);
	}

	[Fact]
	public void EscapeClosesTheOpenPopupThenGoesBackToTheMenu()
	{
		Money(9000);
		SaveGameManager.saveLastSelectedCarNo(1);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000, 2, 5000);
		g.osd.buyPressed();
		Scenes.Press(KeyCode.Escape);
		UnityHost.Run(0.3f);
		Assert.False(g.osd.panel_are_you_sure_to_buy.activeSelf);
		Assert.Equal("carselect_new", Application.loadedLevelName);

		Scenes.Press(KeyCode.Escape);
		Assert.Equal("menu", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);
	}

	[Fact]
	public void LikeAndFollowPayOnceAndAFullVideoPays500()
	{
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		g.freeStuff.gameObject.SendMessage("fbLikeButtonPressed");
		g.freeStuff.gameObject.SendMessage("twitterFollowButtonPressed");
		UnityHost.Run(1f);
		Assert.Equal(4000, SaveGameManager.getTotalMoney());
		Assert.Equal("You earned 2000 cash!", g.shop.label_purchase_success.text);
		Scenes.Press(KeyCode.Escape);
		Assert.False(g.shop.panel_purchase_success.activeSelf);

		g = Scenes.OpenGarage(1, -1000);
		Assert.False(g.freeStuff.facebookLikeButton.isEnabled);
		Assert.False(g.freeStuff.twitterFollowButton.isEnabled);

		AdColony.videoAvailable = true;
		new GameObject("MyAdColonyManager").AddComponent<MyAdColonyManager>();
		MyAdColonyManager.init();
		UnityHost.Step();
		MyVideoAdManager.curVideoAd = 0;
		g.freeStuff.watchVideoButtonPressed();
		AdColony.EndVideo(false);
		Assert.Equal(4000, SaveGameManager.getTotalMoney());
		Assert.Equal("Watch the whole video to get your reward.", g.shop.label_purchase_success.text);

		MyVideoAdManager.curVideoAd = 0;
		g.freeStuff.watchVideoButtonPressed();
		AdColony.EndVideo(true);
		Assert.Equal(4500, SaveGameManager.getTotalMoney());
	}

	[Fact]
	public void ASecondOkWithinTheDebounceIsIgnored()
	{
		Money(10000);
		Scenes.Garage g = Scenes.OpenGarage(1, -1000);
		g.osd.upgradeSpeedPressed();
		g.osd.popupAreYouSureToUpgOkPressed();
		g.osd.upgradeSpeedPressed();
		UnityHost.Run(0.5f);
		g.osd.popupAreYouSureToUpgOkPressed();
		Assert.Equal(1, SaveGameManager.getSpeedLevelForCar(1));
		UnityHost.Run(0.3f);
		g.osd.popupAreYouSureToUpgOkPressed();
		Assert.Equal(2, SaveGameManager.getSpeedLevelForCar(1));
	}
}
