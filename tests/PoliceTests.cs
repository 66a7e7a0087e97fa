// The police chase.
using UnityEngine;
using Xunit;

public class PoliceTests : GameTest
{
	static RaceScene.Race Chase()
	{
		SaveGameManager.saveAccelerationMode("AUTO");
		RaceScene.SuspectPrefabs();
		GameStateManager.gameMode = GameMode.POLICE;
		GameStateManager.selectedCarNo = 2;
		GameStateManager.carSpeed = 90;
		RaceScene.Race race = RaceScene.Open();
		new GameObject("PoliceRadio").AddComponent<PoliceRadioController>();
		return race;
	}

	static GameObject Trigger(string side) { return GameStateManager.activeAIMover.transform.Find(side).gameObject; }

	[Fact]
	public void RammingNeutralisesTheSuspectAndTheNextOneComes()
	{
		RaceScene.Race race = Chase();
		Assert.Equal(750f, GameStateManager.activeAICar.transform.position.z);
		Assert.Equal(PoliceState.IDLE, GameStateManager.policeState);
		UnityHost.Run(5.5f);
		Assert.Equal(PoliceState.ACTIVE, GameStateManager.policeState);
		Assert.True(GameStateManager.activeAIMover.getPosZ() > 750);

		GameObject body = GameObject.FindGameObjectWithTag("body");
		float timeLeft = float.Parse(race.Label("Value_TimeLeft"), System.Globalization.CultureInfo.InvariantCulture);
		for (int hit = 0; hit < 10 && GameStateManager.policeState != PoliceState.DEAD; hit++)
		{
			race.car.setSpeed(GameStateManager.activeAIMover.getSpeed() + 40);
			float between = (race.car.getPosX() + GameStateManager.activeAIMover.getPosX()) / 2;
			RaceScene.Touch(body, Trigger(hit % 2 == 0 ? "left_trigger" : "back_trigger"));
			if (hit == 0)
			{
				Assert.Equal(5.7f * between, GameObject.Find("WowText_1").transform.localPosition.x, 2);
				Assert.True(race.Find<UISlider>("Slider_Suspect_Health").value < 1);
				Assert.EndsWith("%", race.Label("Label_Suspect_Health_Percent"));
			}
			UnityHost.Run(0.3f);
		}
		Assert.Equal(PoliceState.DEAD, GameStateManager.policeState);
		Assert.True(float.Parse(race.Label("Value_TimeLeft"), System.Globalization.CultureInfo.InvariantCulture) > timeLeft + 10);

		CarMover first = GameStateManager.activeAIMover;
		UnityHost.Run(4.5f);
		Assert.NotSame(first, GameStateManager.activeAIMover);
		Assert.Equal(2, GameStateManager.curAINo);
		Assert.Equal(PoliceState.ACTIVE, GameStateManager.policeState);
		Assert.True(GameStateManager.activeAIMover.getPosZ() > race.car.getPosZ() + 900);
		Assert.True(GameObject.Find("Sprite_AICar1").activeSelf);
		Assert.Null(GameObject.Find("Sprite_AICar0"));
		Assert.Equal("100%", race.Label("Label_Suspect_Health_Percent"));
		UnityHost.Run(2f);
		Assert.NotEmpty(race.sound.audioPoliceRadio.oneShots);
	}

	[Fact]
	public void ASuspectTooFarAheadEndsTheRunAndThePolicePanelsPay()
	{
		RaceScene.Race race = Chase();
		Prime31.PlayGameServices.canSignIn = true;
		Prime31.PlayGameServices.authenticate();
		UnityHost.Run(5.5f);
		GameStateManager.activeAIMover.setPosZ(Camera.main.transform.position.z + 78 + 14.5f * 201);
		UnityHost.Step();
		Assert.Equal(GameState.FINISHED, GameStateManager.gameState);
		Scenes.Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("Panel_Buttons"));
		UnityHost.Run(8f);
		Assert.Equal("0", race.Label("Value_Neutralized_Suspects"));
		Assert.Equal("", race.Label("Value_Earned_No_Crash_Bonus"));
		Assert.Equal(int.Parse(race.Label("Value_Total")), SaveGameManager.getTotalMoney());
		Assert.Equal(float.Parse(race.Label("Label_FINAL_SCORE")), SaveGameManager.getBestPoliceChaseScore());
		Assert.Equal(0, Prime31.PlayGameServices.events["EVENT_ID_SUSPECTS_NEUTRALIZED"]);
		Assert.False(Prime31.PlayGameServices.events.ContainsKey("EVENT_ID_TIME_TRIAL_PLAYED"));
	}
}
