using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Clean
{
	/// <summary>
	/// The "ads" scene: its AdsManager boots the ad SDKs, then loads the menu.
	/// </summary>
	AdsManager Ads (string zone = "zone")
	{
		AdsManager ads = new GameObject ("Ads").AddComponent<AdsManager> ();
		ads.chartboostPrefab = new GameObject ("ChartboostPrefab");
		ads.UnityadsGameId = "123";
		ads.bundleVersion = "1.0";
		ads.AdcolonyAppId = "app";
		ads.AdcolonyZone = zone;
		ads.nextLevelName = "menu";
		// This frame runs Awake and Start, so the manager boots the SDKs and loads "menu" before
		// the helper returns.
		Engine.Frame ();
		return ads;
	}

	[Fact]
	public void FirstAdsManagerBootsAndStaysAndACopyDestroysItself ()
	{
		AdsManager ads = Ads ();
		Assert.Same (ads, AdsManager.Instance);
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.True (ads && Advertisement.IsReady () && AdColony.IsVideoAvailable ("zone"));
		// Loading destroys each root object not kept by DontDestroyOnLoad, so the first manager
		// lives on while the second boot meets it.
		Application.LoadLevel ("ads");
		AdsManager copy = Ads ();
		Assert.False ((bool) copy);
		Assert.True (ads);
		Assert.Same (ads, AdsManager.Instance);
		// Exactly one object named Chartboost exists after both boots.
		Assert.Single (Engine.objects, go => go.name == "Chartboost");
	}

	[Fact]
	public void AdsShowOnlyWhereTheirFlagIsOn ()
	{
		AdsManager ads = Ads ();
		ads.ShowAds (Location.MainMenu);
		ads.ShowAds (Location.Garage);
		ads.ShowAds (Location.Quit);
		// With every flag off, no location writes anything.
		Assert.Equal ("", log.ToString ());
		ads.adsInMainMenu = ads.adsInGarage = ads.adsInPreview = ads.adsAtPause = ads.adsAtMissionEnd = ads.adsAtQuit = true;
		ads.ShowAds (Location.MainMenu);
		Assert.Equal (1, Lines ("AdColony: video in zone"));
		foreach (Location location in new[] { Location.Garage, Location.Loading, Location.Pause, Location.MissionEnd }) {
			ads.ShowAds (location);
		}
		Assert.Equal (4, Lines ("Chartboost: interstitial"));
		ads.ShowAds (Location.Quit);
		Assert.Equal (1, Lines ("Unity Ads: ad"));
		// 2.4 s are 120 frames and no quit has come yet; 10 more frames bring it, so the delayed
		// quit lands between 2.4 s and 2.6 s after the call.
		Engine.Run (2.4f);
		Assert.Equal (0, Lines ("Application: quit"));
		Engine.Run (0.2f);
		Assert.Equal (1, Lines ("Application: quit"));
	}

	[Fact]
	public void MainMenuAdFallsBackToChartboostWithoutVideo ()
	{
		// An empty zone makes the stub's IsVideoAvailable false.
		AdsManager ads = Ads ("");
		ads.adsInMainMenu = true;
		ads.ShowAds (Location.MainMenu);
		Assert.Equal (0, Lines ("AdColony"));
		Assert.Equal (1, Lines ("Chartboost: interstitial"));
	}

	[Fact]
	public void EscapeLeavesExceptFor60sAfterMoreGames ()
	{
		AdsManager ads = Ads ();
		GameObject menu = new GameObject ("Menu");
		menu.AddComponent<ExitByEscBtn> ();
		menu.AddComponent<MainMenuController> ().OnBtnMore ();
		Assert.True (ads.isMoreGames);
		Assert.Equal (1, Lines ("Unity Ads: ad"));
		Assert.Equal (1, Lines ("Chartboost: more apps"));
		Engine.Press (KeyCode.Escape);
		// Escape pressed within the 60 seconds after More Games leaves the level as it is.
		Engine.Run (59);
		Assert.Equal ("menu", Application.loadedLevelName);
		// At 60.1 s the flag has cleared, and the next Escape, within 5 frames, loads "ads".
		Engine.Run (1.1f);
		Assert.False (ads.isMoreGames);
		Engine.Press (KeyCode.Escape);
		Engine.Run (0.1f);
		Assert.Equal ("ads", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonsLoadTheirLevelsAndRateOpensTheStore ()
	{
		MainMenuController menu = new GameObject ("Menu").AddComponent<MainMenuController> ();
		menu.playLevel = "play";
		menu.garageLevel = "garage";
		menu.exitLevel = "ads";
		menu.OnBtnPlay ();
		Assert.Equal ("play", Application.loadedLevelName);
		menu.OnBtnGarage ();
		Assert.Equal ("garage", Application.loadedLevelName);
		menu.OnBtnExit ();
		Assert.Equal ("ads", Application.loadedLevelName);
		menu.bundleIdentifier = "com.racing";
		menu.OnBtnRate ();
		Assert.Equal (1, Lines ("Application: open https://play.google.com/store/apps/details?id=com.racing"));
	}

	[Fact]
	public void RateWithoutIdAndMoreWithoutAdsOpenNothing ()
	{
		MainMenuController menu = new GameObject ("Menu").AddComponent<MainMenuController> ();
		menu.bundleIdentifier = "";
		menu.OnBtnRate ();
		menu.OnBtnMore ();
		// With no AdsManager after the reset, More writes nothing, so this single line comes from
		// Rate.
		Assert.Equal ("Google Play Game Link not defined\n", log.ToString ());
	}

	SelectLevelController Select ()
	{
		SelectLevelController select = new GameObject ("Select").AddComponent<SelectLevelController> ();
		// The buttons start at x 200 and -200.
		select.buttons = new[] { Button (200), Button (-200) };
		select.levelNames = new[] { "level1", "level2" };
		select.loadingLbl = new GameObject ("Loading");
		select.loadingLbl.SetActive (false);
		select.selectLevelLbl = new GameObject ("SelectLevel");
		select.Lock = new GameObject ("Lock");
		Engine.Frame ();
		return select;
	}

	GameObject Button (float x)
	{
		GameObject button = new GameObject ("Button");
		button.AddComponent<Button> ();
		button.transform.localPosition = new Vector3 (x, 0, 0);
		return button;
	}

	[Fact]
	public void LevelButtonSlidesToTheCentreThenLoadsItsLevel ()
	{
		SelectLevelController select = Select ();
		// Without Level0Complete the lock shows and the second button can't be pressed.
		Assert.True (select.Lock.activeSelf);
		Assert.False (select.buttons [1].GetComponent<Button> ().interactable);
		select.OnLevelBtn (0);
		// Choosing a level hides the other button and the lock.
		Assert.False (select.buttons [1].activeSelf || select.Lock.activeSelf);
		Engine.Run (1);
		// After one second, 50 frames, the chosen button's x has gone from 200 to between 99 and
		// 103.
		Assert.InRange (select.buttons [0].transform.localPosition.x, 99, 103);
		Assert.False (select.loadingLbl.activeSelf);
		// By 2.1 s the loading label shows, the title hides and "level1" is loaded.
		Engine.Run (1.1f);
		Assert.True (select.loadingLbl.activeSelf);
		Assert.False (select.selectLevelLbl.activeSelf);
		Assert.Equal ("level1", Application.loadedLevelName);
	}

	[Fact]
	public void SecondLevelUnlocksAfterTheFirstAndBadIndexLogs ()
	{
		PlayerPrefs.SetInt ("Level0Complete", 1);
		SelectLevelController select = Select ();
		Assert.False (select.Lock.activeSelf);
		Assert.True (select.buttons [1].GetComponent<Button> ().interactable);
		// Index 2 is past the two levels, so an error is logged and the buttons stay as they were.
		select.OnLevelBtn (2);
		Assert.Equal (1, Lines ("Error: Index for level not correct"));
		Assert.True (select.buttons [0].activeSelf);
	}
}
