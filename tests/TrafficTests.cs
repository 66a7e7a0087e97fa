// Traffic, crashes and the race world.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
	static RaceScene.Race Drive(DifficultyMode difficulty, int traffics)
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		GameStateManager.gameMode = GameMode.SPRINT;
		GameStateManager.difficultyMode = difficulty;
		GameStateManager.selectedCarNo = 2;
		List<Transform> prefabs = new List<Transform>();
		for (int i = 0; i < traffics; i++) prefabs.Add(RaceScene.TrafficPrefab(i));
		RaceScene.Race race = RaceScene.Open(prefabs.ToArray());
		UnityHost.Run(3f);
		return race;
	}

	static TrafficMover[] Traffic()
	{
		List<TrafficMover> all = new List<TrafficMover>();
		foreach (string go in new[] { "traffic0(Clone)", "traffic1(Clone)", "traffic2(Clone)" })
			if (GameObject.Find(go) != null) all.Add(GameObject.Find(go).GetComponent<TrafficMover>());
		return all.ToArray();
	}

	[Fact]
	public void TrafficSpawnsAheadInTheLanesAndIsRecycledBehind()
	{
		RaceScene.Race race = Drive(DifficultyMode.TEK_YON, 3);
		UnityHost.Run(0.5f);
		TrafficMover spawned = System.Array.Find(Traffic(), t => t.enabled);
		Assert.NotNull(spawned);
		Assert.True(spawned.getPosZ() > race.car.getPosZ() + 500);
		Assert.Contains(spawned.transform.position.x, new[] { -30f, -10f, 10f, 30f });
		float max = race.car.getMaxSpeed();
		Assert.InRange(spawned.getSpeed(), 9 + max / 5.7f - 6, 51.5f + max / 5.5f);
		Assert.Equal(1, spawned.getDirection());

		spawned.setPosZ(race.car.getPosZ() - 200);
		UnityHost.Step();
		Assert.Equal(-2000f, spawned.getPosZ());
		Assert.False(spawned.enabled);
	}

	[Fact]
	public void ASlowerCarAheadMakesTheFollowerBrakeAndChangeLaneWithItsBlinker()
	{
		RaceScene.Race race = Drive(DifficultyMode.TEK_YON, 2);
		RandomCarSpawner spawner = GameObject.Find("RandomCarSpawner").GetComponent<RandomCarSpawner>();
		TrafficMover[] cars = Traffic();
		spawner.SpawnCar(cars[0], 1, 30, 700);
		spawner.SpawnCar(cars[1], 1, 60, 600);
		cars[0].setCanSwitchLane(1);
		cars[1].setCanSwitchLane(1);
		UnityHost.Run(1.5f);
		Assert.True(cars[1].getSpeed() < 60);

		cars[1].setCanSwitchLane(0);
		for (int i = 0; i < 300 && !cars[1].getLaneSwitched(); i++) UnityHost.Step();
		Assert.True(cars[1].getLaneSwitched());
		UnityHost.Step();
		SignalBlinker blinker = cars[1].transform.Find(cars[1].transform.position.x < -10 ? "signal_left" : "signal_right").GetComponent<SignalBlinker>();
		Assert.True(blinker.signalOn);
		for (int i = 0; i < 300 && cars[1].getLaneSwitched(); i++) UnityHost.Step();
		Assert.NotEqual(1, cars[1].getLaneNo());
		Assert.False(blinker.signalOn);
	}

	[Fact]
	public void TwoWayTrafficComesTowardsTheCarOnItsSide()
	{
		Drive(DifficultyMode.CIFT_YON, 3);
		RandomCarSpawner spawner = GameObject.Find("RandomCarSpawner").GetComponent<RandomCarSpawner>();
		TrafficMover[] cars = Traffic();
		foreach (TrafficMover t in cars) if (t.enabled) t.reset();
		spawner.SpawnCar(cars[0], 0, 60, 800);
		spawner.SpawnCar(cars[1], 3, 60, 800);
		Assert.Equal(-1, cars[0].getDirection());
		Assert.Equal(1, cars[1].getDirection());
		Assert.InRange(cars[0].getSpeed(), 25, 35);

		GameStateManager.leftHandTrafficEnabled = true;
		spawner.SpawnCar(cars[2], 3, 60, 900);
		Assert.Equal(-1, cars[2].getDirection());
		cars[0].reset();
		spawner.SpawnCar(cars[0], 2, 60, 1000);
		Assert.Equal(3, cars[0].findLaneToSwitch());
	}

	[Fact]
	public void TheHornPushesTheCarAheadOutOfTheLane()
	{
		RaceScene.Race race = Drive(DifficultyMode.TEK_YON, 1);
		RandomCarSpawner spawner = GameObject.Find("RandomCarSpawner").GetComponent<RandomCarSpawner>();
		TrafficMover ahead = Traffic()[0];
		if (ahead.enabled) ahead.reset();
		int lane = race.car.getCurLaneNo();
		spawner.SpawnCar(ahead, lane, race.car.getSpeed(), 100);
		ahead.setCanSwitchLane(1);

		RaceScene.Press<SelektorButton>("Button_Selektor", true);
		UnityHost.Run(0.6f);
		Assert.True(ahead.getLaneSwitched());
		Assert.Equal(1, Globals.timesHornUsed);
		Assert.True(race.sound.audioCarHorn.isPlaying);
		RaceScene.Press<SelektorButton>("Button_Selektor", false);
	}
}

