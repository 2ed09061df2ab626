/*
 * Drives the title, garage, mode, track and ad screens through the GameTest host. Clicks, waits
 * and touches are sent as text commands, and the tests check the rendered screen text, the
 * captured console output and the saved prefs. Most tests start with ToGarage, which relaunches on
 * the test's prefs file, waits out the title and presses Play. Tests that call Launch or ToGarage
 * a second time on the same file show what persisted. Ad outcomes are steered through static
 * switches on MobileAds and Advertisement (FailLoads, NoFill, NextResult) before the game asks for
 * an ad.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J1_LaunchMakesTheSingletonShowsAnInterstitialAndOpensTheGarage()
    {
        // Launch runs a first start on the fresh prefs file, so the defaults can be read at once:
        // 2500 coins and -1 for the sixth car's colour entry.
        Launch();
        Assert.Equal(2500, Coins);
        Assert.Equal(-1, PlayerPrefsX.GetIntArray("ColorID")[5]);
        // The interstitial must appear between 5.9 and 6.2 seconds after launch, and by then the
        // garage scene (1) is loaded with the Play button on screen.
        Do("wait 5.9");
        Assert.DoesNotContain("ad: interstitial shown", Output.ToString());
        Do("wait 0.3");
        Assert.Contains("ad: interstitial shown", Output.ToString());
        Assert.Equal(1, Engine.LoadedScene);
        Assert.True(Advertisement.isReady());
        Assert.Contains("[PlayButton]", Screen());
    }

    [Fact]
    public void J2_ArrowsBrowseTheSixCars()
    {
        // BLADE, the first car, has no left arrow. ROYALE, not yet bought, shows its 25000 cost
        // and hides Next, Upgrade and Customize.
        ToGarage();
        string screen = Screen();
        Assert.Contains("CarName: BLADE", screen);
        Assert.DoesNotContain("[LeftArrow]", screen);
        Assert.Contains("[NextButton]", screen);
        Assert.Contains("MaxSpeedBar width 35", screen);
        Do("click RightArrow");
        screen = Screen();
        Assert.Contains("CarName: ROYALE", screen);
        Assert.Contains("[LeftArrow]", screen);
        Assert.Contains("CarCostText: 25000", screen);
        Assert.Contains("MaxSpeedBar width 48", screen);
        Assert.DoesNotContain("[NextButton]", screen);
        Assert.DoesNotContain("[UpgradeButton]", screen);
        Assert.DoesNotContain("[CustomizeButton]", screen);
        // From ROYALE, four clicks reach SHARK, the sixth car, and the fifth click must not go
        // past it. With the right arrow gone, one click left lands on BEAST.
        Do("click RightArrow", "click RightArrow", "click RightArrow", "click RightArrow", "click RightArrow");
        Assert.Contains("CarName: SHARK", Screen());
        Assert.DoesNotContain("[RightArrow]", Screen());
        Do("click LeftArrow");
        Assert.Contains("CarName: BEAST", Screen());
    }

    [Fact]
    public void J3_BuyingACarTakesTheCoinsAndSavesIt()
    {
        ToGarage();
        // 30000 - 25000 leaves 5000. The car's Cost entry becomes -1, the same mark the first car
        // has in the defaults, and the cost button gives way to Next.
        Singleton.SingletonRef.UpdateTotalCoinBalance(30000);
        Do("click RightArrow", "click CarCostObj");
        Assert.Equal(5000, Coins);
        Assert.Equal(-1, PlayerPrefsX.GetIntArray("Cost")[1]);
        string screen = Screen();
        Assert.Contains("TotalCoinBalanceText: 5000", screen);
        Assert.Contains("[NextButton]", screen);
        Assert.DoesNotContain("[CarCostObj]", screen);
    }

    [Fact]
    public void TooFewCoinsBuyNoCar()
    {
        // With the default 2500 coins the 25000 car stays unbought, so the coins, the stored cost
        // and the cost button are unchanged.
        ToGarage();
        Do("click RightArrow", "click CarCostObj");
        Assert.Equal(2500, Coins);
        Assert.Equal(25000, PlayerPrefsX.GetIntArray("Cost")[1]);
        Assert.Contains("[CarCostObj]", Screen());
    }

    [Fact]
    public void J4_UpgradesTakeTheirCostRaiseTheLevelAndSaveIt()
    {
        // At stage 0 the four upgrades, in click order, cost 1000, 1500, 1500 and 1200, which
        // leaves 100000 - 5200 = 94800. The green bar shows the width the next stage would give:
        // 45 before, then 55 once 45 is the main bar.
        ToGarage();
        Singleton.SingletonRef.UpdateTotalCoinBalance(100000);
        Do("click UpgradeButton");
        string screen = Screen();
        Assert.Contains("UpgradeStage0: Stage: 0", screen);
        Assert.Contains("UpgradeCost0: 1000", screen);
        Assert.Contains("GreenMaxSpeedBar width 45", screen);
        Do("click Upgrade0", "click Upgrade1", "click Upgrade2", "click Upgrade3");
        Assert.Equal(100000 - 1000 - 1500 - 1500 - 1200, Coins);
        screen = Screen();
        for (int i = 0; i < 4; i++) Assert.Contains("UpgradeStage" + i + ": Stage: 1", screen);
        Assert.Contains("MaxSpeedBar width 45", screen);
        Assert.Contains("GreenMaxSpeedBar width 55", screen);
        Assert.Contains("AccelerationBar width 52", screen);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("SpeedMaxLevel")[0]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("AccelerationLevel")[0]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("HandlingLevel")[0]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("BrakingLevel")[0]);
    }

    [Fact]
    public void UpgradesStopAtLevelFiveShowingMaxAndTooFewCoinsChangeNothing()
    {
        // Six clicks on the first upgrade spend 5000 in all and stop at level 5. The sixth click,
        // at MAX, takes nothing, the cost then reads -- and no green bar is shown.
        ToGarage();
        Singleton.SingletonRef.UpdateTotalCoinBalance(10000);
        Do("click UpgradeButton");
        for (int i = 0; i < 6; i++) Do("click Upgrade0");
        Assert.Equal(5000, Coins);
        Assert.Equal(5, PlayerPrefsX.GetIntArray("SpeedMaxLevel")[0]);
        string screen = Screen();
        Assert.Contains("UpgradeStage0: Stage: MAX", screen);
        Assert.Contains("UpgradeCost0: --", screen);
        Assert.DoesNotContain("GreenMaxSpeedBar", screen);

        // 1000 coins are below the 1500 that the second upgrade costs at stage 0 (see the previous
        // test), so its stage and the balance stay put.
        Singleton.SingletonRef.UpdateTotalCoinBalance(1000);
        Do("click Upgrade1");
        Assert.Equal(1000, Coins);
        Assert.Contains("UpgradeStage1: Stage: 0", Screen());
    }

    [Fact]
    public void J5_PaintIsAppliedSavedAndAppliedAgainAfterARelaunch()
    {
        ToGarage();
        // Color3 sets the blue channel of the first child's material to 1 and stores 3 as car 0's
        // ColorID. ToGarage then relaunches on the same file, and the colour must match after the
        // reload.
        Do("click CustomizeButton");
        Assert.Contains("[Color7]", Screen());
        Do("click Color3");
        Color painted = Named("BLADE").transform.GetChild(0).GetComponent<MeshRenderer>().material.color;
        Assert.Equal(1f, painted.b);
        Assert.Equal(3, PlayerPrefsX.GetIntArray("ColorID")[0]);
        ToGarage();
        Assert.Equal(painted, Named("BLADE").transform.GetChild(0).GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void J6_TitleScreenPlayBackSoundControlsAndPrivacy()
    {
        // Play hides the title and starts the camera move through Animator bools, and Back swaps
        // the two buttons again.
        Launch();
        Do("wait 7", "click PlayButton");
        Assert.Contains("[BackButton]", Screen());
        Assert.DoesNotContain("[PlayButton]", Screen());
        Assert.True(Named("TitleImage").GetComponent<Animator>().GetBool("HideTitle"));
        Assert.True(Named("GarageCamera").GetComponent<Animator>().GetBool("CameraMove"));
        Do("click BackButton");
        Assert.Contains("[PlayButton]", Screen());
        Assert.DoesNotContain("[BackButton]", Screen());

        // The sound switch disables the AudioListener and AudioSource on the Singleton object and
        // saves 0. A second click enables them again.
        Do("click SoundObj");
        Assert.Contains("SoundText: Sound OFF", Screen());
        Assert.False(Singleton.SingletonRef.GetComponent<AudioListener>().enabled);
        Assert.False(Singleton.SingletonRef.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
        Do("click SoundObj");
        Assert.True(Singleton.SingletonRef.GetComponent<AudioListener>().enabled);

        // The controls switch saves 1 and names directional controls. The URL the privacy button
        // opens is checked in the captured output.
        Do("click GameControlsObj");
        Assert.Contains("ControlsText: Directional Controls", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("GameControls"));
        Do("click PrivacyButton");
        Assert.Contains("open URL: https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit", Output.ToString());
    }

    [Fact]
    public void J7_GarageCameraDriftsOrbitsByDragAndTheTurntableSpins()
    {
        // Left alone for a second, the camera's yaw grows and the turntable turns.
        ToGarage();
        Transform camera = Named("GarageCamera").transform;
        Transform turntable = Named("Turntable").transform;
        Quaternion spin = turntable.rotation;
        float yaw = camera.eulerAngles.y;
        Do("wait 1");
        Assert.True(camera.eulerAngles.y > yaw);
        Assert.NotEqual(spin, turntable.rotation);

        // A drag of 5 pixels to the left is made, and the yaw is sampled after the move, before
        // the release.
        Do("touch began 600 300", "touch moved 595 300");
        yaw = camera.eulerAngles.y;
        Do("touch none", "wait 0.5");
        // Adding 540, taking % 360 and subtracting 180 wraps the change into -180..180, so a yaw
        // that goes from 350 to 10 counts as +20, not -340. Half a second after release the drag
        // must have lowered the yaw by 5 to 30 degrees.
        Assert.InRange((camera.eulerAngles.y - yaw + 540) % 360 - 180, -30f, -5f);
    }

    [Fact]
    public void J8_RewardedVideoButtonAppearsWhenReadyAndPays200()
    {
        // Both ad networks are made to fail before Play, so one second later there is no rewarded
        // video to offer.
        Launch();
        MobileAds.FailLoads = true;
        Advertisement.NoFill = true;
        Do("wait 7", "click PlayButton", "wait 1");
        Assert.DoesNotContain("[WatchVideoButton]", Screen());
        // Once loads succeed again, a retry must load a video within 25 seconds. Watching it pays
        // 200 (2500 to 2700) and hides the button, which is back 3.5 seconds later once the
        // message has gone.
        MobileAds.FailLoads = false;
        Do("wait 25");
        Assert.Contains("[WatchVideoButton]", Screen());
        Do("click WatchVideoButton", "wait 0.1");
        Assert.Contains("ad: rewarded video shown", Output.ToString());
        Assert.Equal(2700, Coins);
        Assert.Contains("MoneyTextObj: Congratulations!!   Coins Rewarded : 200", Screen());
        Assert.DoesNotContain("[WatchVideoButton]", Screen());
        Do("wait 3.5");
        Assert.Contains("[WatchVideoButton]", Screen());
        Assert.DoesNotContain("MoneyTextObj", Screen());

        // The launch scene loaded again adds no second ad manager, so a video still pays once.
        Application.LoadLevel(0);
        Do("wait 7", "click PlayButton", "click WatchVideoButton", "wait 0.1");
        Assert.Equal(2900, Coins);
    }

    [Fact]
    public void J9_ModePickShowsBestScoresAndSavesTheMode()
    {
        // 1234.4 shows as 1234. Timer stores mode 3 and opens scene 3, OneWay stores mode 1, and
        // two Backs from there return to the garage.
        ToGarage();
        Singleton.SingletonRef.SetBestTwoWayScore(1234.4f);
        Do("click NextButton");
        Assert.Equal(2, Engine.LoadedScene);
        string screen = Screen();
        Assert.Contains("TwoWayText: Best Score: 1234", screen);
        Assert.Contains("OneWayText: Best Score: 0", screen);
        Do("click Timer");
        Assert.Equal(3, Singleton.SingletonRef.GameModeSelected);
        Assert.Equal(3, Engine.LoadedScene);
        Do("click Back");
        Assert.Equal(2, Engine.LoadedScene);
        Do("click OneWay");
        Assert.Equal(1, Singleton.SingletonRef.GameModeSelected);
        Do("click Back", "click Back");
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void J10_BuyingATrackUnlocksItSavesTheBalanceAndOpensTheRace()
    {
        ToGarage();
        // Desert costs 40000, so 50000 leaves 10000. The lock and buy button go, the unlock is
        // saved as 1, and picking Desert records environment 1 and opens race scene 5.
        Singleton.SingletonRef.UpdateTotalCoinBalance(50000);
        Do("click NextButton", "click TwoWay");
        string screen = Screen();
        Assert.Contains("DesertCostText: 40000", screen);
        Assert.Contains("CityNightCostText: 80000", screen);
        Assert.Contains("DesertLock: LOCKED", screen);
        Do("click DesertBuy");
        screen = Screen();
        Assert.Contains("TotalBalanceText: 10000", screen);
        Assert.DoesNotContain("DesertLock", screen);
        Assert.DoesNotContain("[DesertBuy]", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("DesertEnvUnLocked"));
        Do("click Desert");
        Assert.Equal(5, Engine.LoadedScene);
        Assert.Equal(1, Singleton.SingletonRef.EnviornmentSelected);

        // A relaunch on the same file must keep the reduced balance and the unlock.
        Launch();
        Assert.Equal(10000, Singleton.SingletonRef.GetTotalCoinBalance());
        Assert.Equal(1, Singleton.SingletonRef.isDesertEnvUnlocked());
    }

    [Fact]
    public void LockedTracksCantBeRacedNorBoughtWithTooFewCoins()
    {
        ToGarage();
        // With 2500 coins Night can be neither bought nor entered, and Desert, still locked, does
        // not start a race, so the scene stays 3. Countryside, open from the start, loads race
        // scene 5.
        Do("click NextButton", "click OneWay", "click Night", "click NightBuy", "click Desert");
        Assert.Equal(3, Engine.LoadedScene);
        Assert.Equal(2500, Coins);
        Assert.Contains("NightLock: LOCKED", Screen());
        Do("click Countryside");
        Assert.Equal(5, Engine.LoadedScene);
    }

    [Fact]
    public void J20_AdManagersBannerInterstitialReloadAndTheEngineService()
    {
        // ShowBannerAd returns true on each call after RequestBanner, and HideBanner is seen in
        // the output.
        ToGarage();
        Advertisment ads = Advertisment.AdvertismentManagerRef;
        ads.RequestBanner();
        Assert.True(ads.ShowBannerAd());
        Assert.Contains("ad: banner shown", Output.ToString());
        Assert.True(ads.ShowBannerAd());
        ads.HideBanner();
        Assert.Contains("ad: banner hidden", Output.ToString());

        // A failing request leaves no interstitial after a second. Once loads succeed, one must be
        // loaded within 0.1 seconds and be shown.
        MobileAds.FailLoads = true;
        ads.RequestInterstitial();
        Do("wait 1");
        Assert.False(ads.isInterstitialLoaded());
        MobileAds.FailLoads = false;
        Do("wait 0.1");
        Assert.True(ads.ShowInterstitialAd());
        // Two closes are expected by now: the launch interstitial's and this one's.
        Do("wait 0.1");
        // Each shown interstitial stays until the player closes it.
        Assert.Equal(2, Output.ToString().Split("ad: interstitial closed").Length - 1);

        // In the garage the engine's ad service shows its interstitial video.
        UnityAdsManager.UnityAdsManagerRef.ShowIntertialAds();
        Do("wait 0.1");
        Assert.Contains("ad: engine ad service video shown", Output.ToString());
    }

    [Fact]
    public void EngineServiceRewardsOnlyAFinishedVideo()
    {
        // Only a Finished result pays: a Skipped video leaves 2500, and a Finished one adds 200.
        ToGarage();
        Advertisement.NextResult = ShowResult.Skipped;
        UnityAdsManager.UnityAdsManagerRef.ShowRewardedVideos();
        Assert.Equal(2500, Coins);
        Advertisement.NextResult = ShowResult.Finished;
        UnityAdsManager.UnityAdsManagerRef.ShowRewardedVideos();
        Assert.Equal(2700, Coins);
    }

    [Fact]
    public void FailedRewardedLoadsAreRetriedUntilTheTenthFailure()
    {
        // 30 seconds of failures followed by 25 seconds of success must still end with a loaded
        // video. After 235 seconds of failures the retries have stopped, so even 60 seconds of
        // working loads leave nothing loaded.
        Launch();
        MobileAds.FailLoads = true;
        Do("wait 30");
        MobileAds.FailLoads = false;
        Do("wait 25");
        Assert.True(Advertisment.AdvertismentManagerRef.isRewardedAdLoaded());

        Launch();
        MobileAds.FailLoads = true;
        Do("wait 235");
        MobileAds.FailLoads = false;
        Do("wait 60");
        Assert.False(Advertisment.AdvertismentManagerRef.isRewardedAdLoaded());
    }

    [Fact]
    public void J22_SavedProgressSurvivesARelaunchAndTheClearSwitchWipesIt()
    {
        // One session buys ROYALE, raises its first upgrade, paints it, turns sound off, switches
        // controls, buys Desert and sets a one-way best.
        ToGarage();
        Singleton.SingletonRef.UpdateTotalCoinBalance(100000);
        Do("click RightArrow", "click CarCostObj", "click UpgradeButton", "click Upgrade0", "click CustomizeButton", "click Color2",
            "click BackButton", "click SoundObj", "click GameControlsObj", "click PlayButton", "click NextButton", "click TwoWay", "click DesertBuy");
        Singleton.SingletonRef.SetBestOneWayScore(321);

        // After the relaunch ROYALE is shown again and the balance is 100000 - 25000 - 1500 -
        // 40000 = 33500. Its first upgrade reads stage 2 because car 1's default speed level is
        // already 1 (the default array is 0,1,1,0,1,1).
        ToGarage();
        string screen = Screen();
        Assert.Contains("CarName: ROYALE", screen);
        Assert.Contains("TotalCoinBalanceText: " + (100000 - 25000 - 1500 - 40000), screen);
        Assert.Contains("[NextButton]", screen);
        Do("click UpgradeButton");
        Assert.Contains("UpgradeStage0: Stage: 2", Screen());
        Assert.Equal(2, Singleton.SingletonRef.GetColorID(1));
        Assert.Equal(0, Singleton.SingletonRef.GetGameSound());
        Assert.Equal(1, Singleton.SingletonRef.GetGameControls());
        Assert.Equal(1, Singleton.SingletonRef.isDesertEnvUnlocked());
        Assert.Equal(321f, Singleton.SingletonRef.GetBestOneWayScore());

        // With clearDataOnStart the launch is back to first-launch defaults: 2500 coins, 25000 for
        // car 1, Desert locked and no one-way best.
        Launch(clearDataOnStart: true);
        Assert.Equal(2500, Singleton.SingletonRef.GetTotalCoinBalance());
        Assert.Equal(25000, Singleton.SingletonRef.GetCost(1));
        Assert.Equal(0, Singleton.SingletonRef.isDesertEnvUnlocked());
        Assert.Equal(0f, Singleton.SingletonRef.GetBestOneWayScore());
    }
}
