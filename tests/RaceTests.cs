// The race.
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// A race through its countdown: GO and RUNNING.
	public static RaceScene.Race Begin(GameMode mode = GameMode.SPRINT, DifficultyMode difficulty = DifficultyMode.TEK_YON)
	{
		RaceScene.Race race = Start(mode, difficulty);
		UnityHost.Run(3f);
		return race;
	}

	public static RaceScene.Race Start(GameMode mode = GameMode.SPRINT, DifficultyMode difficulty = DifficultyMode.TEK_YON)
	{
		GameStateManager.gameMode = mode;
		GameStateManager.difficultyMode = difficulty;
		GameStateManager.selectedLevel = Level.SUBURB;
		GameStateManager.selectedCarNo = 2;
		GameStateManager.carColor = new Color(0, 0, 1);
		return RaceScene.Open();
	}

	[Fact]
	public void TheCarSpawnsAndTheCountdownStartsTheRace()
	{
		RaceScene.Race race = Start();
		GameObject body = GameObject.FindGameObjectWithTag("body");
		Assert.Equal("car2(Clone)", body.transform.parent.name);
		Assert.Equal(new Color(0, 0, 1), body.renderer.materials[0].color);
		Assert.Equal(GameState.STARTING, GameStateManager.gameState);
		Assert.True(race.sound.audioCarEngine.isPlaying);
		UnityHost.Run(0.35f);
		Assert.Equal("3", race.Label("Countdown"));
		UnityHost.Run(0.5f);
		Assert.Equal("2", race.Label("Countdown"));
		UnityHost.Run(1f);
		Assert.Equal("GO!", race.Label("Countdown"));
		Assert.Equal(GameState.RUNNING, GameStateManager.gameState);
	}
}

public class RaceDrivingTests : GameTest
{
	[Fact]
	public void GasBrakeAndSteeringMoveTheCarUntilTheRoadEdge()
	{
		SaveGameManager.saveSteeringMode("TOUCH");
		SaveGameManager.saveAccelerationMode("MANUAL");
		GameStateManager.carSpeed = 60;
		RaceScene.Race race = RaceTests.Begin();
		Assert.Equal(ControllerMode.DIGITAL, GameStateManager.controllerMode);
		Assert.Equal(AccelerationMode.MANUAL, GameStateManager.accelerationMode);
		float start = race.car.getSpeed();

		RaceScene.Press<GasButton>("Button_GAS", true);
		UnityHost.Run(3f);
		float fast = race.car.getSpeed();
		Assert.True(race.sound.audioCarEngine.pitch > 1.1f);
		Assert.True(fast > start + 20);
		Assert.True(fast <= GameStateManager.getMaxSpeed());
		RaceScene.Press<GasButton>("Button_GAS", false);
		RaceScene.Press<BrakeButton>("Button_BRAKE", true);
		UnityHost.Run(0.5f);
		Assert.True(race.car.getSpeed() < fast - 20);
		RaceScene.Press<BrakeButton>("Button_BRAKE", false);

		RaceScene.Press<RightButton>("Panel_Right_Digital_Buttons", true);
		UnityHost.Run(0.5f);
		Assert.True(race.car.getPosX() > 3);
		UnityHost.Run(5f);
		Assert.Equal(50 - 6.2f, race.car.getPosX(), 2);
		RaceScene.Press<RightButton>("Panel_Right_Digital_Buttons", false);
		RaceScene.Press<LeftButton>("Panel_Left_Digital_Buttons", true);
		UnityHost.Run(1f);
		Assert.True(race.car.getPosX() < 40);
	}

	[Fact]
	public void TiltAndAutomaticGasComeFromTheSave()
	{
		SaveGameManager.saveSteeringMode("TILT");
		SaveGameManager.saveAccelerationMode("AUTO");
		RaceScene.Race race = RaceTests.Begin();
		Assert.Equal(ControllerMode.ANALOG, GameStateManager.controllerMode);
		Assert.True(race.car.getSpeed() > 40);
		Input.accelerationValue = new Vector3(-0.5f, 0, 0);
		UnityHost.Run(0.5f);
		Assert.True(race.car.getPosX() < -3);
	}
}

