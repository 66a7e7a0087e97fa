// The game mode and location screen ("gamemode").
using UnityEngine;
using Xunit;

public class GameModeTests : GameTest
{
	[Fact]
	public void ModeButtonsSetTheModeAndSlideToTheLocations()
	{
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		modes.twoWayPressed();
		Assert.Equal(GameMode.SPRINT, GameStateManager.gameMode);
		Assert.Equal(DifficultyMode.CIFT_YON, GameStateManager.difficultyMode);
		Assert.Equal("Endless (Two-Way)", GameStateManager.gameModeStr);
		UnityHost.Run(0.5f);
		Assert.Equal(-1600f, modes.panel.transform.localPosition.x, 1);
		Assert.True(modes.sprite_2x.activeSelf);

		Scenes.Press(KeyCode.Escape);
		UnityHost.Run(0.5f);
		modes.dailyBonusPressed();
		Assert.Equal(GameMode.DAILY, GameStateManager.gameMode);
		Assert.Equal(74f, GameStateManager.carSpeed);
		Assert.Equal(-1, GameStateManager.selectedCarNo);
		Assert.False(modes.sprite_2x.activeSelf);
	}

	[Fact]
	public void RelaxSavesTheChosenTrafficDensity()
	{
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		modes.relaxPressed();
		UnityHost.Run(0.3f);
		Assert.Equal("trafficDensityCancelPressed", GameModeOSDManager.closeDialogCallback);
		modes.trafficDensitySlider.value = 0.6f;
		modes.trafficDensitySliderChanged();
		Assert.Equal("60 %", modes.trafficDensityValue.text);
		Assert.Equal(10, GameStateManager.trafficDensity);
		modes.trafficDensityOkPressed();
		Assert.Equal(GameMode.RELAX, GameStateManager.gameMode);
		Assert.Equal(0.6f, SecureSaveGameManager.getTrafficDensity());
	}

	[Fact]
	public void PoliceWithoutThePoliceCarLeadsToTheGarage()
	{
		GameStateManager.selectedCarNo = 3;
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		Assert.False(modes.policeChaseButton.gameObject.activeSelf);
		modes.policeChaseHiddenPressed();
		UnityHost.Run(0.3f);
		Assert.True(modes.needPoliceCarPopupPanel.activeSelf);
		modes.needPoliceCarGaragePressed();
		Assert.Equal(GameStateManager.POLICE_GARAGE_LOCATION, GameStateManager.openGarageWithCarOrder);
		Assert.Equal("carselect_new", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);

		GameStateManager.selectedCarNo = GameStateManager.POLICE_ID - 1;
		modes = Scenes.OpenGameMode(out shop);
		Assert.True(modes.policeChaseButton.gameObject.activeSelf);
		modes.policeChasePressed();
		Assert.Equal(GameMode.POLICE, GameStateManager.gameMode);
	}

	[Fact]
	public void ALocationStartsTheRaceThroughTheLoader()
	{
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		modes.location2Pressed();
		Assert.Equal(Level.DESERT, GameStateManager.selectedLevel);
		Assert.Equal("game", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedLocationIsBoughtWithTheMoney()
	{
		SaveGameManager.saveTotalMoney(20000, true);
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		Assert.True(modes.lvl3Lock.activeSelf);
		modes.buyLocation3Pressed();
		Assert.Equal("Buy this location for 15000?", modes.label_are_you_sure_to_buy.text);
		modes.popupAreYouSureToBuyOkPressed();
		UnityHost.Run(0.3f);

		Assert.Equal(5000, SaveGameManager.getTotalMoney());
		Assert.False(modes.lvl3Lock.activeSelf);
		Assert.False(modes.panel_are_you_sure_to_buy.activeSelf);
		Game.Restart();
		Assert.True(SaveGameManager.getLocation3Available());
	}

	[Fact]
	public void WithoutTheMoneyTheNeedCashPopupShowsTheShortfall()
	{
		SaveGameManager.saveTotalMoney(1000, true);
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		modes.buyLocation4Pressed();
		Assert.Equal("You need 49000 more cash.", shop.label_need_cash.text);
		Scenes.Press(KeyCode.Escape);
		UnityHost.Run(0.3f);
		Assert.False(shop.panel_need_cash.activeSelf);
		Assert.Null(GameModeOSDManager.closeDialogCallback);
		Assert.Equal(1000, SaveGameManager.getTotalMoney());
		Assert.False(SaveGameManager.getLocation4Available());
	}

	[Fact]
	public void BestScoresShowAndBackGoesToTheGarage()
	{
		SaveGameManager.saveBestSprintScoreNormal(1234);
		SaveGameManager.saveBestTimeAttackScoreNormal(567);
		SaveGameManager.saveBestPoliceChaseScore(89);
		ShopManager shop;
		GameModeOSDManager modes = Scenes.OpenGameMode(out shop);
		Assert.Equal("1234", modes.bestSprintScoreNormal.text);
		Assert.Equal("567", modes.bestTimeAttackScoreNormal.text);
		Assert.Equal("0", modes.bestExtremeScoreNormal.text);
		Assert.Equal("89", modes.bestPoliceChaseScore.text);
		Assert.Equal("BEST", modes.label_score_type.text);

		Scenes.Press(KeyCode.Escape);
		Assert.Equal("carselect_new", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);
	}
}