public class CrashTests : GameTest
{
	static RaceScene.Race Drive(bool extraLife)
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		GameStateManager.gameMode = GameMode.SPRINT;
		GameStateManager.difficultyMode = DifficultyMode.CIFT_YON;
		GameStateManager.selectedCarNo = 2;
		GameStateManager.carHasExtraLife = extraLife;
		RaceScene.Race race = RaceScene.Open(RaceScene.TrafficPrefab(0));
		UnityHost.Run(6f);
		return race;
	}

	static TrafficMover Ahead(RaceScene.Race race, float speed)
	{
		TrafficMover traffic = GameObject.Find("traffic0(Clone)").GetComponent<TrafficMover>();
		if (traffic.enabled) traffic.reset();
		GameObject.Find("RandomCarSpawner").GetComponent<RandomCarSpawner>().SpawnCar(traffic, 3, speed, 20);
		traffic.setCanSwitchLane(1);
		traffic.setSpeed(speed);
		return traffic;
	}

	[Fact]
	public void AHardHitCrashesThenTheCarRespawnsBlinking()
	{
		RaceScene.Race race = Drive(true);
		TrafficMover traffic = Ahead(race, race.car.getSpeed() - 40);
		GameObject body = GameObject.FindGameObjectWithTag("body");
		RaceScene.Touch(body, traffic.transform.Find("back_trigger").gameObject);

		Assert.Equal(CarState.CRASHED, GameStateManager.carState);
		Assert.Single(race.sound.audioCrash.oneShots);
		Assert.True(GameObject.Find("traffic0(Clone)").GetComponent<TrafficCrashedMover>().enabled);
		Assert.False(race.car.enabled);
		UnityHost.Run(1.9f);
		Assert.Equal(CarState.BLINKING, GameStateManager.carState);
		Assert.True(race.car.enabled);
		Assert.Equal(GameState.RUNNING, GameStateManager.gameState);
		UnityHost.Run(1.5f);
		Assert.Equal(CarState.GOING, GameStateManager.carState);
	}

	[Fact]
	public void SideHitsSlowTheCarAndARearBumpCapsItsSpeed()
	{
		RaceScene.Race race = Drive(true);
		float speed = race.car.getSpeed();
		TrafficMover traffic = Ahead(race, speed - 10);
		GameObject body = GameObject.FindGameObjectWithTag("body");
		RaceScene.Touch(body, traffic.transform.Find("left_trigger").gameObject);
		Assert.Equal(CarState.GOING, GameStateManager.carState);
		Assert.Equal(CarHitState.TINY_HIT_SIDE, GameStateManager.carHitState);
		Assert.True(race.car.getSpeed() <= speed - 10);
		RaceScene.Touch(body, traffic.transform.Find("left_trigger").gameObject, "OnTriggerExit");
		Assert.Equal(CarHitState.NONE, GameStateManager.carHitState);

		race.car.setSpeed(traffic.getSpeed() + 20);
		RaceScene.Touch(body, traffic.transform.Find("back_trigger").gameObject, "OnTriggerStay");
		Assert.Equal(traffic.getSpeed() - 1, race.car.getSpeed());
	}

	[Fact]
	public void ASprintEndsOnACrashWithoutAnExtraLife()
	{
		RaceScene.Race race = Drive(false);
		race.hud.playWow(0, race.car.getSpeed());
		TrafficMover traffic = Ahead(race, race.car.getSpeed() - 40);
		RaceScene.Touch(GameObject.FindGameObjectWithTag("body"), traffic.transform.Find("back_trigger").gameObject);
		UnityHost.Step();
		Assert.Equal(GameState.FINISHED, GameStateManager.gameState);
		UnityHost.Run(8f);
		Assert.True(GameObject.Find("Panel_GameOver").activeSelf);
		Assert.NotEqual("", race.Label("Value_Earned_Time_At_Opposite_Direction"));
		Assert.Equal(int.Parse(race.Label("Value_Total")), SaveGameManager.getTotalMoney());
		Assert.Equal(float.Parse(race.Label("Label_FINAL_SCORE")), SaveGameManager.getBestExtremeScoreNormal());
	}
}