public class RaceScoreTests : GameTest
{
	[Fact]
	public void SpeedOvertakesCombosAndTheOppositeLaneScore()
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		GameStateManager.carSpeed = 70;
		RaceScene.Race race = RaceTests.Begin(GameMode.SPRINT, DifficultyMode.CIFT_YON);
		UnityHost.Run(8f);
		Assert.True(race.car.getSpeed() >= 100);
		Assert.True(HUDManager.curScore > 0);
		Assert.Equal(0f, GameObject.Find("Panel_TopSpeed").transform.localPosition.x, 1);

		float before = HUDManager.curScore;
		race.hud.playWow(0, race.car.getSpeed());
		race.hud.playWow(10, race.car.getSpeed());
		Assert.True(HUDManager.curScore >= before + 100 + 200 + 2500);
		Assert.Equal("2", race.Label("Value_Combo"));

		Input.accelerationValue = new Vector3(-0.3f, 0, 0);
		while (race.car.getPosX() > -8) UnityHost.Step();
		Input.accelerationValue = Vector3.zero;
		UnityHost.Run(1f);
		Assert.True(float.Parse(race.Label("Value_Opposite"), System.Globalization.CultureInfo.InvariantCulture) > 0.5f);
	}
}

public class RaceGameOverTests : GameTest
{
	[Fact]
	public void TimeUpCountsTheResultsAndSavesMoneyAndTheModesBest()
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		SaveGameManager.saveTotalMoney(1000, true);
		SaveGameManager.saveBestSprintScoreNormal(999999);
		Chartboost.hasFill = true;
		MyChartboostManager.cacheInterstitial();
		RaceScene.Race race = RaceTests.Begin(GameMode.TIME_ATTACK);
		Assert.Equal(1.4f, Globals.timesGamePlayedAfterAd);
		race.hud.playWow(0, race.car.getSpeed());
		UnityHost.Run(100f, 0.05f);
		Assert.Equal(GameState.FINISHED, GameStateManager.gameState);
		UnityHost.Run(6f);

		int earned = int.Parse(race.Label("Value_Total"));
		Assert.True(earned > 0);
		Assert.Equal("1", race.Label("Value_Close_Overtakes"));
		Assert.Equal(1000 + earned, SaveGameManager.getTotalMoney());
		Assert.Equal(float.Parse(race.Label("Label_FINAL_SCORE")), SaveGameManager.getBestTimeAttackScoreNormal());
		Assert.Equal(999999f, SaveGameManager.getBestSprintScoreNormal());
		Assert.Single(Chartboost.shown);
		Assert.Equal(0f, Globals.timesGamePlayedAfterAd);
		Assert.Equal(new Vector3(-150, -300, 0), GameObject.Find("MainMenu_Button_AfterGame").transform.localPosition);
		Assert.True(GameObject.Find("Panel_Top_Right_Money") != null);
	}

	[Fact]
	public void ADailyRaceEndsWithItsCashBonus()
	{
		SaveGameManager.saveSteeringMode("WHEEL");
		RaceScene.Race race = RaceTests.Begin(GameMode.DAILY);
		Assert.Equal(ControllerMode.WHEEL, GameStateManager.controllerMode);
		Assert.True(GameObject.Find("Panel_WheelSteer").activeSelf);
		race.hud.playWow(0, race.car.getSpeed());
		UnityHost.Run(0.3f);
		race.hud.playWow(0, race.car.getSpeed());
		UnityHost.Run(100f, 0.05f);
		UnityHost.Run(4f);

		Assert.Equal("100", race.Label("Value_Daily_Cash"));
		Assert.Equal(100, SaveGameManager.getTotalMoney());
		Assert.True(SecureSaveGameManager.getNextDailyDate() > System.DateTime.Now);
	}
}

