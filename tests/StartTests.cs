// The app's start, the saves, the scene change.
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstRunSavesDateStartsBillingAndLoadsMenuAfterTwoSeconds()
	{
		SecureSaveGameManager.saveHasRemoveAds(true, true);
		Game.Restart();

		new GameObject("InitAndGoToMenu").AddComponent<InitAndGoToMenu>();
		UnityHost.Step();

		Assert.True(SecureSaveGameManager.getFirstPlayedDate() > new DateTime(2000, 1, 1));
		Assert.True(Globals.hasRemoveAds);
		Assert.Equal(Globals.pb_key, Prime31.GoogleIAB.publicKey);
		UnityHost.Run(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		UnityHost.Run(0.2f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void EveryKindOfValueSurvivesARestart()
	{
		SaveGameManager.saveTotalMoney(1234, true);
		SaveGameManager.saveAvailableForCar(7, true, true);
		SaveGameManager.saveSpeedLevelForCar(7, 3);
		SaveGameManager.saveCurColorNoForCar(7, 2);
		SaveGameManager.saveCurWheelNoForCar(7, 5);
		SaveGameManager.saveColor4AvailableForCar(7, true);
		SaveGameManager.saveLocation3Available(true, true);
		SaveGameManager.saveMusicVolume(0.25f);
		SaveGameManager.saveSteeringMode("WHEEL");
		SecureSaveGameManager.saveTrafficDensity(0.7f);
		SecureSaveGameManager.saveGoogleGFXQuality(1);
		SecureSaveGameManager.saveHasDoubleCash(true, true);
		SecureSaveGameManager.saveFirstPlayedDate();
		string secure = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "sgm.dat"), System.Text.Encoding.Latin1);
		Assert.DoesNotContain(SecureSaveGameManager.TOTAL_MONEY_NEW, secure);
		Game.Restart();

		Assert.Equal(1234, SaveGameManager.getTotalMoney());
		Assert.True(SaveGameManager.getAvailableForCar(7));
		Assert.Equal(3, SaveGameManager.getSpeedLevelForCar(7));
		Assert.Equal(2, SaveGameManager.getCurColorNoForCar(7));
		Assert.Equal(5, SaveGameManager.getCurWheelNoForCar(7));
		Assert.True(SaveGameManager.getColor4AvailableForCar(7));
		Assert.True(SaveGameManager.getLocation3Available());
		Assert.Equal(0.25f, SaveGameManager.getMusicVolume());
		Assert.Equal("WHEEL", SaveGameManager.getSteeringMode());
		Assert.Equal(0.7f, SecureSaveGameManager.getTrafficDensity());
		Assert.Equal(1, SecureSaveGameManager.getGoogleGFXQuality());
		Assert.True(SecureSaveGameManager.getHasDoubleCash());
		Assert.Equal(DateTime.Now.Date, SecureSaveGameManager.getFirstPlayedDate().Date);
	}

	[Fact]
	public void MoneyNeverGoesBelowZeroAndLegacyPlayersUseTheOldKeys()
	{
		SaveGameManager.saveTotalMoney(-50, true);
		Assert.Equal(0, SaveGameManager.getTotalMoney());

		SaveGameManager.savePlayedOnceMainMenu(true);
		SaveGameManager.saveTotalMoney(900, true);
		Game.Restart();
		Assert.Equal(900, fgStorage.persistent.GetInt(SaveGameManager.TOTAL_MONEY));
		Assert.Equal(0, SecureSaveGameManager.getTotalMoneyNew());
	}

	[Fact]
	public void MenuLoaderShowsLoadingAndLoadsTheSelectedLevel()
	{
		GameStateManager.menuToLoad = "game";
		MenuLoader loader = Scenes.Loader();
		GameStateManager.selectedLevel = Level.SNOW;
		loader.gameObject.SetActive(true);
		Assert.Equal("LOADING...", loader.loadingText.text);
		UnityHost.Run(0.3f);
		Assert.Equal("lvl3_yeni", Application.loadedLevelName);

		GameStateManager.menuToLoad = "carselect_new";
		Scenes.Loader().gameObject.SetActive(true);
		UnityHost.Run(0.3f);
		Assert.Equal("carselect_new", Application.loadedLevelName);
	}
}
