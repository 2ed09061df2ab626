// The game's scenes, built in code from the game's own components as the editor's scene files would
// hold them. Objects are named after the fields that hold them; art and sound are blank
// placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Holds Register's flag until Splash runs, because the registered scene builders take no
    /// arguments.
    /// </summary>
    static bool clearData;

    /// <summary>
    /// Registers one builder for each scene index from 0 to 5. GameHost.Launch calls this before
    /// loading scene 0, so Splash is the first builder to run.
    /// </summary>
    public static void Register(bool clearDataOnStart)
    {
        clearData = clearDataOnStart;
        Engine.RegisterScene(0, Splash);
        Engine.RegisterScene(1, Garage);
        Engine.RegisterScene(2, ModeSelection);
        Engine.RegisterScene(3, EnvSelection);
        Engine.RegisterScene(4, Loading);
        Engine.RegisterScene(5, Race);
    }

    /// <summary>
    /// SetActive runs even when active is the default true. A null parent leaves the object without
    /// a parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The text defaults to empty, so the label's line in the screen print shows only its name and
    /// a colon.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Click's action is what the host's click command runs once it finds this object by name.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action action, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<Click>().Action = action;
        return go;
    }

    /// <summary>
    /// Made with a RectTransform so that the host's screen print reports its width. It takes no
    /// active flag, and it dereferences parent, so parent can't be null.
    /// </summary>
    static GameObject Bar(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        return go;
    }

    static void Sounds(GameObject go, int count)
    {
        for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
    }

    static void Splash()
    {
        GameObject singleton = Make("Singleton");
        singleton.AddComponent<AudioListener>();
        singleton.AddComponent<AudioSource>();
        // The clear-data flag reaches the Singleton here in scene 0, the only place in these
        // builders where it is read.
        singleton.AddComponent<Singleton>().isClearDataOnStart = clearData;
        Make("Advertisment").AddComponent<Advertisment>();
        Make("UnityAdsManager").AddComponent<UnityAdsManager>();
        Make("SplashScreenManager").AddComponent<SplashScreenManager>();
    }

    static void Garage()
    {
        GameObject sound = Make("SoundMenuManager");
        Sounds(sound, 6);
        SoundMenuManager sounds = sound.AddComponent<SoundMenuManager>();

        GameObject menuObj = Make("MenuManager");
        Sounds(menuObj, 1);
        MenuManager menu = menuObj.AddComponent<MenuManager>();
        // Each garage button also plays the click sound.
        Func<string, GameObject, Action, GameObject> button = (name, parent, action) =>
            Button(name, parent, () => { sounds.ButtonClickSound(); action(); });

        GameObject turntable = Make("Turntable");
        turntable.AddComponent<Rotate>();
        menu.PlayerCarsList = new GameObject[CarProperties.NumberOfCars];
        for (int i = 0; i < CarProperties.NumberOfCars; i++)
        {
            // Cars are made inactive on the turntable in CarValues order, so PlayerCarsList[i]
            // matches car i.
            GameObject car = Make(CarProperties.CarValues[i].Name, turntable, false);
            GameObject body = Make("Body", car);
            body.AddComponent<MeshRenderer>();
            car.AddComponent<Customization>().BodyMesh = body;
            menu.PlayerCarsList[i] = car;
        }

        GameObject camera = Make("GarageCamera");
        camera.transform.position = new Vector3(0, 3, -8);
        camera.transform.rotation = Quaternion.Euler(20, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        GarageCamera garageCamera = camera.AddComponent<GarageCamera>();
        TouchCameraVer2 orbit = camera.AddComponent<TouchCameraVer2>();
        orbit.target = turntable.transform;
        orbit.yMinLimit = 5;
        orbit.yMaxLimit = 60;

        // The click sound runs first, then PlayButtonClicked, then the camera move for play.
        menu.PlayButton = button("PlayButton", null, () => { menu.PlayButtonClicked(); garageCamera.SetCameraAfterPlay(); });
        menu.TitleImage = Make("TitleImage");
        menu.TitleImage.AddComponent<Animator>();
        menu.PrivacyButton = button("PrivacyButton", null, menu.PrivacyPolicyClicked);
        menu.SoundObj = button("SoundObj", null, menu.SwitchGameSound);
        menu.SoundText = Label("SoundText", menu.SoundObj);
        menu.GameControlsObj = button("GameControlsObj", null, menu.SwitchGameControls);
        menu.ControlsText = Label("ControlsText", menu.GameControlsObj, "Tilt\nControls");

        // GarageUi starts as a hidden object without a parent, so every control under it is out of
        // reach of click commands until it is activated.
        GameObject garage = menu.GarageUi = Make("GarageUi", null, false);
        menu.TotalCoinBalanceText = Label("TotalCoinBalanceText", garage);
        menu.CarName = Label("CarName", garage);
        menu.LeftArrow = button("LeftArrow", garage, menu.LeftArrowPressed);
        menu.RightArrow = button("RightArrow", garage, menu.RightArrowPressed);
        menu.CarCostObj = button("CarCostObj", garage, menu.CarPurchaseMade);
        menu.CarCostText = Label("CarCostText", menu.CarCostObj);
        menu.UpgradeButton = button("UpgradeButton", garage, menu.UpgradesPressed);
        menu.CustomizeButton = button("CustomizeButton", garage, menu.CustomizePressed);
        menu.NextButton = button("NextButton", garage, menu.NextButtonPressed);
        button("BackButton", garage, menu.BackButtonClicked);

        AttributesManager attributes = Make("AttributesManager").AddComponent<AttributesManager>();
        GameObject bars = Make("Attributes", garage);
        // Each attribute gets a plain bar and a green bar, all under Attributes inside the garage
        // UI. Each bar prints its width on the screen once the UI is shown.
        attributes.MaxSpeedBar = Bar("MaxSpeedBar", bars);
        attributes.GreenMaxSpeedBar = Bar("GreenMaxSpeedBar", bars);
        attributes.AccelerationBar = Bar("AccelerationBar", bars);
        attributes.GreenAccelerationBar = Bar("GreenAccelerationBar", bars);
        attributes.HandlingBar = Bar("HandlingBar", bars);
        attributes.GreenHandlingBar = Bar("GreenHandlingBar", bars);
        attributes.BrakingBar = Bar("BrakingBar", bars);
        attributes.GreenBrakingBar = Bar("GreenBrakingBar", bars);

        menu.UpgradeList = Make("UpgradeList", garage);
        menu.UpgradeStagesText = new Text[4];
        menu.UpgradeCostText = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // A fresh copy on each pass is needed because the lambda would otherwise capture the
            // single loop variable, and every upgrade button would pass 4.
            int index = i;
            GameObject upgrade = button("Upgrade" + i, menu.UpgradeList, () => menu.SelectedUpgrade(index));
            menu.UpgradeStagesText[i] = Label("UpgradeStage" + i, upgrade);
            menu.UpgradeCostText[i] = Label("UpgradeCost" + i, upgrade);
        }
        menu.CustomizeList = Make("CustomizeList", garage);
        // The eight colour buttons use the same copied-variable pattern, so each one passes its
        // own index from 0 to 7.
        for (int i = 0; i < 8; i++)
        {
            int index = i;
            button("Color" + i, menu.CustomizeList, () => menu.SelectedColor(index));
        }
        menu.CustomizeEffect = Make("CustomizeEffect").AddComponent<ParticleSystem>();
        menu.UpgradeUnlockEffect = Make("UpgradeUnlockEffect").AddComponent<ParticleSystem>();

        // Here the watch button joins the garage UI, the manager is made with no parent, and the
        // button plays the click sound.
        RewardedVideo(garage, null, sounds);
    }

    /// <summary>The watch-video button under parent and the reward text beside the manager.</summary>
    static void RewardedVideo(GameObject parent, GameObject textParent, SoundMenuManager sounds)
    {
        // A null textParent leaves the manager without a parent. The reward text always hangs
        // under the manager.
        GameObject manager = Make("RewardedVideoManager", textParent);
        RewardedVideoManager videos = manager.AddComponent<RewardedVideoManager>();
        // sounds may be null, as it is on the result screen; then only the video request runs.
        videos.WatchVideoButton = Button("WatchVideoButton", parent, () =>
        {
            if (sounds != null) sounds.ButtonClickSound();
            videos.WatchVideoButtonPressed();
        });
        videos.MoneyTextObj = Label("MoneyTextObj", manager).gameObject;
    }

    static void ModeSelection()
    {
        ModeSelectionManager modes = Make("ModeSelectionManager").AddComponent<ModeSelectionManager>();
        // The modes are numbered 1, 2 and 3, and each best score label is a child of its button.
        modes.OneWayText = Label("OneWayText", Button("OneWay", null, () => modes.ModeSelected(1)), "Best Score: 0");
        modes.TwoWayText = Label("TwoWayText", Button("TwoWay", null, () => modes.ModeSelected(2)), "Best Score: 0");
        modes.TimerText = Label("TimerText", Button("Timer", null, () => modes.ModeSelected(3)), "Best Score: 0");
        Button("Back", null, modes.BackPressed);
    }

    static void EnvSelection()
    {
        GameObject managerObj = Make("EnvSelectionManager");
        Sounds(managerObj, 2);
        EnvSelectionManager tracks = managerObj.AddComponent<EnvSelectionManager>();
        tracks.TotalBalanceText = Label("TotalBalanceText", null);
        // Track numbers are Countryside 0, Desert 1 and Night 2, the order of the race scene's
        // track list.
        GameObject desert = Button("Desert", null, () => tracks.ModeSelected(1));
        GameObject night = Button("Night", null, () => tracks.ModeSelected(2));
        Button("Countryside", null, () => tracks.ModeSelected(0));
        // Only Desert and Night get buy buttons and locks. Buy slot 0 passes 1 and slot 1 passes
        // 2, so the slot index plus one is the track number.
        tracks.CurrencyButtons = new[] { Button("DesertBuy", desert, () => tracks.CurrencyButtonClicked(1)), Button("NightBuy", night, () => tracks.CurrencyButtonClicked(2)) };
        tracks.DesertCostText = Label("DesertCostText", tracks.CurrencyButtons[0]);
        tracks.CityNightCostText = Label("CityNightCostText", tracks.CurrencyButtons[1]);
        tracks.Locks = new[] { Label("DesertLock", desert, "LOCKED").gameObject, Label("NightLock", night, "LOCKED").gameObject };
        Button("Back", null, tracks.BackPressed);
    }

    static void Loading()
    {
        Make("LoadinscreenManager").AddComponent<LoadinscreenManager>();
        Label("Loading", null, "LOADING...");
    }
}