public class RacePauseTests : GameTest
{
	[Fact]
	public void PauseOptionsAndResumeWithACountdown()
	{
		SaveGameManager.saveAccelerationMode("MANUAL");
		RaceScene.Race race = RaceTests.Begin();
		race.hud.pausePressed();
		UnityHost.Run(0.5f);
		Assert.True(Time.timeScale < 0.001f);
		Assert.True(GameObject.Find("Panel_Buttons").activeSelf);

		race.hud.optionsPressed();
		Assert.True(GameObject.Find("Panel_Options").activeSelf);
		race.sound.setSoundVolume(0.2f);
		race.hud.steeringTypePressed();
		race.hud.accelerationTypePressed();
		race.hud.optionsOKPressed();
		Assert.Equal("3", race.Label("Countdown"));
		UnityHost.Run(1.2f);
		Assert.Equal("1", race.Label("Countdown"));
		UnityHost.Run(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.2f, SaveGameManager.getSoundVolume());
		Assert.Equal("TOUCH", SaveGameManager.getSteeringMode());
		Assert.Equal("AUTO", SaveGameManager.getAccelerationMode());
	}

	[Fact]
	public void RestartMainMenuAndGarageGoThroughTheLoader()
	{
		RaceScene.Race race = RaceTests.Begin();
		race.hud.pausePressed();
		UnityHost.Run(0.5f);
		race.hud.restartPressed();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("restart", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);

		race = RaceTests.Begin();
		race.hud.mainMenuPressed();
		Assert.Equal("menu", GameStateManager.menuToLoad);
		race = RaceTests.Begin();
		race.hud.garagePressed();
		Assert.Equal("carselect_new", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);
	}
}

public class RaceRewardTests : GameTest
{
	[Fact]
	public void AFullyWatchedVideoPays500AndShareAndLeaderboardsWork()
	{
		Scenes.Boot();
		AdColony.videoAvailable = true;
		RaceScene.Race race = RaceTests.Begin();
		MyVideoAdManager.curVideoAd = 0;
		race.hud.watchVideo500Pressed();
		AdColony.EndVideo(false);
		Assert.Equal("Watch the whole video to get your reward.", race.Label("Label_Vungle_Success"));
		Assert.Equal(0, SaveGameManager.getTotalMoney());
		race.hud.vungleRewardBackPressed();

		MyVideoAdManager.curVideoAd = 0;
		race.hud.watchVideo500Pressed();
		AdColony.EndVideo(true);
		Assert.Equal(500, SaveGameManager.getTotalMoney());
		Assert.Equal("You earned 500 cash!", race.Label("Label_Vungle_Success"));
		Assert.True(GameObject.Find("Panel_Vungle_Reward").activeSelf);

		race.hud.shareScreenPressed();
		UnityHost.Step();
		Assert.Contains("#BlockyTrafficRacer", race.Find<AndroidNativeShare>("AndroidNativeShare").shared[0]);
		race.hud.ggsLeaderboardsPressed();
		Assert.Contains("leaderboard LEADERBOARD_ID_HIGH_SCORE", Prime31.PlayGameServices.shown);
	}

	[Fact]
	public void TheRacesCashDoublerOfferOpensWithTheStoresAnswer()
	{
		Prime31.GoogleIAB.storeProducts.Add(new Prime31.GoogleSkuInfo { productId = Globals.CASH_DOUBLER, price = "$1.99" });
		Scenes.Boot();
		RaceScene.Race race = RaceTests.Begin();
		race.hud.openDoubleCashPressed();
		UnityHost.Step();
		Assert.True(GameObject.Find("Panel_Cash_Doubler").activeSelf);
		Assert.True(race.Find<UIButton>("Buy_CashDoubler_Button").isEnabled);

		Prime31.GoogleIAB.willPay = true;
		race.shop.buyDoubleCashPressed();
		UnityHost.Step();
		Assert.True(SecureSaveGameManager.getHasDoubleCash());
		Assert.Null(GameObject.Find("CashDoubler_Button_AfterGame"));

		Prime31.GoogleIAB.queryFails = true;
		race.hud.openDoubleCashPressed();
		UnityHost.Step();
		Assert.False(race.Find<UIButton>("Buy_CashDoubler_Button").isEnabled);
	}
}
