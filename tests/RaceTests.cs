// Jobs F1, F2, F4, F7, F8, F9: the race.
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
	public void F1_TheCarSpawnsAndTheCountdownStartsTheRace()
	{
		RaceScene.Race race = Start();
		GameObject body = GameObject.FindGameObjectWithTag("body");
		Assert.Equal("car2(Clone)", body.transform.parent.name);
		Assert.Equal(new Color(0, 0, 1), body.renderer.materials[0].color);
		Assert.Equal(GameState.STARTING, GameStateManager.gameState);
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
	public void F2_GasBrakeAndSteeringMoveTheCarUntilTheRoadEdge()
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
	public void F2_TiltAndAutomaticGasComeFromTheSave()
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
