// Ads between games, rewarded videos, Play Games.
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void InterstitialsTakeTurnsAndNoneShowWithRemoveAdsOrWhenTheOrganizerSaysNo()
	{
		Chartboost.hasFill = true;
		InterstitialAd.hasFill = true;
		Scenes.Boot();
		for (int race = 1; race <= 2; race++)
		{
			Scenes.OpenMenu();
			Assert.Equal(race, Chartboost.shown.Count);
			Assert.Equal(race - 1, InterstitialAd.shown.Count);
			RaceScene.Race game = RaceTests.Begin(GameMode.TIME_ATTACK);
			UnityHost.Run(100f, 0.05f);
			UnityHost.Run(6f);
			Assert.Equal(race, InterstitialAd.shown.Count);
			Assert.Equal(0f, Globals.timesGamePlayedAfterAd);
			game.hud.mainMenuPressed();
		}

		AdOrganizer.canShowAds = false;
		Globals.timesGamePlayedAfterAd = 2;
		MyPopupAdsManager.showInterstitial();
		Assert.Equal(2f, Globals.timesGamePlayedAfterAd);
		AdOrganizer.canShowAds = true;
		Globals.hasRemoveAds = true;
		MyPopupAdsManager.showInterstitial();
		Assert.Equal(2, Chartboost.shown.Count);
		Assert.Equal(2, InterstitialAd.shown.Count);
	}

	[Fact]
	public void VideosAlternateNetworksAndTheFinishPaysTheScenesManager()
	{
		Scenes.Boot();
		AdColony.videoAvailable = true;
		Advertisement.ready = true;
		ShopManager shop;
		Scenes.OpenGameMode(out shop);
		FreeStuffManager freeStuff = GameObject.Find("FreeStuffManager").GetComponent<FreeStuffManager>();
		MyVideoAdManager.curVideoAd = 0;
		freeStuff.watchVideoButtonPressed();
		freeStuff.watchVideoButtonPressed();
		Assert.Single(AdColony.shown);
		Assert.Single(Advertisement.shown);

		Advertisement.EndAd(ShowResult.Finished);
		Assert.Equal(500, SaveGameManager.getTotalMoney());
		Advertisement.EndAd(ShowResult.Skipped);
		AdColony.EndVideo(false);
		Assert.Equal(500, SaveGameManager.getTotalMoney());
	}

	[Fact]
	public void WithNoVideoNothingIsShown()
	{
		Scenes.Boot();
		ShopManager shop;
		Scenes.OpenGameMode(out shop);
		FreeStuffManager freeStuff = GameObject.Find("FreeStuffManager").GetComponent<FreeStuffManager>();
		Assert.False(freeStuff.watchButton.isEnabled);
		Assert.False(MyVideoAdManager.isAdAvailable());
		UnityHost.Run(3.5f);
		Assert.False(freeStuff.watchButton.isEnabled);
		AdColony.videoAvailable = true;
		UnityHost.Run(3f);
		Assert.True(freeStuff.watchButton.isEnabled);
		Assert.Empty(AdColony.shown);
	}

	[Fact]
	public void SignInEventsScoresQuestsAndRewards()
	{
		Scenes.Boot();
		Assert.False(SecureSaveGameManager.getWillAuthGoogle());

		PlayGameServices.canSignIn = true;
		PlayGameServices.authenticate();
		UnityHost.Step();
		Assert.True(SecureSaveGameManager.getWillAuthGoogle());
		MyGameCenterManagerGlobal.postScore(30000);
		MyGameCenterManagerGlobal.scoreAchievements(30000);
		Assert.Equal(30000, PlayGameServices.scores[0].Value);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_SCORE_10000", "ACHIEVEMENT_ID_SCORE_25000" }, PlayGameServices.achievements);

		// a time trial on snow posts what the race counted
		SaveGameManager.saveAccelerationMode("AUTO");
		GameStateManager.gameMode = GameMode.TIME_ATTACK;
		GameStateManager.selectedLevel = Level.SNOW;
		GameStateManager.selectedCarNo = 2;
		RaceScene.Race race = RaceScene.Open();
		UnityHost.Run(3f);
		race.hud.playWow(0, race.car.getSpeed());
		Globals.timesHornUsed += 2;
		UnityHost.Run(100f, 0.05f);
		UnityHost.Run(6f);
		int miles = (int)(float.Parse(race.Label("Value_Miles_Driven")) * 1000);
		Assert.Equal(1, PlayGameServices.events["EVENT_ID_OVERTAKES"]);
		Assert.InRange(PlayGameServices.events["EVENT_ID_DISTANCE_DRIVEN"], miles - 5, miles + 5);
		Assert.Equal(PlayGameServices.events["EVENT_ID_DISTANCE_DRIVEN"], PlayGameServices.events["EVENT_ID_DISTANCE_DRIVEN_SNOWY"]);
		Assert.Equal(1, PlayGameServices.events["EVENT_ID_TIME_TRIAL_PLAYED"]);
		Assert.Equal(2, PlayGameServices.events["EVENT_ID_HORN_USED"]);
		Assert.False(PlayGameServices.events.ContainsKey("EVENT_ID_SUSPECTS_NEUTRALIZED"));

		int money = SaveGameManager.getTotalMoney();
		GPGManager.questClaimedRewardsForQuestMilestoneEvent(new GPGQuestMilestone { rewardData = "1500" });
		GPGManager.questClaimedRewardsForQuestMilestoneEvent(new GPGQuestMilestone { rewardData = "not a number" });
		Assert.Equal(money + 1500, SaveGameManager.getTotalMoney());

		Application.LoadLevel("menu");
		GPGManager.questCompletedEvent(new GPGQuest { questId = "quest1" });
		Assert.Contains("quest quest1", PlayGameServices.shown);
	}
}