public class WorldTests : GameTest
{
	static RaceScene.Race Drive(GameMode mode = GameMode.SPRINT, Level level = Level.SUBURB)
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		GameStateManager.gameMode = mode;
		GameStateManager.selectedLevel = level;
		GameStateManager.selectedCarNo = 2;
		GameStateManager.carSpeed = 80;
		RaceScene.Race race = RaceScene.Open();
		UnityHost.Run(5f);
		return race;
	}

	// The level's road: a set of three pieces that YolManager2 recycles ahead of the camera.
	static YolManager2 Road(bool snow, bool rain)
	{
		GameObject roads = new GameObject("Roads");
		roads.SetActive(false);
		YolSet set = roads.AddComponent<YolSet>();
		set.yolParcalari = new[] { new GameObject("yol0").transform, new GameObject("yol1").transform, new GameObject("yol2").transform };
		set.yolParcalari[0].position = new Vector3(0, 0, Camera.main.transform.position.z);
		YolManager2 yol = roads.AddComponent<YolManager2>();
		yol.yolSetleri = new[] { set };
		yol.yolRepeats = new[] { 3 };
		yol.yollarArasiFark = 200;
		yol.yolFarkToPass = 100;
		yol.snowOn = snow;
		yol.rainOn = rain;
		roads.SetActive(true);
		return yol;
	}

	static float Z(string name) { return GameObject.Find(name).transform.position.z; }

	[Fact]
	public void CameraWheelsShadowAndSkidsFollowTheCar()
	{
		RaceScene.Race race = Drive();
		GameObject shadow = new GameObject("shadow");
		shadow.SetActive(false);
		shadow.AddComponent<ShadowMover>().dummyToFollow = GameObject.Find("shadow_dummy").transform;
		shadow.SetActive(true);
		float cameraZ = Camera.main.transform.position.z;
		UnityHost.Run(1f);
		Assert.True(Camera.main.transform.position.z > cameraZ + 100);
		Assert.InRange(race.car.getPosZ() - Camera.main.transform.position.z, 70, 100);
		Assert.Equal(Z("front_left_dummy"), Z("front_left"), 1);
		Assert.Equal(Z("shadow_dummy"), shadow.transform.position.z, 1);

		Camera.main.GetComponent<CameraShakerMover>().shakeWithSpeed(300);
		float x = Camera.main.transform.position.x;
		UnityHost.Run(0.2f);
		Assert.NotEqual(x, Camera.main.transform.position.x);

		Assert.True(race.car.getSpeed() > 80);
		race.hud.brakePressed(true);
		UnityHost.Run(0.05f);
		Assert.NotNull(GameObject.Find("skid_left"));
		Assert.True(race.Find<ParticleSystem>("particle_skid_smoke_left").isPlaying);
		Assert.NotEmpty(race.sound.audioSkid.oneShots);
	}

	[Fact]
	public void BlinkersBlinkAndSirensAlternate()
	{
		RaceScene.Race race = Drive(GameMode.DAILY);
		GameObject blinkerObject = new GameObject("signal");
		blinkerObject.AddComponent<Renderer>();
		SignalBlinker blinker = blinkerObject.AddComponent<SignalBlinker>();
		UnityHost.Step();
		blinker.StartCoroutine(blinker.setSignalOn(true));
		int toggles = 0;
		bool on = blinker.renderer.enabled;
		for (int i = 0; i < 60; i++) { UnityHost.Step(); if (blinker.renderer.enabled != on) { toggles++; on = !on; } }
		Assert.InRange(toggles, 2, 4);

		AmbulanceController siren = GameObject.FindGameObjectWithTag("body").GetComponent<AmbulanceController>();
		race.hud.sirenPressed();
		bool left = siren.leftSiren.activeSelf;
		Assert.NotEqual(left, siren.rightSiren.activeSelf);
		UnityHost.Run(0.55f);
		Assert.NotEqual(left, siren.leftSiren.activeSelf);
		Assert.True(race.sound.audioOurAmbulanceSiren.isPlaying);
	}

	[Fact]
	public void TheRoadRecyclesAheadWithSnowAndTheWorldsHelpers()
	{
		UnityHost.AddResource("particles/snow_low_2", new GameObject("snow_low_2"));
		UnityHost.AddResource("particles/particle_snow_splash", new GameObject("particle_snow_splash"));
		GameObject smoke = UnityHost.AddResource("particles/particle_snow_smoke", new GameObject("particle_snow_smoke"));
		smoke.AddComponent<ParticleSystem>();
		RaceScene.Race race = Drive(GameMode.SPRINT, Level.SNOW);
		foreach (string dummy in new[] { "snow_splash_dummy_FL", "snow_splash_dummy_FR", "snow_splash_dummy_RL", "snow_splash_dummy_RR" })
			new GameObject(dummy);
		new GameObject("CarSnowManager").AddComponent<CarSnowManager>();

		YolManager2 yol = Road(true, false);
		GameObject roads = yol.gameObject;
		YolSet set = yol.yolSetleri[0];
		roads.SetActive(false);
		WarmUpGraphics warmUp = roads.AddComponent<WarmUpGraphics>();
		warmUp.objects = new[] { new GameObject("warm").transform };
		PoliceRadioController radio = roads.AddComponent<PoliceRadioController>();
		GameObject fps = new GameObject("FPS");
		fps.AddComponent<UILabel>();
		fps.AddComponent<FrameRate>();
		roads.SetActive(true);

		Assert.NotNull(GameObject.Find("snow_low_2(Clone)"));
		float first = set.yolParcalari[0].position.z;
		UnityHost.Run(1f);
		Assert.Equal(8, GameObject.Find("snow_splash_dummy_FL").transform.children.Count + GameObject.Find("snow_splash_dummy_FR").transform.children.Count
			+ GameObject.Find("snow_splash_dummy_RL").transform.children.Count + GameObject.Find("snow_splash_dummy_RR").transform.children.Count);
		Assert.Equal(first + 600, set.yolParcalari[0].position.z, 1);
		Assert.True(GameStateManager.graphicsWarmedUp);
		Assert.True(Globals.trafficWarmedUp);
		Assert.False(radio.enabled);
		Assert.EndsWith(" fps", fps.GetComponent<UILabel>().text);
	}

	[Fact]
	public void RainFallsOnTheRainyLevelAndThunderSounds()
	{
		UnityHost.AddResource("particles/my_rain", new GameObject("my_rain"));
		foreach (string part in new[] { "body", "mat", "cam", "krom" })
			UnityHost.AddResource("carMat/car2/car2_" + part + "_n", new Material { name = "car2_" + part + "_n" });
		RaceScene.Race race = Drive(GameMode.SPRINT, Level.RAINY);
		Assert.True(race.sound.audioRain.isPlaying);
		Assert.Equal("car2_body_n", GameObject.FindGameObjectWithTag("body").renderer.materials[0].name);
		Road(false, true);
		Assert.NotNull(GameObject.Find("my_rain(Clone)"));
		UnityHost.Run(11f, 0.05f);
		Assert.NotEmpty(race.sound.audioThunder.oneShots);
	}
}
