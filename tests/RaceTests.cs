/*
 * Plays races through the host and checks driving, traffic, scoring, the timer, pause and results
 * by reading GameManager, the player car and HUD texts between commands. ToRace reaches a
 * Countryside race in the chosen mode. Tests then wait out the countdown before holding pedals
 * with down and up on HUD images, or steering with tilt. DriveFast reaches 100,
 * CrashOnTheWrongSide ends a run against oncoming traffic, PutTrafficAhead forces a hit, and Shown
 * reads a HUD timer. Some tests set GameManager fields or call OnTriggerEnter directly to force a
 * case without driving for it.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Both are read anew on each use, since a respawn puts a new player car in place, as the dash
    /// test checks.
    /// </summary>
    static GameManager Game { get { return GameManager.GameManagerRef; } }
    static SimpleCarController Player { get { return Game.GetPlayerCarScript(); } }

    /// <summary>Holds the accelerator from the end of the countdown until the car is at 100 or more.</summary>
    void DriveFast()
    {
        // Four seconds cover the countdown, whose GO shows by about 2.6 seconds, and 25 seconds of
        // held throttle must reach 100.
        Do("wait 4", "down AccelerationImage", "wait 25");
        Assert.True(Player.GetCurrentCarSpeed() >= 100);
    }

    /// <summary>Steers onto the wrong side until the car hits oncoming traffic.</summary>
    void CrashOnTheWrongSide()
    {
        Do("tilt -1");
        // At most 600 steps of 0.1 seconds, a minute of game time, so a car that never crashes
        // fails the assert instead of hanging the test.
        for (int i = 0; i < 600 && !Game.isCarCollided; i++) Do("wait 0.1");
        Assert.True(Game.isCarCollided);
    }

    /// <summary>The seconds a HUD timer text shows.</summary>
    static float Shown(UnityEngine.UI.Text text)
    {
        // The seconds are on the text's second line. The invariant culture reads a dot as the
        // decimal mark on any machine.
        return float.Parse(text.text.Split('\n')[1], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Moves a traffic car of the given direction into the player's lane, just ahead of it.</summary>
    void PutTrafficAhead(int direction)
    {
        // A car already dashed is skipped. The chosen one is placed at the player's x, at height 0
        // and 3.5 units ahead, and the 0.05-second wait lets the game register the hit.
        AiCar car = All<AiCar>().Find(c => c.CarStatus.direction == direction && !c.CarStatus.Am_i_Dashed);
        Assert.NotNull(car);
        Vector3 position = Player.transform.position;
        car.transform.position = new Vector3(position.x, 0, position.z + 3.5f);
        Do("wait 0.05");
    }

    [Fact]
    public void J11_RaceStartsOnTheChosenTrackWithTheChosenCarThenTheCountdown()
    {
        // The second upgrade and colour 5 are bought before the race, then only Countryside must
        // be active and the player must be a BLADE clone. Its allowable force must be (110 + 2) /
        // 1.5, about 74.667, to three places.
        ToGarage();
        Singleton.SingletonRef.UpdateTotalCoinBalance(10000);
        Do("click UpgradeButton", "click Upgrade1", "click CustomizeButton", "click Color5", "click NextButton", "click TwoWay", "click Countryside");
        Assert.Equal(5, Engine.LoadedScene);
        Assert.True(Named("Countryside").activeSelf);
        Assert.False(Named("Desert").activeSelf);
        Assert.False(Named("Night").activeSelf);
        Assert.Equal("BLADE(Clone)", Player.name);
        Assert.Equal(0.6431373f, Player.transform.GetChild(0).GetComponent<MeshRenderer>().material.color.r, 4);
        Assert.Equal((110 + 2) / 1.5f, Player.GetAllowableForce(), 3);
        Assert.Contains("Ready: READY", Screen());
        Assert.DoesNotContain("SpeedText", Screen());
        // GO shows by 2.6 seconds along with the speed readout, and is gone 0.7 seconds later.
        Do("wait 2.6");
        Assert.Contains("Go: GO!", Screen());
        Assert.Contains("SpeedText: Speed: ", Screen());
        Do("wait 0.7");
        Assert.DoesNotContain("Go: GO!", Screen());
    }

    [Fact]
    public void J12_PedalsGearsBrakeLightSkidSmokeHornAndTilt()
    {
        ToRace();
        // Without the pedal the car reads 26 KMH and the acceleration hint shows. A second of full
        // right tilt leaves the car at x 4 and no further.
        Do("wait 4");
        Assert.Contains("SpeedText: Speed: 26 KMH", Screen());
        Assert.Contains("AccelTutText", Screen());
        Do("tilt 1", "wait 1", "tilt 0");
        Assert.Equal(4f, Player.transform.position.x);
        DriveFast();
        Assert.DoesNotContain("AccelTutText", Screen());
        Assert.Equal(105, Player.GetAllowableSpeed());
        // Distance is z / 750 to one decimal, so z 1500 shows Distance: 2.0 KM.
        Assert.Contains("SpeedText: Speed: " + Player.GetCurrentCarSpeed() + " KMH", Screen());
        Assert.Contains("DistanceText: Distance: " + (Player.transform.position.z / 750).ToString("F1") + " KM", Screen());

        int speed = Player.GetCurrentCarSpeed();
        // Half a second of braking must shed more than 20 KMH, with the back light at full red,
        // the skid marks on and smoke playing. On release the red falls to 0.5.
        Do("up AccelerationImage", "down LeftBrakeImage", "wait 0.5");
        Assert.True(Player.GetCurrentCarSpeed() < speed - 20);
        Assert.Equal(1f, Player.BackLight.GetComponent<MeshRenderer>().material.color.r);
        Assert.True(Player.SkidMarks[0].activeSelf);
        Assert.True(Player.psSmokeLeft.isPlaying);
        Do("up LeftBrakeImage", "wait 0.1");
        Assert.Equal(0.5f, Player.BackLight.GetComponent<MeshRenderer>().material.color.r, 2);

        // The front lights are on only while the horn is held.
        Do("down Horn");
        Assert.True(Player.FrontLights.activeSelf);
        Do("up Horn");
        Assert.False(Player.FrontLights.activeSelf);
    }

    [Fact]
    public void DirectionalControlsSteerWithTheArrowsWithinTheRoad()
    {
        ToGarage();
        // BackButton returns to the title, where the controls switch turns on directional controls
        // before the race is entered.
        Do("click BackButton", "click GameControlsObj", "click PlayButton", "click NextButton", "click TwoWay", "click Countryside", "wait 4");
        Assert.Contains("[RightArrow]", Screen());
        // A second on the right arrow stops at x 4. A short left press moves the car off that
        // edge, and the car then holds its x once released.
        Do("down RightArrow", "wait 1", "up RightArrow");
        Assert.Equal(4f, Player.transform.position.x);
        Do("down LeftArrow", "wait 0.2", "up LeftArrow");
        float x = Player.transform.position.x;
        Assert.True(x < 4f);
        Do("wait 0.5");
        Assert.Equal(x, Player.transform.position.x);
    }

    [Fact]
    public void J13_TrafficSpawnsAheadInFourLanesWithOncomingLanesOnTheLeft()
    {
        ToRace();
        // For 20 seconds each lane keeps two cars, and every AI car stays from 15 behind to 150
        // ahead of the player. Lanes 0 and 1 carry direction 2, face -z and sit at x = -3 + 2 ×
        // lane, that is -3 and -1. Lanes 2 and 3 carry direction 1 and face +z.
        Do("wait 4", "down AccelerationImage");
        bool oncoming = false, ahead = false;
        for (int second = 0; second < 20; second++)
        {
            Do("wait 1");
            float playerZ = Player.transform.position.z;
            foreach (GameObject[] lane in new[] { TrafficManager.LaneOneCars, TrafficManager.LaneTwoCars, TrafficManager.LaneThreeCars, TrafficManager.LaneFourCars })
                Assert.Equal(2, lane.Length);
            foreach (AiCar car in All<AiCar>())
            {
                float relative = car.transform.position.z - playerZ;
                Assert.InRange(relative, -15f, 150f);
                if (car.CarStatus.LaneNumber < 2)
                {
                    oncoming = true;
                    Assert.Equal(2, car.CarStatus.direction);
                    Assert.True(car.transform.forward.z < 0);
                    Assert.Equal(-3 + 2 * car.CarStatus.LaneNumber, car.transform.position.x);
                }
                else
                {
                    ahead = true;
                    Assert.Equal(1, car.CarStatus.direction);
                    Assert.True(car.transform.forward.z > 0);
                }
            }
        }
        Assert.True(oncoming && ahead);
    }

    [Fact]
    public void J14_TrackSlicesMoveAheadAndHideBehind()
    {
        ToRace();
        // The slice active at the start must be hidden once the player passes z 520, leaving one
        // other slice active, placed at z 500.
        EnviornmentManager track = Named("Countryside").GetComponent<EnviornmentManager>();
        GameObject first = System.Array.Find(track.EnviornmentPrefabs, s => s.activeSelf);
        Do("wait 4", "down AccelerationImage");
        while (Player.transform.position.z < 520) Do("wait 0.5");
        GameObject[] shown = System.Array.FindAll(track.EnviornmentPrefabs, s => s.activeSelf);
        Assert.Single(shown);
        Assert.NotEqual(first, shown[0]);
        Assert.Equal(500f, shown[0].transform.position.z);
    }

    [Fact]
    public void J15_CloseOvertakesAndHighSpeedScoreWithHudPopUps()
    {
        ToRace();
        // Reaching 100 must include at least one close overtake. The score must top 0.25 × 50 × 25
        // = 312.5, and the high-speed timer must gain about a second per second.
        DriveFast();
        Assert.True(Game.CloseOvertakes >= 1);
        Assert.Contains("OvertakeScore: +", Screen());
        Assert.True(Game.Score > 0.25f * 50 * 25);
        Assert.Contains("HighSpeedText: HIGH SPEED: ", Screen());
        float high = Shown(HudController.HudObj.HighSpeedText);
        Do("wait 1");
        Assert.InRange(Shown(HudController.HudObj.HighSpeedText) - high, 0.9f, 1.1f);
    }

    [Fact]
    public void OvertakesScoreOnlyAt100WithCombosUpTo700ThatRestartAfterAGap()
    {
        ToRace();
        // The trigger, tagged as the AI score collider, is fed straight to OnTriggerEnter. Below
        // 100 KMH it counts nothing.
        Collider passed = new GameObject("ScoreTrigger") { tag = "AiScoreCollision" }.AddComponent<BoxCollider>();
        Do("wait 4");
        Player.OnTriggerEnter(passed);
        Assert.Equal(0, Game.CloseOvertakes);
        DriveFast();
        // The road is cleared, so that only these overtakes count.
        Named("TrafficManager").GetComponent<TrafficManager>().enabled = false;
        foreach (AiCar car in All<AiCar>()) Object.DestroyImmediate(car.gameObject);
        // The 4.5-second wait lets any combo from the drive lapse, and the count is taken after
        // it.
        Do("wait 4.5");
        int passedBefore = Game.CloseOvertakes;
        // Passes one second apart score min(i, 7) × 100: 100, 200 and so on up to 700, then 700
        // again for the eighth, with the combo at x8.
        for (int i = 1; i <= 8; i++)
        {
            float score = Game.Score;
            Player.OnTriggerEnter(passed);
            Assert.Equal("+" + System.Math.Min(i, 7) * 100, HudController.HudObj.OvertakeScore.text);
            Assert.Equal(score + System.Math.Min(i, 7) * 100, Game.Score);
            Do("wait 1");
        }
        Assert.Contains("Combo_Text: COMBO:  x8", Screen());
        // After a 4-second gap the combo starts over at +100, and all nine passes add to the
        // close-overtake count.
        Do("wait 4");
        Player.OnTriggerEnter(passed);
        Assert.Equal("+100", HudController.HudObj.OvertakeScore.text);
        Assert.Equal(passedBefore + 9, Game.CloseOvertakes);
    }

    [Fact]
    public void OnlyTheWrongLaneTimePastTheFirstSecondIsScored()
    {
        ToRace();
        // Half a second on the wrong side and back scores nothing, since the first second there is
        // not counted.
        Do("wait 4", "down AccelerationImage", "wait 1");
        Do("tilt -1", "wait 0.5", "tilt 1", "wait 0.3", "tilt 0");
        Assert.Equal(0f, Game.OppositeDirections);
        // While the car stays over, the wrong-lane timer gains about a second per second. After
        // crossing back the total must be 1.8 to 2.3, roughly the three seconds spent over less
        // the unscored first one.
        Do("tilt -1", "wait 2");
        float wrong = Shown(HudController.HudObj.OppositeDirectionTimeText);
        Do("wait 1");
        Assert.InRange(Shown(HudController.HudObj.OppositeDirectionTimeText) - wrong, 0.9f, 1.1f);
        Do("tilt 1", "wait 0.3", "tilt 0");
        Assert.InRange(Game.OppositeDirections, 1.8f, 2.3f);
        Assert.DoesNotContain("WRONG LANE", Screen());
    }

    [Fact]
    public void J16_CrashEndsTheRunWithTheCameraDriftingOnAndTheHudOff()
    {
        ToRace();
        // After the crash the explosion shows and the car stays at its z. The main camera moves
        // more than 1 unit on in a second, and the HUD object is hidden.
        DriveFast();
        CrashOnTheWrongSide();
        Assert.True(Player.ExplosionEffect.activeSelf);
        Transform camera = Named("MainCamera").transform;
        float z = camera.position.z, carZ = Player.transform.position.z;
        Do("wait 1");
        Assert.True(camera.position.z > z + 1);
        Assert.Equal(carZ, Player.transform.position.z);
        Assert.False(Named("HudController").activeSelf);
    }

    [Fact]
    public void ASlowSameDirectionHitDashesAndRespawnsAFastOneCrashes()
    {
        ToRace();
        // Five seconds of throttle then two of coasting leave 27 to 74 KMH. At that speed a
        // same-direction car put ahead causes no crash: the car blinks and holds its z for 1.9
        // seconds, with the traffic count between 0 and 8. By 2.1 seconds a new player car
        // replaces it at that z, to one decimal.
        Do("wait 4", "down AccelerationImage", "wait 5", "up AccelerationImage", "wait 2");
        Assert.InRange(Player.GetCurrentCarSpeed(), 27, 74);
        SimpleCarController dashed = Player;
        PutTrafficAhead(1);
        Assert.False(Game.isCarCollided);
        Assert.True(dashed.GetComponent<Animator>().GetBool("Blink"));
        float z = dashed.transform.position.z;
        Do("wait 1.9");
        Assert.Equal(z, dashed.transform.position.z);
        Assert.InRange(TrafficManager.TotalLanesCarCount, 0, 8);
        Do("wait 0.2");
        Assert.NotEqual(dashed, Player);
        Assert.Equal(z, Player.transform.position.z, 1);

        // At 75 KMH or more the same hit is a crash with the explosion. No wrong-lane time is
        // counted, since the car never left its side.
        Do("down AccelerationImage", "wait 16");
        Assert.True(Player.GetCurrentCarSpeed() >= 75);
        PutTrafficAhead(1);
        Assert.True(Game.isCarCollided);
        Assert.True(Player.ExplosionEffect.activeSelf);
        Assert.Equal(0f, Game.OppositeDirections);
    }

    [Fact]
    public void J17_TimerModeCountsDownAndEndsTheRun()
    {
        // In a two-way race the timer still reads 20 after three seconds, while in timer mode it
        // already shows 19.x. The timer run is still going after 193 seconds and over by 203, when
        // the result screen shows.
        ToRace();
        Do("wait 3");
        Assert.Equal(20f, Game.GetTimerValue());
        ToRace("Timer");
        Do("wait 3");
        Assert.Contains("TimerText: Time: 19.", Screen());
        Do("wait 190");
        Assert.False(Game.IsTimerRunsOut());
        Do("wait 10");
        Assert.True(Game.IsTimerRunsOut());
        Assert.True(Game.ResultScreenObj.activeSelf);
    }

    [Fact]
    public void J18_PauseStopsTheCarAndTheTimerResumeGoesOnHomeOpensTheGarage()
    {
        ToRace("Timer");
        // While paused, the car's z and the timer stay fixed for 2 seconds. After Resume both move
        // again.
        Do("wait 4", "click PauseButton");
        Assert.Contains("[Resume]", Screen());
        float z = Player.transform.position.z, timer = Game.GetTimerValue();
        Do("wait 2");
        Assert.Equal(z, Player.transform.position.z);
        Assert.Equal(timer, Game.GetTimerValue());
        Do("click Resume", "wait 1");
        Assert.DoesNotContain("[Resume]", Screen());
        Assert.True(Player.transform.position.z > z);
        Assert.True(Game.GetTimerValue() < timer);
        // Home from pause opens the garage scene 1 with the time scale back at 1 and the Back
        // button shown, as after Play, and saves PlayerFirstTime as 1.
        Do("click PauseButton", "click Home");
        Assert.Equal(1, Engine.LoadedScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[BackButton]", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerFirstTime"));
    }

    [Fact]
    public void J19_ResultScreenPaysTheRewardsShowsRowsInTurnAndRestarts()
    {
        ToRace();
        DriveFast();
        // The loop waits for the result screen, where the score shows rounded to whole points
        // while the reward rows are still hidden.
        CrashOnTheWrongSide();
        while (!Game.isShowResultScreen) Do("wait 0.1");
        Assert.Contains("YourScore: Your Score : " + Game.Score.ToString("F0"), Screen());
        Assert.DoesNotContain("TotalRewardText", Screen());
        // Three seconds later Restart and the rows show and the two-way best is saved. The four
        // rows, parsed as integers, add up to the total, which is paid onto the 2500 coins. The
        // output then holds two interstitials, the launch one and the result one.
        Do("wait 3");
        string screen = Screen();
        Assert.Contains("[Restart]", screen);
        Assert.Contains("NewYourScore", screen);
        Assert.Equal(Game.Score, PlayerPrefs.GetFloat("BestScoreTwoWay"));
        int total = 0;
        foreach (string row in new[] { "DistanceRewardText", "OverTakeRewardText", "HighSpeedRewardText", "WorngLaneRewardText" })
            total += int.Parse(Named(row).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("TotalRewardText: " + total, screen);
        Assert.Equal(2500 + total, Coins);
        Assert.Equal(2, Output.ToString().Split("ad: interstitial shown").Length - 1);

        Assert.Contains("[WatchVideoButton]", screen);
        // The result screen's video pays 200 more, and its button is gone within a second. Restart
        // reloads scene 5 with the score back at 0.
        Do("click WatchVideoButton");
        Assert.Equal(2700 + total, Coins);
        Do("wait 1");
        Assert.DoesNotContain("[WatchVideoButton]", Screen());
        Do("click Restart");
        Assert.Equal(5, Engine.LoadedScene);
        Assert.Equal(0f, Game.Score);
    }

    [Fact]
    public void RateUsShowsOnEveryFourthRun()
    {
        ToRace();
        // Setting isCarCollided ends each run without driving. The rating prompt must show only on
        // runs 4 and 8, where Later and then Yes are pressed. Yes opens the store page and saves
        // RateUs as 1.
        for (int run = 1; run <= 8; run++)
        {
            Game.isCarCollided = true;
            Do("wait 4.5");
            Assert.Equal(run % 4 == 0, Screen().Contains("[Later]"));
            if (run == 4) Do("click Later");
            if (run == 8) Do("click Yes");
            Do("click Restart");
        }
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.racinghero", Output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void OneWayRunSavesOnlyItsBestAndPaysNoWrongLaneReward()
    {
        ToRace("OneWay");
        // A one-way run with a set score of 500 and three wrong-lane seconds saves only the
        // one-way best. The wrong-lane value shows - with a reward of 0, and ResultHome opens the
        // garage.
        Do("wait 4");
        Game.Score = 500;
        Game.OppositeDirections = 3;
        Game.isCarCollided = true;
        Do("wait 4.5");
        Assert.Equal(500f, PlayerPrefs.GetFloat("BestScoreOneWay"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("BestScoreTwoWay"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("BestScoreTimerWay"));
        Assert.Contains("WrongLaneValue: -", Screen());
        Assert.Contains("WorngLaneRewardText: 0", Screen());
        Do("click ResultHome");
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void EngineServiceShowsNoInterstitialDuringARace()
    {
        // During a race the engine's ad service shows no interstitial.
        ToRace();
        UnityAdsManager.UnityAdsManagerRef.ShowIntertialAds();
        Do("wait 0.1");
        Assert.DoesNotContain("engine ad service", Output.ToString());
    }

    [Fact]
    public void J21_FpsOverlayInTheRace()
    {
        // The frame-time overlay is absent in the garage and shows in the race, in a form such as
        // GUI: 16.7 ms (60 fps).
        ToGarage();
        Assert.DoesNotContain("GUI:", Screen());
        Do("click NextButton", "click TwoWay", "click Countryside", "wait 1");
        Assert.Matches(@"GUI: \d+\.\d ms \(\d+ fps\)", Screen());
    }
}
