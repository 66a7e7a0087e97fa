// The main menu, its options, links, language and sound.
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static SoundManager Sound() { return GameObject.Find("SoundManager").GetComponent<SoundManager>(); }

	[Fact]
	public void MenuOpensWithAdsSignInButtonsAndSavedVolumes()
	{
		Chartboost.hasFill = true;
		GoogleMobileAds.Api.InterstitialAd.hasFill = true;
		SaveGameManager.savePlayedOnce(true);
		SaveGameManager.saveSoundVolume(0.4f);
		SaveGameManager.saveMusicVolume(0.6f);
		Scenes.Boot();
		MManager menu = Scenes.OpenMenu();

		Assert.True(menu.buyRemoveAdsButton.activeSelf);
		Assert.Single(Chartboost.shown);
		Assert.True(GoogleMobileAds.Api.BannerView.banners.Exists(b => b.visible));
		Assert.True(menu.googleSignInButton.activeSelf);
		Assert.False(menu.googleSignOutButton.activeSelf);
		Assert.Equal(0.4f, menu.soundSlider.value);
		Assert.Equal(0.6f, menu.musicSlider.value);
	}

	[Fact]
	public void WithRemoveAdsTheButtonIsHiddenAndNoAdShows()
	{
		Chartboost.hasFill = true;
		SecureSaveGameManager.saveHasRemoveAds(true, true);
		Scenes.Boot();
		MManager menu = Scenes.OpenMenu();
		Assert.False(menu.buyRemoveAdsButton.activeSelf);
		Assert.Empty(Chartboost.shown);
		Assert.Empty(GoogleMobileAds.Api.BannerView.banners);
	}

	[Fact]
	public void OptionsChangeVolumesCycleControlsAndSaveOnBack()
	{
		MManager menu = Scenes.OpenMenu();
		GameStateManager.controllerMode = ControllerMode.ANALOG;
		GameStateManager.accelerationMode = AccelerationMode.AUTO;
		menu.optionsPressed();
		Assert.True(menu.optionsDialog.activeSelf);
		Assert.False(menu.menuElements.activeSelf);

		menu.soundSlider.value = 0.3f;
		menu.soundSliderChanged();
		menu.musicSlider.value = 0.5f;
		menu.musicSliderChanged();
		Assert.Equal(0.3f, Sound().audioCrash.volume);
		Assert.Equal(0.375f, GameObject.Find("MenuMusic").audio.volume);

		menu.controlMethodPressed();
		Assert.Equal("TOUCH", menu.controlModeLabel.text);
		menu.controlMethodPressed();
		Assert.Equal(ControllerMode.WHEEL, GameStateManager.controllerMode);
		menu.controlMethodPressed();
		Assert.Equal("TILT", menu.controlModeLabel.text);
		menu.controlMethodPressed();

		menu.optionsBackPressed();
		Assert.True(menu.menuElements.activeSelf);
		Game.Restart();
		Assert.Equal(0.3f, SaveGameManager.getSoundVolume());
		Assert.Equal(0.5f, SaveGameManager.getMusicVolume());
		Assert.Equal("TOUCH", SaveGameManager.getSteeringMode());
		Assert.Equal("AUTO", SaveGameManager.getAccelerationMode());
	}

	[Fact]
	public void PlayGoesToTheGarageAndEscapeOpensAndClosesTheExitDialog()
	{
		MManager menu = Scenes.OpenMenu();
		Scenes.Press(KeyCode.Escape);
		Assert.True(menu.confirmExitDialog.activeSelf);
		Scenes.Press(KeyCode.Escape);
		Assert.False(menu.confirmExitDialog.activeSelf);
		menu.exitPressed();
		menu.exitYesPressed();
		Assert.True(Application.quitCalled);

		menu.playPressed();
		Assert.Equal("carselect_new", GameStateManager.menuToLoad);
		Assert.Equal("menu_loader", Application.loadedLevelName);
	}

	[Fact]
	public void SignInAndOutLeaderboardsAndLinks()
	{
		Scenes.Boot();
		MManager menu = Scenes.OpenMenu();
		menu.scoresPressed();
		UnityHost.Step();
		Assert.Empty(PlayGameServices.shown);
		Assert.False(SecureSaveGameManager.getWillAuthGoogle());

		PlayGameServices.canSignIn = true;
		menu.googleSignInPressed();
		UnityHost.Step();
		Assert.True(menu.googleSignOutButton.activeSelf);
		Assert.True(SecureSaveGameManager.getWillAuthGoogle());
		menu.scoresPressed();
		menu.trophiesPressed();
		Assert.Equal(new[] { "leaderboard LEADERBOARD_ID_HIGH_SCORE", "achievements" }, PlayGameServices.shown);

		menu.googleSignOutPressed();
		Assert.True(menu.googleSignInButton.activeSelf);
		Assert.False(SecureSaveGameManager.getWillAuthGoogle());
		Game.Restart();
		Assert.False(SecureSaveGameManager.getWillAuthGoogle());

		menu.moreAppsPressed();
		Assert.Contains("developer?id=Example+Studio", Application.openedURLs[0]);
		Chartboost.hasFill = true;
		MyChartboostManager.cacheMoreApps();
		menu.moreAppsPressed();
		Assert.Equal(new[] { "moreapps cb_more_apps" }, Chartboost.shown);
		GeneralUtils.SendEmail("hi there & bye");
		Assert.EndsWith("&body=hi%20there%20%26%20bye", Application.openedURLs[1]);
	}

	[Fact]
	public void TheSavedLanguageOrTheMappedSystemLanguageIsUsed()
	{
		Application.language = SystemLanguage.Turkish;
		Scenes.OpenMenu();
		Assert.Equal("Turkish", Localization.language);
		Assert.Equal("Turkish", SaveGameManager.getLanguage());

		Application.language = SystemLanguage.German;
		Scenes.OpenMenu();
		Assert.Equal("Turkish", Localization.language);
		Assert.Equal("LOADING...", LocalizeAtlas.getLoadingLabel());
	}

	[Fact]
	public void AnUnmappedSystemLanguageFallsBackToEnglish()
	{
		Application.language = SystemLanguage.Unknown;
		Localization.language = "Arabic";
		Scenes.OpenMenu();
		Assert.Equal("English", SaveGameManager.getLanguage());
		Assert.Equal("You need 300 more cash.", LocalizeAtlas.getNeedMoreCashLabel(300));
	}

	[Fact]
	public void MenuMusicLoopsAcrossLevelsAndRacesPlayAnotherTrack()
	{
		AudioClip menuClip = UnityHost.AddResource("music/menu1", new AudioClip());
		for (int i = 1; i <= 4; i++) UnityHost.AddResource("music/" + i, new AudioClip { name = "" + i });
		SaveGameManager.savePlayedOnce(true);
		SaveGameManager.saveMusicVolume(0.8f);
		Scenes.OpenMenu();
		AudioSource music = GameObject.Find("MenuMusic").audio;
		Assert.Same(menuClip, music.clip);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(0.6f, music.volume, 3);
		Sound().fadeOutMenuMusic();
		UnityHost.Run(0.6f);
		Assert.Equal(0.005f, music.volume, 3);

		Scenes.OpenMenu();
		Assert.Same(music, GameObject.Find("MenuMusic").audio);

		GameStateManager.lastPlayedMusicNo = 2;
		Application.LoadLevel("lvl6_yeni");
		SoundManager race = Scenes.Sound();
		race.skidSounds = new[] { new AudioClip(), new AudioClip() };
		Scenes.Open(race);
		UnityHost.Run(2f);
		Assert.NotEqual("2", race.audioSourceInGameMusic.clip.name);
		Assert.Equal(0.8f, race.audioSourceInGameMusic.volume, 1);
		race.playAISkidAudio();
		race.playAILaunchSkidAudio();
		Assert.Equal(2, race.audioSkid.oneShots.Count);
	}

	[Fact]
	public void RemoveAdsFromTheMenuIsGrantedOnlyWhenPaid()
	{
		Scenes.Boot();
		MManager menu = Scenes.OpenMenu();
		menu.removeAdsPressed();
		UnityHost.Step();
		Assert.True(menu.buyRemoveAdsButton.activeSelf);
		Assert.False(SecureSaveGameManager.getHasRemoveAds());

		GoogleIAB.willPay = true;
		menu.removeAdsPressed();
		UnityHost.Step();
		Assert.False(menu.buyRemoveAdsButton.activeSelf);
		Assert.True(Globals.hasRemoveAds);
		Game.Restart();
		Assert.True(SecureSaveGameManager.getHasRemoveAds());
	}
}
