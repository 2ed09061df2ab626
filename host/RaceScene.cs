// Scene 5, the race, built in code like the menu scenes: the player's car templates, traffic, the
// three tracks, the HUD, the pause menu and the result screen. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Wraps a Hold so that the host's down and up commands, which find the object by name, run the
    /// given press and release actions. The Hold is returned so that callers can reach its object.
    /// </summary>
    static Hold Pedal(string name, GameObject parent, System.Action down, System.Action up)
    {
        Hold hold = Make(name, parent).AddComponent<Hold>();
        hold.Down = down;
        hold.Up = up;
        return hold;
    }

    static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// Builds every object of scene 5. Objects made with a null parent have no parent. Those made
    /// inactive are skipped by the host's click lookup and screen print until a script activates
    /// them or their parent.
    /// </summary>
    static void Race()
    {
        GameObject cameraObj = Make("MainCamera");
        cameraObj.transform.position = new Vector3(0, 4, -8);
        cameraObj.transform.rotation = Quaternion.Euler(15, 0, 0);
        cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<AudioListener>();
        // The camera stands 8 behind the origin on z, the same figure that is given here as the
        // controller's relative distance.
        cameraObj.AddComponent<CameraController>().relativeDistance = 8;

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.PlayerCars = new GameObject[CarProperties.NumberOfCars];
        // Index i of PlayerCars and of CarProperties.CarValues describe the same car, because the
        // templates are made in CarValues order.
        for (int i = 0; i < CarProperties.NumberOfCars; i++) game.PlayerCars[i] = PlayerCar(CarProperties.CarValues[i].Name);
        game.PlayerSpawnPosition = Make("PlayerSpawnPosition").transform;
        // Lanes sit at x -3, -1, 1 and 3, so x 1 puts the player in line with lane 2.
        game.PlayerSpawnPosition.position = new Vector3(1, 0, 0);

        HudController hud = Make("HudController").AddComponent<HudController>();
        GameObject hudObj = hud.gameObject;
        hud.TopHudElements = Make("TopHudElements", hudObj);
        hud.SpeedText = Label("SpeedText", hud.TopHudElements);
        hud.DistanceText = Label("DistanceText", hud.TopHudElements);
        hud.ScoreText = Label("ScoreText", hud.TopHudElements);
        Button("PauseButton", hud.TopHudElements, game.PauseButtonClicked);
        hud.TimerObj = Make("TimerObj", hudObj);
        hud.TimerText = Label("TimerText", hud.TimerObj);
        hud.OvertakeScore = Label("OvertakeScore", hudObj);
        hud.TiltControls = Make("TiltControls", hudObj);
        hud.ArrowControls = Make("ArrowControls", hudObj);
        // The arrows live under ArrowControls, so deactivating that object also hides them from
        // the host's down and up lookups.
        Pedal("LeftArrow", hud.ArrowControls, hud.LeftPressed, hud.LeftUnPressed);
        Pedal("RightArrow", hud.ArrowControls, hud.RightPressed, hud.RightUnPressed);
        hud.AccelerationImage = Pedal("AccelerationImage", hudObj, hud.EnableAccelerating, hud.DisableAccelerating).gameObject;
        hud.LeftBrakeImage = Pedal("LeftBrakeImage", hudObj, hud.EnableBraking, hud.DisableBraking).gameObject;
        // Both brake images call the same pair of HUD methods, so holding either one brakes.
        hud.RightBrakeImage = Pedal("RightBrakeImage", hudObj, hud.EnableBraking, hud.DisableBraking).gameObject;
        foreach (GameObject pedal in new[] { hud.AccelerationImage, hud.LeftBrakeImage, hud.RightBrakeImage }) pedal.AddComponent<Image>();
        Pedal("Horn", hudObj, hud.EnableHorn, hud.DisableHorn);
        hud.Combo = Make("Combo", hudObj);
        hud.Combo_Text = Label("Combo_Text", hud.Combo);
        hud.OppositeDirectionTimeObj = Make("OppositeDirectionTimeObj", hudObj);
        hud.OppositeDirectionTimeText = Label("OppositeDirectionTimeText", hud.OppositeDirectionTimeObj);
        hud.HighSpeedObj = Make("HighSpeedObj", hudObj);
        hud.HighSpeedText = Label("HighSpeedText", hud.HighSpeedObj);
        hud.AccelTutText = Label("AccelTutText", hudObj, "Hold to accelerate").gameObject;
        hud.BrakeTutText = Label("BrakeTutText", hudObj, "Hold to brake").gameObject;
        // As inactive objects, the tutorial texts are left out of the host's screen print until
        // the HUD shows them.
        hud.AccelTutText.SetActive(false);
        hud.BrakeTutText.SetActive(false);

        // Hidden with no parent, so Resume and Home can't be found by a click command until this
        // menu is activated.
        game.PauseButtonMenu = Make("PauseButtonMenu", null, false);
        Button("Resume", game.PauseButtonMenu, game.ResumeButtonClicked);
        Button("Home", game.PauseButtonMenu, game.HomeButtonClicked);

        ResultScreen(game, hudObj);
        Traffic();

        EnviornmentActivation tracks = Make("EnviornmentActivation").AddComponent<EnviornmentActivation>();
        // The order gives each track its index: Countryside 0, Desert 1, Night 2. These are the
        // numbers the track selection scene passes to ModeSelected.
        tracks.Enviornments = new[] { Track("Countryside"), Track("Desert"), Track("Night") };

        Countdown countdown = Make("Countdown").AddComponent<Countdown>();
        countdown.CountdownText = new[] { Label("Ready", countdown.gameObject, "READY").gameObject, Label("Go", countdown.gameObject, "GO!").gameObject };
        countdown.CountdownText[0].AddComponent<Animator>();
        countdown.CountdownText[1].AddComponent<Animator>();
        countdown.CountdownText[1].SetActive(false);
        Make("FPSDisplay").AddComponent<FPSDisplay>();
    }

    /// <summary>A car template outside the scene, with every part SimpleCarController drives.</summary>
    static GameObject PlayerCar(string name)
    {
        GameObject car = Make(name);
        car.tag = "Player";
        Sounds(car, 6); // engine, horn, skid, overtake, collision, dashed
        // The Rigidbody and the 2 by 1.5 by 4 box share the root object, so the collider's
        // attachedRigidbody finds the body on its own object without walking up.
        car.AddComponent<Rigidbody>();
        Box(car, new Vector3(2, 1.5f, 4));
        car.AddComponent<Animator>();
        GameObject body = Make("CarUpperBody", car);
        body.AddComponent<MeshRenderer>();
        car.AddComponent<Customization>().BodyMesh = body;
        BlinkAnimationManager blink = car.AddComponent<BlinkAnimationManager>();
        blink.CarObj = body;
        blink.isShowCar = true;
        SimpleCarController controller = car.AddComponent<SimpleCarController>();
        controller.CarUpperBody = body;
        controller.CarWheels = new GameObject[4];
        for (int i = 0; i < 4; i++) controller.CarWheels[i] = Make("Wheel" + i, car);
        // The lights, skid marks and explosion start inactive. The two smoke objects stay active
        // and carry particle systems that are not playing.
        controller.FrontLights = Make("FrontLights", car, false);
        controller.SkidMarks = new[] { Make("SkidMarkLeft", car, false), Make("SkidMarkRight", car, false) };
        controller.psSmokeLeft = Make("SmokeLeft", car).AddComponent<ParticleSystem>();
        controller.psSmokeRight = Make("SmokeRight", car).AddComponent<ParticleSystem>();
        controller.ExplosionEffect = Make("ExplosionEffect", car, false);
        controller.BackLight = Make("BackLight", car);
        controller.BackLight.AddComponent<MeshRenderer>().sharedMaterials[0].color = new Color(0.5f, 0, 0);
        return Engine.Template(car);
    }

    static void ResultScreen(GameManager game, GameObject hud)
    {
        // Hidden with no parent, so none of the result rows, buttons or the rate-us panel can be
        // reached or printed until the screen is shown.
        GameObject screen = game.ResultScreenObj = Make("ResultScreenObj", null, false);
        Sounds(screen, 2);
        ResultScreenManager result = screen.AddComponent<ResultScreenManager>();
        result.HudGameObject = hud;
        // Eight slots, all inactive at first: the loop fills rows 0 to 5, and the Restart and home
        // buttons below fill slots 6 and 7.
        result.ResultObjects = new GameObject[8];
        for (int i = 0; i < 6; i++) result.ResultObjects[i] = Make("ResultRow" + i, screen, false);
        // Each value and reward text sits inside its row, so it shows only once that row's slot is
        // activated. The new best score text hangs straight off the screen instead.
        result.YourScore = Label("YourScore", result.ResultObjects[0]);
        result.NewYourScore = Label("NewYourScore", screen, "NEW BEST SCORE!").gameObject;
        result.DistanceValue = Label("DistanceValue", result.ResultObjects[1]);
        result.DistanceRewardText = Label("DistanceRewardText", result.ResultObjects[1]);
        result.OverTakeValue = Label("OverTakeValue", result.ResultObjects[2]);
        result.OverTakeRewardText = Label("OverTakeRewardText", result.ResultObjects[2]);
        result.HighSpeedValue = Label("HighSpeedValue", result.ResultObjects[3]);
        result.HighSpeedRewardText = Label("HighSpeedRewardText", result.ResultObjects[3]);
        result.WrongLaneValue = Label("WrongLaneValue", result.ResultObjects[4]);
        result.WorngLaneRewardText = Label("WorngLaneRewardText", result.ResultObjects[4]);
        result.TotalRewardText = Label("TotalRewardText", result.ResultObjects[5]);
        result.ResultObjects[6] = Button("Restart", screen, result.RestartClicked, false);
        result.ResultObjects[7] = Button("ResultHome", screen, result.HomePressed, false);
        // The rate-us panel is hidden inside the already hidden screen, so both must be active
        // before Later or Yes can be clicked.
        result.RateUsScreenObj = Make("RateUsScreenObj", screen, false);
        Button("Later", result.RateUsScreenObj, result.LaterClicked);
        Button("Yes", result.RateUsScreenObj, result.YesClicked);
        // The button and the reward manager both go under the result screen. A null sound manager
        // means this button plays no click.
        RewardedVideo(screen, screen, null);
    }

    static void Traffic()
    {
        TrafficManager traffic = Make("TrafficManager").AddComponent<TrafficManager>();
        traffic.PlayerRelativeDistance = 100;
        traffic.transform.position = new Vector3(0, 0, 100);
        traffic.LanesSpwanTransform = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            traffic.LanesSpwanTransform[i] = Make("Lane" + i, traffic.gameObject);
            // Lanes are spaced 2 apart at local x -3, -1, 1 and 3, the same as the car box width
            // of 2.
            traffic.LanesSpwanTransform[i].transform.localPosition = new Vector3(-3 + 2 * i, 0, 0);
        }
        string[] models = { "Sedan", "Hatchback", "Truck" };
        traffic.AiCarsList = new GameObject[models.Length];
        for (int i = 0; i < models.Length; i++)
        {
            GameObject car = Make(models[i]);
            car.tag = "AiCars";
            // Traffic pulls away from a slow car and is caught by a fast one.
            car.AddComponent<AiCar>().CarStatus = new AiCar.Status { force = 250 };
            car.AddComponent<Rigidbody>();
            Box(car, new Vector3(2, 1.5f, 4));
            car.AddComponent<Animator>().enabled = false;
            // Wider than the car, so that passing in the next lane touches it.
            GameObject score = Make("ScoreTrigger", car);
            // The trigger has its own tag, separate from the car's AiCars tag, and no Rigidbody;
            // its attachedRigidbody walks up to the car's body.
            score.tag = "AiScoreCollision";
            Box(score, new Vector3(4, 1.5f, 2));
            traffic.AiCarsList[i] = Engine.Template(car);
        }
    }

    /// <summary>A track: its manager and three slices of its SpawnDistance, placed at z 0 and hidden.</summary>
    static GameObject Track(string name)
    {
        GameObject track = Make(name, null, false);
        EnviornmentManager manager = track.AddComponent<EnviornmentManager>();
        // 500 matches the length of a slice: barriers 500 long, centred at local z 250, cover z 0
        // to 500.
        manager.SpawnDistance = 500;
        manager.EnviornmentPrefabs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slice = manager.EnviornmentPrefabs[i] = Make(name + "Slice" + i, track, false);
            // The start trigger sits near the slice's start at z 5 and the end trigger halfway at
            // z 250. Both are 10 wide, the full gap between the barriers at x -5 and 5.
            GameObject start = Make("EnvStartTrigger", slice);
            start.transform.localPosition = new Vector3(0, 0, 5);
            start.AddComponent<EnvStartTrigger>();
            Box(start, new Vector3(10, 4, 2));
            GameObject end = Make("EnvEndTrigger", slice);
            end.transform.localPosition = new Vector3(0, 0, 250);
            end.AddComponent<EnvEndTrigger>();
            Box(end, new Vector3(10, 4, 2));
            foreach (int side in new[] { -1, 1 })
            {
                // Side -1 gives the left barrier at x -5 and side 1 the right at x 5. Each barrier
                // takes its own name as its tag.
                GameObject barrier = Make(side < 0 ? "LeftBarrier" : "RightBarrier", slice);
                barrier.tag = barrier.name;
                barrier.transform.localPosition = new Vector3(5 * side, 0, 250);
                Box(barrier, new Vector3(1, 2, 500));
            }
        }
        return track;
    }
}
