// The game's four scenes, built in code from the objects their scripts look up: blank placeholders
// where art would be, the Inspector values as plain data. Prefabs sit under a switched-off holder.
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as plain GameObjects and components. Most objects are found by name or child
/// order, so a builder's creation order matters as much as its names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Gives Host each scene's name, an index from 0 to 3 and the method that builds it. The garage
    /// entry at index 0 is the scene Program loads when no name is given.
    /// </summary>
    public static void Register()
    {
        Host.Register("garage", 0, Garage);
        Host.Register("Home", 1, Home);
        Host.Register("PlayOne", 2, PlayOne);
        Host.Register("PlayTwo", 3, PlayTwo);
    }

    // ---- helpers ----

    static GameObject Go(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        // The tag is set before parenting and activation, so a tag given here holds from the
        // start. Objects left at the default keep "Untagged".
        var g = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root of the scene. Canvas, World, Prefabs,
        // PlayManager and the ad objects are all made this way.
        if (parent != null) g.transform.SetParent(parent.transform);
        // Passing active false only switches this object off. Children made under an inactive
        // parent stay inactive in the hierarchy, which is how everything under Prefabs is kept out
        // of play.
        g.SetActive(active);
        return g;
    }

    static GameObject At(GameObject g, float x, float z)
    {
        // Sets the world position, not the local one, with y always 0, after Go has already
        // parented the object. For example, At(g, 2000, 0) lands at (2000, 0, 0) whatever the
        // parent's position.
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The Text sits on a new child, so a Panel's texts are found in creation order by
        // GetComponentsInChildren<Text>.
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent)
    {
        // The Image is added before the Button, giving every button made here a graphic but no
        // Text child. Buttons therefore never shift the text indices that Panel sets up.
        GameObject g = Go(name, parent);
        g.AddComponent<Image>();
        return g.AddComponent<Button>();
    }

    static Image Img(string name, GameObject parent) { return Go(name, parent).AddComponent<Image>(); }

    static Slider Bar(string name, GameObject parent, float max)
    {
        // The value is set after maxValue, so the bar starts full. Bar(..., 100) gives 100 of 100;
        // the settings sliders get 1 of 1.
        Slider s = Go(name, parent).AddComponent<Slider>();
        s.maxValue = max;
        s.value = max;
        return s;
    }

    /// <summary>A panel with its Text children, then its Button children, in the order the scripts index them.</summary>
    static GameObject Panel(string name, GameObject parent, int texts, int buttons, bool active = true)
    {
        // Texts are named name+"Text"+i and buttons name+"Button"+i. Anything added to the panel
        // later comes after these, so the first texts stay at indices 0 to texts-1.
        GameObject p = Go(name, parent, active: active);
        for (int i = 0; i < texts; i++) Label(name + "Text" + i, p);
        for (int i = 0; i < buttons; i++) Btn(name + "Button" + i, p);
        return p;
    }

    /// <summary>
    /// Calls make once per index in ascending order, so later elements are created after earlier
    /// ones. A count of 0 returns an empty array, not null.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make)
    {
        var list = new T[count];
        for (int i = 0; i < count; i++) list[i] = make(i);
        return list;
    }

    static DOTweenAnimation[] Tweens(GameObject parent, string name, int count)
    {
        // Each animation gets its own child under parent, named name0, name1 and so on. Tweens(t,
        // "HomePage", 2) creates HomePage0 and HomePage1.
        return Many(count, i => Go(name + i, parent).AddComponent<DOTweenAnimation>());
    }

    static DOTweenAnimation Tween(GameObject parent, string name) { return Go(name, parent).AddComponent<DOTweenAnimation>(); }

    /// <summary>
    /// Looks only at direct children and returns the first match by exact name, or null. The scene
    /// builders only look up panels that Begin has already created on the canvas.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        foreach (Transform t in parent.transform)
            if (t.gameObject.name == name) return t.gameObject;
        return null;
    }

    /// <summary>
    /// Gives a Sprite that carries only a name. The fields that take these get distinct,
    /// recognisable values.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    // ---- data ----

    static readonly string[] TruckNames = { "Scania R730", "Volvo FH16", "MAN TGX", "DAF XF", "Iveco Stralis", "Mercedes Actros", "Renault T" };
    /// <summary>
    /// One price per entry of TruckNames, with the same order and the same count of seven as the
    /// trucks Begin builds. The first truck costs 0.
    /// </summary>
    static readonly int[] TruckPrices = { 0, 3000, 6000, 9000, 12000, 15000, 20000 };
    /// <summary>
    /// City order matches city indices 0 to 3 everywhere: spawn points, pick points, job triggers,
    /// Keys rows and missions.
    /// </summary>
    static readonly string[] CityNames = { "RIGA", "BUDAPEST", "MUNSTER", "LISBON" };
    static readonly string[] Companies = { "Baltic Cargo", "Danube Freight", "Westfalen Logistik", "Atlantic Haulage" };
    /// <summary>
    /// One entry per job slot j from 0 to 4 in PlayOne. Each is used as the product, the courier
    /// type and the start of the shipment title.
    /// </summary>
    static readonly string[] Products = { "家具", "钢材", "水果", "汽车零件", "电子产品" };
    /// <summary>
    /// Read as Keys[city, job]. Four rows for the four cities and five columns for the five jobs;
    /// each value is copied into a mission's _keyIndex.
    /// </summary>
    static readonly int[,] Keys = { { 3, 5, 7, 9, 11 }, { 17, 23, 25, 27, 29 }, { 41, 43, 45, 47, 49 }, { 61, 67, 69, 71, 73 } };

    /// <summary>What every scene holds, and the PlayManager and UIAnimation wiring still to come.</summary>
    class Common
    {
        /// <summary>
        /// canvas, world and prefabs are root objects. tweens is a child of the canvas and holds
        /// the DOTweenAnimation objects the wiring creates.
        /// </summary>
        public GameObject canvas, world, prefabs, tweens;
        public GameObject[] trucks, spawns;
        /// <summary>
        /// A closure over Begin's locals. Scene builders add to it with +=, so the multicast
        /// delegate runs Begin's part first and each scene's additions after, in the order they
        /// were added.
        /// </summary>
        public Action<PlayManager, UIAnimation> wire;
    }

    static GameObject Truck(int i, GameObject parent)
    {
        // Every child name starts with the truck's name, so the seven trucks never share child
        // names.
        string n = "Truck" + i;
        // Tagged "Player" and made inactive. Begin builds all seven this way, so none is active
        // when the scene is built.
        GameObject t = Go(n, parent, "Player", false);
        t.AddComponent<Rigidbody>();
        t.AddComponent<RCCCarControllerV2>();
        GameObject body = Go(n + "Body", t);
        // The collider sits on a grandchild tagged "mainTruck", and each of the four wheels below
        // is tagged "WheelObj".
        Go(n + "Collider", body, "mainTruck").AddComponent<BoxCollider>();
        for (int w = 0; w < 4; w++) Go(n + "Wheel" + w, t, "WheelObj").AddComponent<BoxCollider>();
        ManagerOnTruck manager = t.AddComponent<ManagerOnTruck>();
        manager.Driver = Go(n + "Driver", t);
        GameObject trailer = Go(n + "Trailer", t);
        trailer.AddComponent<RCCTruckTrailer>();
        TrailerManager tm = t.AddComponent<TrailerManager>();
        tm.Trailer = trailer;
        // The four load objects and both wheel pairs hang under the trailer rather than the truck.
        // TrailerReset, made below, hangs under the truck itself.
        tm.PlayerLoader = Many(4, k => Go(n + "Load" + k, trailer));
        tm.wheelsActive1 = Many(2, k => Go(n + "WheelsA" + k, trailer));
        tm.wheelsActive2 = Many(2, k => Go(n + "WheelsB" + k, trailer));
        tm.Com1 = Go(n + "Com1", trailer);
        tm.Com2 = Go(n + "Com2", trailer);
        tm.TrailerReset = Go(n + "TrailerReset", t);
        LightManager lights = t.AddComponent<LightManager>();
        // Each side gets a one-element array of Light, not a single Light.
        lights.LightLeft = new[] { Go(n + "LightLeft", t).AddComponent<Light>() };
        lights.LightRight = new[] { Go(n + "LightRight", t).AddComponent<Light>() };
        SoundManager sound = t.AddComponent<SoundManager>();
        sound.Horn = Go(n + "Horn", t).AddComponent<AudioSource>();
        sound.BGMusic = Go(n + "Music", t).AddComponent<AudioSource>();
        return t;
    }

    /// <summary>
    /// The canvas with PlayManager's and UIAnimation's panels, the trucks and the spawn points. With
    /// trucksAsPrefabs they sit under the switched-off holder.
    /// </summary>
    static Common Begin(bool trucksAsPrefabs)
    {
        var c = new Common();
        c.canvas = Go("Canvas");
        c.world = Go("World");
        // Made inactive before anything is parented under it. Trucks built as prefabs and the drop
        // objects made later by PlayOne and PlayTwo are therefore never active in the hierarchy.
        c.prefabs = Go("Prefabs", active: false);
        c.tweens = Go("Tweens", c.canvas);
        GameObject camera = Go("MainCamera", c.world, "MainCamera");
        camera.AddComponent<Camera>();
        // Both camera scripts share the camera object tagged "MainCamera". The wiring hands them
        // to PlayManager as CarSelect and CamManager.
        RCCCarCamera carCamera = camera.AddComponent<RCCCarCamera>();
        RCCCamManager camManager = camera.AddComponent<RCCCamManager>();
        TargetFrameRate fps = Go("FPS", c.canvas).AddComponent<TargetFrameRate>();
        fps.FrameText = fps.gameObject.AddComponent<Text>();
        // The frame-rate Text sits on the same object as the TargetFrameRate script.
        fps.FrameRate = 60;

        GameObject canvas = c.canvas;
        GameObject job = Go("JobPanel", canvas);
        GameObject homeGarage = Go("HomeGarage", canvas), garageMiddle = Go("GarageMiddlePanel", canvas);
        // The top panel gets one Text (ProfileTopPanelText0) before PlayerImage is added, so that
        // label comes first under it.
        GameObject profileTop = Panel("ProfileTopPanel", canvas, 1, 0), profileBottom = Go("ProfileBottomPanel", canvas);
        Text gold = Label("GoldText", profileBottom), version = Label("VersionText", profileBottom);
        Image playerImage = Img("PlayerImage", profileTop);
        GameObject store = Go("StorePanel", canvas), info = Go("InfoPanel", canvas);
        // Four texts first, then six buttons. SettingBack, the three control objects, the sliders
        // and SoundImage are added after, so the wiring's text indices 1 to 3 keep pointing at
        // SettingPanelText1 to Text3.
        GameObject setting = Panel("SettingPanel", canvas, 4, 6);
        GameObject settingBack = Go("SettingBack", setting);
        GameObject steerOn = Go("SteerOn", setting), touchOn = Go("TouchOn", setting), accelOn = Go("AccelerometerOn", setting);
        Slider effect = Bar("EffectSlider", setting, 1), music = Bar("MusicSlider", setting, 1);
        GameObject pause = Panel("PausePanel", canvas, 7, 0);
        GameObject exit = Panel("ExitPanel", canvas, 0, 0);
        GameObject timer = Go("TimerPanel", canvas);
        GameObject miniMap = Go("MiniMap", canvas);
        // A RectTransform is added before bl_MiniMap, so the minimap object has one when its
        // script is attached.
        miniMap.AddComponent<RectTransform>();
        miniMap.AddComponent<bl_MiniMap>();
        GameObject minMapObj = Go("MinMapObj", canvas), mapTransform = Go("MapTransform", minMapObj);
        GameObject play = Go("PlayPanel", canvas);
        Text speed = Label("SpeedText", play), distance = Label("DistanceText", play);
        Slider fuel = Bar("FuelSlider", play, 100), goods = Bar("GoodsDamageSlider", play, 100);
        GameObject headLight = Img("HeadLightUI", play).gameObject, engine = Img("EngineStartUI", play).gameObject, handBrake = Img("HandBrakeUI", play).gameObject;
        // Only the handbrake indicator starts with its Image turned off. The headlight and engine
        // indicators stay visible.
        handBrake.GetComponent<Image>().enabled = false;
        GameObject leftIn = Img("LeftIndicator", play).gameObject, rightIn = Img("RightIndicator", play).gameObject;
        // GBI starts inactive while GFI starts active.
        GameObject gearBack = Go("GearBack", play), gearForward = Go("GearForward", play), gbi = Go("GBI", play, active: false), gfi = Go("GFI", play);
        GameObject passLight = Img("PassLight", play).gameObject;
        // Named Meter1 to Meter5, one-based, while the array is zero-based. meters[0] is Meter1.
        GameObject[] meters = Many(5, i => Go("Meter" + (i + 1), play));
        // Twenty texts, and DoubleClaim is added after them. PlayOne later appends its counters
        // and labels to this panel as well.
        GameObject complete = Panel("CompletePanel", canvas, 20, 0);
        Button doubleClaim = Btn("DoubleClaim", complete);
        GameObject goodsPanel = Panel("GoodsPanel", canvas, 4, 0);
        // The same TimeOutPanel object is handed to both PlayManager and UIAnimation by the wiring
        // below.
        GameObject timeOut = Panel("TimeOutPanel", canvas, 4, 3);
        GameObject profileTruck = Go("TruckPanel", canvas);
        Text nameText = Label("TruckNameText", profileTruck), priceText = Label("TruckPriceText", profileTruck);
        GameObject buy = Go("BuyInGarage", profileTruck), priceButton = Go("PriceTextButton", profileTruck);
        Button drive = Btn("DriveButton", profileTruck);
        GameObject trailerPanel = Go("TrailerPanel", canvas);
        GameObject fine = Go("FinePanel", canvas);
        Text fineText = Label("SpeedFineText", fine), goodsFine = Label("GoodsFineText", fine);
        GameObject goodsInfo = Go("GoodsInfoPanel", canvas);
        Text goodsInfoText = Label("GoodsInfoText", goodsInfo);
        GameObject cityMap = Panel("CityMapPanel", canvas, 4, 0);
        GameObject loading = Go("LoadingScreen", canvas);
        Image loadingFill = Img("LoadingFill", loading);
        Text progress = Label("ProgressText", loading);
        // Created inactive, as are TutorialPanel, NoCoinPromptPanel, the seven IAP prompts and the
        // offer panel. Every other panel made here starts active.
        GameObject quality = Go("QualityPanel", canvas, active: false);
        GameObject tutorial = Go("TutorialPanel", canvas, active: false);
        GameObject[] tuts = Many(5, i => Go("Tutorial" + i, tutorial));
        GameObject noCoin = Panel("NoCoinPromptPanel", canvas, 1, 2, false);
        // Seven prompts are built, but the wiring hands out only indices 0 to 5. IAPSuccesPrompt6
        // exists in the scene with no field pointing at it.
        GameObject[] iap = Many(7, i => Go("IAPSuccesPrompt" + i, canvas, active: false));
        GameObject offerButton = Go("SpacialOfferButton", canvas), offerPanel = Go("SpacialOfferPanel", canvas, active: false);
        GameObject unlockTrucks = Go("UnlockTrucksButton", canvas), unlockJobs = Go("UnlockJobsButton", canvas);
        Button unlockJobs2 = Btn("UnlockJobsButton2", canvas);
        Button[] unlockTrucksButtons = Many(4, i => Btn("UnlockTrucksButton" + (i + 1), canvas));
        Button[] purchase = Many(6, i => Btn("PurchaseButton" + i, store));
        Go("UnityAds").AddComponent<UnityAdsExample>();
        GameObject[] freeMode = Many(2, i => Go("FreeModeObject" + i, c.world));

        // The four spawn points lie 2000 apart along x: 0, 2000, 4000 and 6000. City i's pick
        // point and job trigger in PlayOne sit 40 and 20 past them.
        c.spawns = Many(4, i => At(Go("SpawnPoint" + i, c.world), i * 2000, 0));
        // Every truck is placed at the origin. With trucksAsPrefabs they are parented under the
        // inactive Prefabs holder instead of World.
        c.trucks = Many(7, i => At(Truck(i, trucksAsPrefabs ? c.prefabs : c.world), 0, 0));

        // UIAnimation's own pages
        GameObject modePanel = Panel("ModePanel", canvas, 1, 0, false);
        // Twenty level buttons and twenty lock objects follow the panel's own Text. Level i and
        // LevelLock i share the same index.
        GameObject levelPanel = Panel("LevelPanel", canvas, 1, 0, false);
        Button[] levels = Many(20, i => Btn("Level" + i, levelPanel));
        GameObject[] locks = Many(20, i => Go("LevelLock" + i, levelPanel));
        Text loadLevel = Label("LoadLevelText", canvas);
        GameObject fall = Panel("FallPanel", canvas, 4, 3, false), health = Panel("HealthPanel", canvas, 4, 3, false);
        GameObject worker = Panel("WorkerPanel", canvas, 4, 3, false), levelComplete = Panel("LevelCompletePanel", canvas, 14, 1, false);
        GameObject fuelEmptyPanel = Go("FuelEmptyPanel", canvas, active: false);
        GameObject steps = Go("Steps", canvas);
        // Each step array holds exactly one object. Many is used with a count of 1 to get arrays,
        // and the index it passes is ignored.
        GameObject[] step1 = Many(1, i => Go("Step1", steps)), step2 = Many(1, i => Go("Step2", steps)), step3 = Many(1, i => Go("Step3", steps));
        GameObject hideFinger = Go("HideFingerOnMap", canvas);
        Image soundImage = Img("SoundImage", setting);
        GameObject t = c.tweens;
        DOTweenAnimation fade = Tween(t, "FadePanel"), fadeSetting = Tween(t, "FadeSettingPanel");
        // Only these two pre-built fades have hasOnComplete switched on. The tweens created inside
        // the wiring keep their defaults.
        fade.hasOnComplete = true;
        fadeSetting.hasOnComplete = true;

        // Nothing here runs until Finish invokes wire. The locals captured above are assigned to
        // the components that exist at that moment, and the Tweens and Art calls inside create
        // their objects then.
        c.wire = (pm, ui) =>
        {
            pm.JobPanel = job;
            pm.TimerPanel = timer; pm.MiniMap = miniMap; pm.PlayPanel = play; pm.CompletePanel = complete;
            pm.PausePanel = pause; pm.ExitPanel = exit; pm.SettingPanel = setting; pm.InfoPanel = info;
            pm.StorePanel = store; pm.HomeGarage = homeGarage; pm.GarageMiddlePanel = garageMiddle;
            pm.GoodsPanel = goodsPanel; pm.TimeOutPanel = timeOut; pm.ProfileTopPanel = profileTop;
            pm.ProfileBottomPanel = profileBottom; pm.TruckPanel = profileTruck; pm.TrailerPanel = trailerPanel;
            pm.GearBack = gearBack; pm.GearForward = gearForward; pm.GBI = gbi; pm.GFI = gfi;
            pm.SettingBack = settingBack; pm.FinePanel = fine; pm.GoodsInfoPanel = goodsInfo;
            pm.PassLightOB = passLight; pm.PassLightOn = Art("PassLightOn"); pm.PassLightOff = Art("PassLightOff");
            pm.CityMapPanel = cityMap; pm.LoadingScreen = loading; pm.EffectSlider = effect; pm.MusicSlider = music;
            pm.LeftIn = leftIn; pm.RightIn = rightIn;
            pm.HeadLight_On_UI = headLight; pm.EngineStart_UI = engine; pm.HandBrake_UI = handBrake;
            pm.FuelSlider = fuel; pm.GoodsDamageSlider = goods; pm.MaxHealth = 100; pm.MinDamage = 10;
            pm.SteerOn = steerOn; pm.TouchOn = touchOn; pm.AccelerometerOn = accelOn;
            // Counts active Text components under SettingPanel in hierarchy order, the panel
            // itself included. Index 3 is SettingPanelText3, index 1 is Text1 and index 2 is
            // Text2, so Text0 is left for no field. Adding a Text to the panel or its children
            // before these would move all three.
            pm.SteerText = setting.GetComponentsInChildren<Text>()[3];
            pm.TouchText = setting.GetComponentsInChildren<Text>()[1];
            pm.AccelerometerText = setting.GetComponentsInChildren<Text>()[2];
            pm.ControlColor = Color.green;
            pm.Meter1 = meters[0]; pm.Meter2 = meters[1]; pm.Meter3 = meters[2]; pm.Meter4 = meters[3]; pm.Meter5 = meters[4];
            pm.MinMapObj = minMapObj; pm.MapTransform = mapTransform; pm.VersionText = version; pm.DoubleClaim = doubleClaim;
            pm.PlayerImage = playerImage; pm.PlayerGuestImage = Art("Guest");
            pm.NameText = nameText; pm.PriceText = priceText; pm.DistaceText = distance; pm.SpeedText = speed;
            pm.GoldText = gold; pm.SpeedFineText = fineText; pm.GoodsFineText = goodsFine; pm.GoodsInfoText = goodsInfoText;
            pm.TruckName = TruckNames;
            // PlayManager gets its own copy of the prices, so changes through pm.TruckPrice leave
            // the static array alone for the next scene built. TruckNames and CityNames are passed
            // as the same shared array objects.
            pm.TruckPrice = (int[])TruckPrices.Clone();
            // Built from the static prices, so 3000 becomes "3000". It does not follow later
            // changes to pm.TruckPrice.
            pm.TruckPriceString = Array.ConvertAll(TruckPrices, p => p.ToString());
            pm.InCityLimit = 50; pm.OutCityLimit = 80;
            pm.BuyInGarage = buy; pm.PriceTextButton = priceButton; pm.QualityPanel = quality; pm.DriveButton = drive;
            // SpawnPoint starts as the first city's spawn at x = 0. playerTruck receives all seven
            // trucks in price order.
            pm.SpawnPoints = c.spawns; pm.SpawnPoint = c.spawns[0]; pm.playerTruck = c.trucks;
            pm.TutorialPanel = tutorial; pm.StartTut = tuts[0]; pm.AcceleratorTut = tuts[1]; pm.TrailerTut = tuts[2];
            pm.MapTut = tuts[3]; pm.NewTut = tuts[4];
            pm.CurCityName = CityNames;
            pm.SpacialOfferButton = offerButton; pm.SpacialOfferPanel = offerPanel;
            pm.unclockTrucksButton = unlockTrucks; pm.unclockJobsButton = unlockJobs; pm.unclockJobsButton2 = unlockJobs2;
            pm.unclockTrucksButton1 = unlockTrucksButtons[0]; pm.unclockTrucksButton2 = unlockTrucksButtons[1];
            pm.unclockTrucksButton3 = unlockTrucksButtons[2]; pm.unclockTrucksButton4 = unlockTrucksButtons[3];
            pm.NoCoinPromptPanel = noCoin; pm.IAPSuccesPrompt = iap[0]; pm.IAPSuccesPromptCoin = iap[1];
            pm.IAPSuccesPromptSpacial = iap[2]; pm.IAPSuccesPromptOther = iap[3]; pm.IAPSuccesPromptJobs = iap[4];
            pm.IAPSuccesPromptTrucks = iap[5];
            pm.PurchaseButton = purchase;
            pm.CamManager = camManager; pm.CarSelect = carCamera;
            pm.FreeModeObject = freeMode;

            // FadePanelReverce is created here during wiring, while FadePanel and FadeSettingPanel
            // were made earlier in Begin. All three sit under the Tweens object.
            ui.FadePanel = fade; ui.FadePanelReverce = Tween(t, "FadePanelReverce"); ui.FadeSettingPanel = fadeSetting;
            // HomePage has two elements. The garage scene's later addition to wire replaces
            // element 0, which only works because this assignment runs first.
            ui.Store = Tweens(t, "Store", 1); ui.HomePage = Tweens(t, "HomePage", 2); ui.InfoPanel = Tween(t, "InfoTween");
            ui.SettingsPage = Tweens(t, "SettingsPage", 1); ui.CityMap = Tweens(t, "CityMap", 1); ui.JobPage = Tweens(t, "JobPage", 1);
            // The exit menu tween is added to the ExitPanel object itself rather than under
            // Tweens.
            ui.JobCompletePage = Tweens(t, "JobCompletePage", 1); ui.ExitMenu = new[] { exit.AddComponent<DOTweenAnimation>() };
            ui.ModePage = Tweens(t, "ModePage", 1); ui.LevelPage = Tweens(t, "LevelPage", 1); ui.FallPage = Tweens(t, "FallPage", 1);
            ui.HealthPage = Tweens(t, "HealthPage", 1); ui.TimeOutPage = Tweens(t, "TimeOutPage", 1);
            ui.WorkerPage = Tweens(t, "WorkerPage", 1); ui.CompletePage = Tweens(t, "CompletePage", 1);
            ui.FuelNotify = Tweens(t, "FuelNotify", 1); ui.FuelEmpty = Tweens(t, "FuelEmpty", 1);
            ui.SoundON = Art("SoundOn"); ui.SoundOFF = Art("SoundOff"); ui.SoundImage = soundImage;
            ui.HideFingerOnMap = hideFinger;
            ui.ModePanel = modePanel; ui.LevelPanel = levelPanel; ui.FallPanel = fall; ui.TimeOutPanel = timeOut;
            ui.HealthPanel = health; ui.WorkerPanel = worker; ui.CompletePanel = levelComplete; ui.FuelEmpty_Panel = fuelEmptyPanel;
            // IAPHide is the same array object as PlayManager's PurchaseButton, so both see any
            // change to its elements.
            ui.Step1 = step1; ui.Step2 = step2; ui.Step3 = step3; ui.IAPHide = purchase;
            ui.Level = levels; ui.LevelLock = locks; ui.LoadLevelText = loadLevel;
            ui.LoadingFill = loadingFill; ui.Progress_Text = progress;
        };
        return c;
    }

    /// <summary>UIAnimation and PlayManager come last, so the scene's other scripts start before them.</summary>
    static void Finish(Common c)
    {
        // UIAnimation is added to a new canvas child before PlayManager's object exists. Both are
        // filled in by the single wire call on the next line.
        UIAnimation ui = Go("UIAnimation", c.canvas).AddComponent<UIAnimation>();
        // Every scene builder must call Finish exactly once, after all its own += additions to
        // wire. Additions made afterwards would never run.
        c.wire(Go("PlayManager").AddComponent<PlayManager>(), ui);
    }

    static MapSelection Map(Common c)
    {
        // Map can only run after Begin, because it looks up CityMapPanel on the canvas.
        MapSelection map = Go("MapSelection", c.canvas).AddComponent<MapSelection>();
        map.Selected = Art("Selected");
        map.UnSelected = Art("UnSelected");
        // The four points go under CityMapPanel after its four texts, one per city, in city order.
        map.MapPoint = Many(4, i => Img("MapPoint" + i, Child(c.canvas, "CityMapPanel")));
        return map;
    }

    // ---- scenes ----

    static void Garage()
    {
        // The garage keeps its trucks under World, not under Prefabs.
        Common c = Begin(false);
        GameObject exit = Child(c.canvas, "ExitPanel");
        // The exit ad logic lives on the ExitPanel itself. Its tween goes in a child called
        // ExitTween0, separate from the ExitMenu tween the wiring adds to the same panel.
        RandomSelect random = exit.AddComponent<RandomSelect>();
        // Three candidate images for one ExitAd Image.
        random.ExitAdImage = Many(3, i => Art("ExitAd" + i));
        random.ExitAd = Img("ExitAd", exit);
        random.Logo1 = Go("Logo1", exit);
        random.Logo2 = Go("Logo2", exit);
        random.ExitComponent = Tweens(exit, "ExitTween", 1);
        Go("ChartBoost").AddComponent<ChartBoostOnE>();
        SpleshPrompt splash = Go("Splash").AddComponent<SpleshPrompt>();
        splash.splashScreen = Go("SplashScreen", c.canvas);
        Go("AdMobManager").AddComponent<adMobManager>();
        Go("AdMob").AddComponent<AbMobObject>();
        Map(c);
        // Runs after Begin's wiring, so ui.HomePage already holds two tweens. Element 0 is swapped
        // for a DOTweenAnimation added directly to the HomeGarage panel, and HomePage1 under
        // Tweens stays as element 1.
        c.wire += (pm, ui) => ui.HomePage[0] = Child(c.canvas, "HomeGarage").AddComponent<DOTweenAnimation>();
        Finish(c);
    }

    static void Home()
    {
        // Like the garage, this scene keeps its trucks under World.
        Common c = Begin(false);
        GameObject truckPanel = Child(c.canvas, "TruckPanel");
        GameObject stats = Go("Stats", truckPanel);
        // These four labels come before the stat rows, so they are the first Texts under Stats.
        for (int i = 0; i < 4; i++) Label("StatLabel" + i, stats);
        Image[] bars = new Image[4];
        Text[] values = new Text[4];
        string[] names = { "Power", "Torque", "Grip", "Suspension" };
        // Row i pairs bar i with text i. Power is index 0, Torque 1, Grip 2 and Suspension 3,
        // matching the fields set below.
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Go(names[i] + "Row", stats);
            bars[i] = Img(names[i] + "Bar", row);
            values[i] = Label(names[i] + "BarText", row);
        }
        Button next = Btn("Next", truckPanel), prev = Btn("Prev", truckPanel);
        c.wire += (pm, ui) =>
        {
            ui.PowerBar = bars[0]; ui.TorqueBar = bars[1]; ui.GripBar = bars[2]; ui.SuspensionBar = bars[3];
            ui.PowerBarText = values[0]; ui.TorqueBarText = values[1]; ui.GripBarText = values[2]; ui.SuspensionBarText = values[3];
            ui.Next = next; ui.Prev = prev;
        };
        // Finish runs before TruckConfig is created below. That component is added after
        // PlayManager and UIAnimation rather than before them.
        Finish(c);
        GameObject config = Go("TruckConfig", truckPanel);
        TruckConfig tc = config.AddComponent<TruckConfig>();
        // Six speed bars but five each for pickup and handling.
        tc.speed = Many(6, i => Go("SpeedBar" + i, config));
        tc.pickup = Many(5, i => Go("PickupBar" + i, config));
        tc.handling = Many(5, i => Go("HandlingBar" + i, config));
    }

    static void PlayOne()
    {
        Common c = Begin(false);
        GameObject canvas = c.canvas, world = c.world;

        // the job panel: title, details, city, rows, then the five job buttons at children 4 to 8
        GameObject job = Child(canvas, "JobPanel");
        Label("JobTitle", job);
        GameObject details = Go("JobDetails", job);
        // These four labels are found by tag, not by name: "Destination", "Product", "distance"
        // and "timetex". The tag strings differ in case and form.
        Label("Destination", details).gameObject.tag = "Destination";
        Label("Product", details).gameObject.tag = "Product";
        Label("Distance", details).gameObject.tag = "distance";
        Label("Time", details).gameObject.tag = "timetex";
        Text cityName = Label("CityNameText", job);
        GameObject rows = Go("JobRows", job);
        // Indexed [column][row]: seven columns of five Texts each. Each field set in the wiring
        // gets one column across all five job rows.
        var rowTexts = new Text[7][];
        for (int k = 0; k < 7; k++) rowTexts[k] = new Text[5];
        Image[] trailerImages = new Image[5];
        for (int r = 0; r < 5; r++)
        {
            GameObject row = Go("JobRow" + r, rows);
            // Row r's column k is named JobRow{r}Text{k}. For example, rowTexts[4][2] is
            // JobRow2Text4, which ends up in pm.CourierDest[2].
            for (int k = 0; k < 7; k++) rowTexts[k][r] = Label("JobRow" + r + "Text" + k, row);
            trailerImages[r] = Img("JobRow" + r + "Trailer", row);
        }
        NewGameManager gm = Go("NewGameManager", world).AddComponent<NewGameManager>();
        var missionButtons = new MissionButtonScript[5];
        for (int j = 0; j < 5; j++)
        {
            // Five job buttons appended after JobTitle, JobDetails, CityNameText and JobRows, so
            // they land at children 4 to 8 of the job panel.
            GameObject b = Go("JobButton" + j, job);
            b.AddComponent<Image>();
            b.AddComponent<Button>();
            GameObject frame = Go("JobButton" + j + "Frame", b);
            Text title = Label("JobButton" + j + "Title", frame);
            // The cost label is a child of the title label, not of the frame.
            Text cost = Label("JobButton" + j + "Cost", title.gameObject);
            Go("JobButton" + j + "Icon", b);
            Go("JobButton" + j + "Glow", b);
            Image lockImage = Img("JobButton" + j + "Lock", b);
            MissionButtonScript m = b.AddComponent<MissionButtonScript>();
            m._shipmentTitles = title; m._costs = cost; m.LockImage = lockImage;
            m.Lock = Art("Lock"); m.UnLock = Art("UnLock");
            // Both the index and the number are the button's position j, from 0 to 4.
            m._missionIndex = j; m.missionNumber = j;
            missionButtons[j] = m;
        }
        // Accept and Decline come after the five job buttons, at children 9 and 10.
        Button accept = Btn("Accept", job);
        NewAcceptButtonScript acceptScript = accept.gameObject.AddComponent<NewAcceptButtonScript>();
        acceptScript.ThisButton = accept;
        Btn("Decline", job);

        // places: pick points, job triggers, drop places and routes
        MapSelection map = Map(c);
        // Each pick point carries a minimap item on a child icon.
        GameObject[] pickPoints = Many(4, i =>
        {
            GameObject p = At(Go("PickPoint" + i, world), i * 2000 + 40, 0);
            Go("PickPoint" + i + "Icon", p).AddComponent<bl_MiniMapItem>();
            return p;
        });
        for (int i = 0; i < 4; i++)
        {
            // Trigger i sits 20 past city i's spawn, and its _currentCityIndex is i, matching
            // CityNames and the Keys row.
            GameObject trigger = At(Go("JobPoint" + i, world), i * 2000 + 20, 0);
            trigger.AddComponent<BoxCollider>();
            MissionSelectTrigger mst = trigger.AddComponent<MissionSelectTrigger>();
            mst._currentCityIndex = i;
            mst.JobSelection = map;
        }
        GameObject startPin = Go("StartPin", canvas, "MissionStartPoint");
        Go("StartPinIcon", startPin);
        // Twenty inactive routes, handed to PlayManager as Mission in the wiring.
        GameObject[] routes = Many(20, i => Go("Route" + i, world, active: false));
        for (int city = 0; city < 4; city++)
        {
            var missions = new Missions[5];
            for (int j = 0; j < 5; j++)
            {
                // The destination is the city j+1 steps on, wrapping after four. For city 2: j=0
                // gives 3 (LISBON), j=1 gives 0 (RIGA), and j=3 gives 2, the starting city itself.
                // The distance is 20, 35, 50, 65 or 80 km.
                int to = (city + j + 1) % 4, km = 20 + 15 * j;
                // Each drop place lies north of its city's spawn at z = 300 + 200j. City 1, job 2
                // sits at (2000, 0, 700).
                Transform place = At(Go("DropPlace" + city + j, world), city * 2000, 300 + 200 * j).transform;
                // Worked example for city 1, job 3: timer 360, exp 250, cash 1000 + 750 + 100 =
                // 1850, trailer 3 % 4 = 3, time "6 min", distance "65 km", ShowTime "Travel time
                // 1h 45min", since j/2 is integer division.
                missions[j] = new Missions
                {
                    _pickUpPoint = pickPoints[city].transform, _dropPoint = place,
                    _timers = 180 + 60 * j, _expPoints = 100 + 50 * j, _cashPoints = 1000 + 250 * j + 100 * city,
                    _trailerIndex = j % 4, _keyIndex = Keys[city, j], _cityNo = city,
                    _shipMentTitle = Products[j] + "运输", _destination = CityNames[to], _product = Products[j],
                    _time = (3 + j) + " min", _distance = km + " km",
                    CouriorCompany = Companies[city], CityName = CityNames[city], CouriorType = Products[j],
                    CouriorCity = CityNames[to], ShowDistance = km + " km", ShowTime = "Travel time " + (j / 2) + "h " + (10 * j + 15) + "min",
                };
            }
            // One GameLevels entry per city, added in city order 0 to 3, so list index equals
            // _cityNo.
            gm._gmMissionsLevels.Add(new GameLevels { _cityNo = city, _missions = missions });
        }

        // the drop point prefab: the finishing script, its zone, and the delivered load
        GameObject dropPrefab = Go("DropPoint", c.prefabs);
        GameObject dropZone = Go("DropZone", dropPrefab);
        dropZone.AddComponent<BoxCollider>();
        DropPoinTrigger dropTrigger = dropZone.AddComponent<DropPoinTrigger>();
        dropTrigger.instance = Go("DropPointIcon", dropZone).AddComponent<bl_MiniMapItem>();
        // The delivered load is found by its "loadedTruck" tag and is a sibling of DropZone, not a
        // child of it.
        Go("LoadedTruck", dropPrefab, "loadedTruck");
        gm._dropPoint = dropPrefab;

        // city trailers, and a trailer to pick up
        GameObject[] cityTrailers = Many(4, i =>
        {
            // All four city trailers start inactive and go to PlayManager as PlayerTrailer.
            GameObject g = Go("CityTrailer" + i, world, active: false);
            TrailerManager tm = g.AddComponent<TrailerManager>();
            tm.Trailer = Go("CityTrailer" + i + "Coupling", g);
            tm.PlayerLoader = Many(4, k => Go("CityTrailer" + i + "Load" + k, g));
            tm.wheelsActive1 = Many(2, k => Go("CityTrailer" + i + "WheelsA" + k, g));
            tm.wheelsActive2 = Many(2, k => Go("CityTrailer" + i + "WheelsB" + k, g));
            return g;
        });
        GameObject pickup = At(Go("TrailerPickup", world), 100, 0);
        TrailerManager pickupManager = pickup.AddComponent<TrailerManager>();
        // This pickup trailer is preset to trailer 2. Its wheel arrays are empty but not null,
        // unlike the truck and city trailers, which get two objects each.
        pickupManager.CurrentTrailer = 2;
        pickupManager.Trailer = Go("TrailerPickupBody", pickup);
        pickupManager.PlayerLoader = Many(4, k => Go("TrailerPickupLoad" + k, pickup));
        pickupManager.wheelsActive1 = new GameObject[0];
        pickupManager.wheelsActive2 = new GameObject[0];
        GameObject pickupTrigger = Go("TrailerPickupTrigger", pickup);
        pickupTrigger.AddComponent<BoxCollider>();
        // The trigger collider is on a child, so the pickup body itself has no collider here.
        pickupTrigger.AddComponent<SelectTrailerTriggerScript>();

        // the HUD's managers and the finish panel's counters
        GameObject timerPanel = Child(canvas, "TimerPanel");
        TImerScript timer = Go("TimerText", timerPanel).AddComponent<TImerScript>();
        // The script's own object also carries the Text it updates.
        timer.timerText = timer.gameObject.AddComponent<Text>();
        GameObject complete = Child(canvas, "CompletePanel");
        // Adds a Text under CompletePanel, after its twenty texts and DoubleClaim, and puts the
        // counter script on that same object. The returned Text goes unused at every call below.
        Text Counter<T>(string name, out T script) where T : MonoBehaviour
        {
            Text text = Label(name, complete);
            script = text.gameObject.AddComponent<T>();
            return text;
        }
        // The order here fixes the order of these counters among CompletePanel's children, since
        // each call appends one.
        Counter("TimeBonusCounter", out TotalTImeBonus timeBonus);
        Counter("DistanceBonusCounter", out DistanceBonus distanceBonus);
        Counter("JobMoneyCounter", out JobMoneyBonus jobMoney);
        Counter("DamageCounter", out GoodDamageCharges damage);
        Counter("TrafficCounter", out TrafficViolationCharges traffic);
        Counter("TotalCounter", out TotalRevenueBonus total);
        Counter("ExperienceCounter", out ExperiencePts experience);
        // DoubleText is a separate label from the Text that sits on the same object as the
        // TotalRevenueBonus.
        total.DoubleText = Label("TotalDoubleText", complete);
        NewUIManager uim = Go("NewUIManager", world).AddComponent<NewUIManager>();
        uim._lvlSelectPropmt = job;
        uim._loadingPannel = Go("LoadingPanel", canvas, active: false);
        uim._swipeInages = Many(4, i => Art("Swipe" + i));
        // Both control layouts are Image objects on the canvas and start active.
        uim._steeringButtons = Img("SteeringButtons", canvas).gameObject;
        uim._buttonsCOntrols = Img("ButtonControls", canvas).gameObject;
        uim._currentMissionTriggerPoint = startPin;
        uim._levelCompletePannelFinishScreen = Go("FinishScreen", complete);
        // Added to the drop prefab under the inactive Prefabs holder, alongside the
        // DropPoinTrigger on its DropZone child.
        NewDropPoint drop = dropPrefab.AddComponent<NewDropPoint>();
        drop._uimng = uim; drop._gmngInst = gm; drop._tmInst = timer;
        // total is given twice, as _toRb and as _totalrvnInst.
        drop._toytymBonus = timeBonus; drop._dstb = distanceBonus; drop._jbInst = jobMoney; drop._toRb = total;
        drop._gdch = damage; drop._traffcVic = traffic; drop._totalrvnInst = total; drop._experInts = experience;
        drop._levelText = Label("LevelText", complete); drop._exPointsTextRty = Label("ExperienceText", complete);
        drop._timetakentextminutes = Label("TimeTakenText", complete); drop._distancetakentext = Label("DistanceTakenText", complete);
        // Needs the PlayPanel from Begin for the fuel bar. PlayTwo calls it the same way.
        Fuel(c);

        // world scripts
        GameObject gate = At(Go("Gate", world), 500, 0);
        gate.AddComponent<BoxCollider>();
        AutoDoor door = gate.AddComponent<AutoDoor>();
        // Positions are in world space, so each door starts 2 units either side of the gate at x =
        // 500.
        door.LeftDoor = At(Go("LeftDoor", gate), 498, 0); door.RightDoor = At(Go("RightDoor", gate), 502, 0);
        door.LeftDoorPos = At(Go("LeftDoorClosed", gate), 498, 0); door.RightDoorPos = At(Go("RightDoorClosed", gate), 502, 0);
        // The open marks lie 4 units out from the gate centre, 2 beyond each closed mark.
        door.LeftDoorOpen = At(Go("LeftDoorOpen", gate), 496, 0); door.RightDoorOpen = At(Go("RightDoorOpen", gate), 504, 0);
        GameObject garageDoor = At(Go("GarageDoor", world), 600, 0);
        garageDoor.AddComponent<BoxCollider>();
        // The trigger's target is a DOTweenAnimation on a child of the garage door.
        garageDoor.AddComponent<TriggerTag>().Target = Tween(garageDoor, "GarageDoorTween");
        GameObject warehouse = At(Go("Warehouse", world), 700, 0);
        warehouse.AddComponent<BoxCollider>();
        LoadUnLoad load = warehouse.AddComponent<LoadUnLoad>();
        // Three crates tagged "Finish", each inactive with its own collider, are placed 1 apart at
        // z = 5 before GetObjectList runs.
        for (int i = 0; i < 3; i++) At(Go("Crate" + i, warehouse, "Finish", false), 700 + i, 5).AddComponent<BoxCollider>();
        load.Load = true;
        // Called by hand during the build, after the crates exist and Load is set. Reordering
        // these lines changes what the call finds.
        load.GetObjectList();
        GameObject depot = At(Go("Depot", world), 800, 0);
        depot.AddComponent<BoxCollider>();
        for (int i = 0; i < 3; i++) At(Go("Pallet" + i, depot), 800 + i, 5);
        // Like the warehouse, the pallets are created before GetObjectList is called on this
        // object. Unlike the crates, they have no tag, no collider and stay active.
        depot.AddComponent<LoadUnloadClass>().GetObjectList();
        GameObject aiCar = At(Go("AICar", world), 300, 0);
        aiCar.AddComponent<BoxCollider>();
        aiCar.AddComponent<RCCCarControllerV2>();
        // The AI car stacks the same base controller as the trucks with the AI controller and
        // AIManager on one object.
        aiCar.AddComponent<RCCAICarController>();
        aiCar.AddComponent<AIManager>();
        At(Go("OrbitCamera", world), 0, -20).AddComponent<CamRotation>();
        At(Go("Billboard", world), 10, 10).AddComponent<LookAtObject>();
        SmoothRotation smooth = Go("Windmill", world).AddComponent<SmoothRotation>();
        smooth.point1 = Go("WindmillFrom", world).transform;
        smooth.point2 = Go("WindmillTo", world).transform;
        // point1 keeps the identity rotation, so the two points differ by a 90-degree turn about
        // y.
        smooth.point2.rotation = Quaternion.Euler(0, 90, 0);
        Go("FrustumSkew", world).AddComponent<ObliqueFrustum>();
        // Gets only its "miniMapCamera" tag and no Camera component.
        Go("MiniMapCamera", world, "miniMapCamera");
        Go("MiniMapManager", world).AddComponent<MiniMapManager>();

        // Added after Begin's wiring and before Finish, so it runs in the same wire call once the
        // base fields are set.
        c.wire += (pm, ui) =>
        {
            pm.CityNameText = cityName;
            // Columns 0 to 6 of the job rows, each a five-element array: company, name, type, type
            // name, destination, time and cost.
            pm.CourierCompany = rowTexts[0]; pm.CourierName = rowTexts[1]; pm.CourierType = rowTexts[2];
            pm.TypeName = rowTexts[3]; pm.CourierDest = rowTexts[4]; pm.CourierTime = rowTexts[5]; pm.CostText = rowTexts[6];
            pm.TrailerImage = trailerImages;
            // Four trailer sprites, matching the four values _trailerIndex can take (j % 4).
            pm.TrailerSprite = Many(4, i => Art("Trailer" + i));
            pm.Mission = routes; pm.PickPoints = pickPoints; pm.PlayerTrailer = cityTrailers;
            // The same TotalRevenueBonus, JobMoneyBonus, DistanceBonus and TotalTImeBonus
            // instances that NewDropPoint holds.
            pm.TotalRev = total; pm.JobBonus = jobMoney; pm.DistBonus = distanceBonus; pm.TimeBonus = timeBonus;
        };
        Finish(c);
    }

    static void Fuel(Common c)
    {
        // The fuel system sits in World, but its bar is an Image under PlayPanel.
        FuelSystem fuel = Go("FuelSystem", c.world).AddComponent<FuelSystem>();
        fuel.FuelImage = Img("FuelBar", Child(c.canvas, "PlayPanel"));
        // All three fuel panels start inactive. Prompt and empty get three texts each with two and
        // three buttons, while game over has four texts and no buttons.
        fuel.FuelFillPrompt = Panel("FuelFillPrompt", c.canvas, 3, 2, false);
        fuel.FuelFillEmpty = Panel("FuelFillEmpty", c.canvas, 3, 3, false);
        fuel.FuelGameOver = Panel("FuelGameOver", c.canvas, 4, 0, false);
    }

    static void PlayTwo()
    {
        // The only scene that builds the trucks under the inactive Prefabs holder, so none of them
        // is in World here.
        Common c = Begin(true);
        GameObject canvas = c.canvas, world = c.world;
        // The same LevelCompletePanel that the wiring gives UIAnimation as CompletePanel. The
        // labels below come after its fourteen texts and one button.
        GameObject complete = Child(canvas, "LevelCompletePanel");
        OffroadManager off = Go("OffroadManager", world).AddComponent<OffroadManager>();
        off.CashText = Label("CashText", complete); off.TimerText = Label("TimeLeftText", complete);
        off.TimerText2 = Label("TimerText2", complete); off.TimerText3 = Label("TimerText3", complete);
        off.DistanceText = Label("LevelDistanceText", complete); off.HealthBonusText = Label("HealthBonusText", complete);
        off.TimeBonusText = Label("TimeBonusText", complete); off.TotalCashText = Label("TotalCashText", complete);
        off.CompletePanel = complete;
        off.LoadPanel = Go("LevelLoadPanel", canvas, active: false);
        // Level i sits at x = 1000i. For i = 3: pick at (3050, 0, 0), drop at (3000, 0, 400), cash
        // 800, timer 270, trailer 3, and Distance 2 + 1.5 = 3.5, written with the current
        // culture's decimal mark.
        off.LDetail = Many(20, i => new LevelDetail
        {
            PickPoint = At(Go("LevelPick" + i, world), i * 1000 + 50, 0).transform,
            DropPoint = At(Go("LevelDrop" + i, world), i * 1000, 400).transform,
            Cash = 500 + 100 * i, Timer = 180 + 30 * i, TimeBonus = 100, HealthBonus = 0,
            TrailerNumber = i % 4, JobNumber = i, Distance = (2 + i * 0.5f) + " km",
        });
        // Twenty inactive object groups and twenty spawns, indexed like LDetail.
        off.ActivateLevel = Many(20, i => Go("Level" + i + "Objects", world, active: false));
        off.LevelSpawn = Many(20, i => At(Go("LevelSpawn" + i, world), i * 1000, 0));
        // Kept under the inactive Prefabs holder, like PlayOne's drop point, with its own collider
        // and a DropPoinTrigger on the same object.
        GameObject dropObject = Go("DropObject", c.prefabs);
        dropObject.AddComponent<BoxCollider>();
        dropObject.AddComponent<DropPoinTrigger>().instance = Go("DropObjectIcon", dropObject).AddComponent<bl_MiniMapItem>();
        off.DropObject = dropObject;
        off.PickObject = Go("PickObject", c.prefabs);
        off.LastPoint = Go("LastPoint", world);
        off.CameraObject = Go("OffroadCamera", world);
        off.Horn = Go("OffroadHorn", world).AddComponent<AudioSource>();
        GameObject timerPanel = Child(canvas, "TimerPanel");
        // Built the same way as PlayOne's timer, on a new TimerText child of TimerPanel.
        TImerScript timer = Go("TimerText", timerPanel).AddComponent<TImerScript>();
        timer.timerText = timer.gameObject.AddComponent<Text>();
        Go("CarChange", world).AddComponent<RCCCarChange>();
        Fuel(c);

        // effects
        GameObject explosion = At(Go("Explosion", world), 0, 50);
        // The multiplier is set to 2 right after the component is added.
        explosion.AddComponent<UnityStandardAssets.Effects.ParticleSystemMultiplier>().multiplier = 2;
        explosion.AddComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce>();
        Go("ExplosionSparks", explosion).AddComponent<ParticleSystem>();
        for (int i = 0; i < 4; i++)
        {
            // Barrels stand 3 apart from x = 0. The first three sit at z = 53 near the explosion
            // at z = 50, and the fourth at z = 75.
            GameObject barrel = At(Go("Barrel" + i, world), 3 * i, i < 3 ? 53 : 75);
            barrel.AddComponent<Rigidbody>();
            barrel.AddComponent<BoxCollider>();
            // Only barrel 0 gets a lid. Its world position (0, 53) is the same as the barrel's
            // own.
            if (i == 0) At(Go("Barrel0Lid", barrel), 0, 53).AddComponent<BoxCollider>();
        }
        GameObject fire = At(Go("Fire", world), 20, 50);
        fire.AddComponent<UnityStandardAssets.Effects.ExtinguishableParticleSystem>();
        Go("FireFlames", fire).AddComponent<ParticleSystem>();
        GameObject fireLight = Go("FireLight", fire);
        fireLight.AddComponent<Light>();
        fireLight.AddComponent<UnityStandardAssets.Effects.FireLight>();
        GameObject smoke = Go("Smoke", fire);
        smoke.AddComponent<AudioSource>();
        // Three AudioClips named Hiss0 to Hiss2 are given to the smoke.
        smoke.AddComponent<UnityStandardAssets.Effects.SmokeParticles>().extinguishSounds = Many(3, i => new AudioClip { name = "Hiss" + i });
        // Called last, after the effects, so the wiring runs once every object in this scene
        // exists.
        Finish(c);
    }
}
