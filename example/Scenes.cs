/*
 * Scenes.Register ties build indices to builder methods and names. Index 0 is Splash, 1 is Main
 * Menu, 2 is Level Selection, 3 is Free Mode and 4 to 19 are levels 1 to 16. It also registers the
 * objects and assets that scripts load as resources. Each builder assembles its scene from four
 * helpers. Obj makes a named, tagged object under a parent with a given active state. Add, Label
 * and Btn add a component on a new object. Builders then assign inspector fields directly.
 * Settings, Achievements, Win and Rings build panels and mission parts. Those panels are shared:
 * Settings and Achievements serve both the main menu and every level.
 */
using System.Linq;
using RVP;
using TalroDor.GeometryJump;
using UnityEngine;
using UnityEngine.UI;

// The build's scenes and Resources, as the Unity player would load them: each scene holds just the
// objects, names, tags, children, components and inspector values that the scripts look up.
public static class Scenes
{
    public static void Register()
    {
        // Program loads index 0 first, so the splash scene is the entry point.
        UnityPlayer.AddScene(0, "Splash", Splash);
        UnityPlayer.AddScene(1, "Main Menu", MainMenu);
        UnityPlayer.AddScene(2, "Level Selection", LevelSelection);
        UnityPlayer.AddScene(3, "Free Mode", () => Level(0));
        for (int level = 1; level <= 16; level++)
        {
            // C# shares one loop variable across all iterations of a for loop. Without this copy,
            // every lambda would build level 17, the value level has after the loop.
            int n = level;
            UnityPlayer.AddScene(n + 3, "Level " + n, () => Level(n));
        }

        // The loading screen is one prepared object, stored under the same key as its name.
        GameObject loading = new GameObject("loading screen canvas");
        loading.AddComponent<LoadingScreen>();
        UnityPlayer.AddResource("loading screen canvas", loading);
        // Blank placeholders for the art.
        UnityPlayer.AddResource("RingSound", new AudioClip { name = "RingSound" });
        UnityPlayer.AddResource("click4", new AudioClip { name = "click4" });
        UnityPlayer.AddResource("Bridge cubemap", new Cubemap { name = "Bridge cubemap" });
    }

    static void Splash()
    {
        GameObject ads = Obj("Ads", null, false, "admob");
        ads.AddComponent<adshandler>();
        // The splash script starts disabled. The popup gets references to it and to the Ads
        // object, and the splash gets the popup's object back.
        Splash splash = Add<Splash>("Splash Camera");
        splash.enabled = false;
        ConscentPopup popup = Add<ConscentPopup>("Consent Popup");
        popup.ads = ads;
        popup.CB = Obj("CB", null, false);
        popup.camera_ = splash;
        splash.consentpopup = popup.gameObject;
    }

    static void MainMenu()
    {
        Camera();
        MainMenu menu = Add<MainMenu>("Main Menu");
        GameObject root = menu.gameObject;
        root.AddComponent<AudioSource>();
        // CarSelection sits on the same root object as MainMenu. Its carselectm and the menu's
        // modePanel are the same inactive "Car Selection" object.
        CarSelection cars = root.AddComponent<CarSelection>();
        // "Menu" is the first child created under the root. That makes it the root's first child,
        // which CarSelection's comment says Play hides.
        GameObject buttons = Obj("Menu", root);
        menu.coinsText = Label("Coins", buttons);
        menu.gemText = Label("Gems", buttons);
        cars.mainmenu = root;
        cars.carselectm = menu.modePanel = Obj("Car Selection", root, false);
        menu.quitPanel = Obj("Quit Panel", root, false);
        // The settings panel is created inactive; isMainMenu true marks this copy as the menu's
        // own.
        menu.SettingPanel = Settings(root, true);
        menu.achievementPanel = Achievements(root, false);
        menu.watchVideoCash = Obj("Watch Video Cash", root, false);
        menu.watchVideoCashbutton = Btn("Watch", menu.watchVideoCash);
        menu.watchVideoGem = Obj("Watch Video Gem", root, false);
        menu.watchVideoGembutton = Btn("Watch", menu.watchVideoGem);

        RateUsManager rate = Add<RateUsManager>("Rate Us", root, false);
        RateBonus bonus = rate.gameObject.AddComponent<RateBonus>();
        // One Yes button serves both RateUsManager.btnYes and RateBonus.rateBtn_. The special
        // variant starts inactive.
        rate.btnYes = bonus.rateBtn_ = Btn("Yes", rate.gameObject);
        bonus.rateBtnSpecial_ = Btn("Yes Special", rate.gameObject, false);
        rate.btnLater = Btn("Later", rate.gameObject);
        rate.btnNever = Btn("Never", rate.gameObject);
        rate.click = new AudioClip { name = "click" };
        rate.popupCanvasGroup = rate.gameObject.AddComponent<CanvasGroup>();
        menu.ratePlanel = rate.gameObject;
    }

    static void LevelSelection()
    {
        LevelScreen screen = Add<LevelScreen>("Level Screen");
        screen.gameObject.AddComponent<AudioSource>();
        screen.levelButtons = Obj("Level Buttons", screen.gameObject);
        screen.levelButtons.AddComponent<Animator>();
        // Sixteen buttons named "1" to "16" in order. Only the first eight start active; each has
        // a Number label with its number and a Lock child.
        for (int i = 1; i <= 16; i++)
        {
            GameObject button = Obj(i.ToString(), screen.levelButtons, i <= 8);
            button.AddComponent<Button>();
            button.AddComponent<RVP.LevelSelection>();
            Label("Number", button).text = i.ToString();
            Obj("Lock", button);
        }
    }

    // Free mode is level 0; career level n is build index n + 3.
    static void Level(int level)
    {
        Camera();
        // The "Car" tag is what Program's hit and speed commands use to find the car.
        GameObject car = Obj("Car", null, true, "Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        MobileInput input = car.AddComponent<MobileInput>();
        DirectionalArrowScript arrow = Add<DirectionalArrowScript>("Directional Arrow");
        // The arrow is the first child and starts hidden, as DirectionalArrowScript.CheckOnStatus
        // switches child 0.
        Obj("Arrow", arrow.gameObject, false);

        MissionManager missions = Add<MissionManager>("MissionManager");
        missions.difficulity = new[] { "Easy", "Medium", "Hard" };
        // Mission 0 is destruction, with all 12 rings shown at once and a base target of 2. By
        // LevelManager's goal, 0 clears means 2 rings and 1 clear means 7. Mission 1 is speed
        // trap: its 3 rings appear one at a time, and all 3 must be taken.
        missions.mission_ = new[]
        {
            new MissionManager.Mission { missionType = 0, reward = 100, target = 2, level = Rings("Destruction Level", true, 12, car) },
            new MissionManager.Mission { missionType = 1, reward = 200, level = Rings("Speed Trap Level", false, 3, car) }
        };

        // The object is named "Canvas" because LevelManager and MissionManager reach it through
        // GameObject.Find("Canvas").
        CanvasManager_ canvas = Add<CanvasManager_>("Canvas");
        GameObject c = canvas.gameObject;
        canvas.missionManager_ = missions;
        canvas.mobileInput_ = input;
        canvas.HUD_ = Obj("HUD", c);
        canvas.timer_Canvas = Obj("Timer", c, false);
        canvas.destruction_Canvas = Obj("Destruction HUD", c, false);
        canvas.speedTrap_Canvas = Obj("Speed Trap HUD", c, false);
        canvas.scorePopUp_Canvas = Obj("Score Popup", c, false);
        canvas.losePopup = Obj("Lose Popup", c, false);
        // The popups are listed in missionType order. rewards and target_ are built from this
        // array in the same order, so index k of each belongs to mission type k.
        canvas.completePopup = new[] { Win("Destruction Complete", c, missions), Win("Speed Trap Complete", c, missions) };
        canvas.rewards = canvas.completePopup.Select(p => Label("Reward", p)).ToArray();
        canvas.target_ = canvas.completePopup.Select(p => Label("Target", p)).ToArray();
        // Only the speed trap popup, index 1, carries the radar list.
        canvas.speedTrapList = Label("Radar List", canvas.completePopup[1]);

        PausePanel pause = Add<PausePanel>("Pause Panel", c, false);
        pause.missionManager = missions;
        pause.canvasManager = canvas;
        pause.setingsPanel_ = Settings(pause.gameObject, false);
        // The achievements panel is switched on at once, but it sits under the inactive Pause
        // Panel. It is active in the hierarchy only while the pause panel is.
        pause.achievementPanel_ = Achievements(pause.gameObject, true);
        pause.achievementPanel_.SetActive(true);
        pause.abortMissionBtn_ = Btn("Abort", pause.gameObject).gameObject;

        // One of each level prop.
        BrickBreak wall = Add<BrickBreak>("Wall", Obj("Bricks"));
        wall.breakableRB = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject brick = Obj("Brick " + i, wall.gameObject);
            brick.AddComponent<BoxCollider>().isTrigger = true;
            brick.AddComponent<BrickBreak>();
            Rigidbody body = brick.AddComponent<Rigidbody>();
            body.isKinematic = true;
            return body;
        }).ToArray();
        GameObject boxes = Add<RandomLevel>("Random Level").gameObject;
        // Nine plain colliders named "Box 0" to "Box 8" under Random Level.
        for (int i = 0; i < 9; i++) Obj("Box " + i, boxes).AddComponent<BoxCollider>();
        CreateRandomObj spawner = Add<CreateRandomObj>("Spawner");
        // pos_ holds two corner points. Obj_ is an inactive template object.
        spawner.pos_ = new[] { new Vector3(-10, 5, -10), new Vector3(10, 10, 10) };
        spawner.Obj_ = Obj("Falling Box", null, false);
        spawner.Obj_.AddComponent<BoxCollider>();
        spawner.delay_ = 2;
        Add<HammerRotation>("Hammer").speed = 90;
        Spinner spinner = Add<Spinner>("Spinner");
        spinner.speed = 2;
        spinner.rotation_ = new Vector3(0, 45, 0);
        RotateAroundCamera orbiter = Add<RotateAroundCamera>("Orbiter");
        // The orbiter starts 10 units along x from "Orbit Point", which sits at the origin.
        orbiter.transform.position = new Vector3(10, 0, 0);
        orbiter.rotateAroundPoint = Obj("Orbit Point").transform;
        WallsCollide slider = Add<WallsCollide>("Moving Wall");
        slider.minlimit = 1;
        slider.maxlimit = 3;
        slider.speed = 2;
        Add<SpingBox>("Spring Box").thrust = 500;
        LookAt_InDirection watcher = Add<LookAt_InDirection>("Watcher");
        watcher.transform.position = new Vector3(30, 0, 30);
        // The Watcher stands at (30, 0, 30) and is given the car as its target.
        watcher.target = car.transform;
        Add<Gravitytest>("Gravity");
    }

    static LevelManager Rings(string name, bool destruction, int count, GameObject car)
    {
        // Each mission's LevelManager starts as an inactive root tagged "LevelManager".
        // MissionStartButton turns it on, and LevelClear_ turns it off.
        LevelManager level = Add<LevelManager>(name, null, false);
        level.gameObject.tag = "LevelManager";
        level.destructionMode_ = destruction;
        level.Car_ = car;
        level.rings = Enumerable.Range(0, count).Select(i =>
        {
            // Rings are inactive roots named "0", "1", ... and placed 50 units apart along z: i =
            // 0 at z 50, i = 2 at z 150. Both missions create rings with the same names.
            // LevelManager keeps every ring inactive except those of its started level, so a name
            // lookup meets only that level's rings.
            GameObject ring = Obj(i.ToString(), null, false);
            ring.transform.position = new Vector3(0, 0, 50 * (i + 1));
            ring.AddComponent<AudioSource>();
            ring.AddComponent<BoxCollider>().isTrigger = true;
            ring.AddComponent<PickUp>();
            return ring;
        }).ToArray();
        return level;
    }

    static GameObject Win(string name, GameObject canvas, MissionManager missions)
    {
        // Each win popup is an inactive child of the canvas and has its own "Cash 2X" button.
        WinPopUp win = Add<WinPopUp>(name, canvas, false);
        win.missionManager = missions;
        win.Cash2X = Btn("Cash 2X", win.gameObject);
        return win.gameObject;
    }

    static GameObject Settings(GameObject parent, bool isMainMenu)
    {
        SettingPanel s = Add<SettingPanel>("Settings", parent, false);
        GameObject p = s.gameObject;
        s.isMainMenu = isMainMenu;
        // The on and off sprites are blank named placeholders.
        s.onImage_ = new Sprite { name = "on" };
        s.offImage_ = new Sprite { name = "off" };
        s.soundON = Btn("Sound On", p);
        s.soundOFF = Btn("Sound Off", p);
        s.lowSetting = Btn("Low", p);
        s.highSetting = Btn("High", p);
        s.shadowOn = Btn("Shadow On", p);
        s.shadowOff = Btn("Shadow Off", p);
        s.trafficOn = Btn("Traffic On", p);
        s.trafficOff = Btn("Traffic Off", p);
        s.flipControlOn = Btn("Flip On", p);
        s.flipControlOff = Btn("Flip Off", p);
        s.tiltCtrl = Btn("Tilt", p);
        s.buttonCtrl = Btn("Buttons", p);
        s.soundDisplay = Btn("Sound Tab", p);
        s.controlButton = Btn("Control Tab", p);
        s.statesButton = Btn("States Tab", p);
        s.music = Add<Slider>("Music", p);
        s.sound = Add<Slider>("Sound", p);
        // Only the sound panel starts visible; the control and states panels start hidden.
        s.soundDisplayPanel = Obj("Sound Panel", p);
        s.control = Obj("Control Panel", p, false);
        s.statesPanel = Obj("States Panel", p, false);
        return p;
    }

    static GameObject Achievements(GameObject parent, bool pausePanel)
    {
        // The panel starts inactive. The manager under it gets exactly three entries, created in
        // order as children "0", "1" and "2". AchievementManager.IsTierComplete reaches them with
        // GetChild(i), so nothing else may be added under the manager.
        GameObject panel = Obj("Achievements", parent, false);
        AchievementManager manager = Add<AchievementManager>("Achievement Manager", panel);
        for (int i = 0; i < 3; i++)
        {
            AchievementData entry = Add<AchievementData>(i.ToString(), manager.gameObject);
            GameObject e = entry.gameObject;
            entry.pausePanel = pausePanel;
            entry.Title = Label("Title", e);
            entry.Reward = Label("Reward", e);
            entry.progressText = Label("Progress", e);
            entry.progressBar = Add<Image>("Progress Bar", e);
            entry.completeImage = Add<Image>("Complete", e, false);
            entry.collectBtn = Btn("Collect", e, false);
            entry.skipBtn = Btn("Skip", e);
        }
        // The cash label goes under the panel, not the manager, so it does not disturb the
        // manager's child indices.
        manager.cashText = Label("Cash", panel);
        return panel;
    }

    static void Camera()
    {
        // The camera carries the "MainCamera" tag. A Directional Light is added next to it as a
        // root of its own.
        GameObject camera = Obj("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<AudioSource>();
        Obj("Directional Light").AddComponent<Light>();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // The tag defaults to "Untagged". The parent is attached before SetActive, so activation
        // is decided with the object already in its place; a null parent leaves it at the scene
        // root.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The new() constraint is there because AddComponent creates the component with new T.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent)
    {
        return Add<Text>(name, parent);
    }

    // A button with its indicator as first child, as the settings read it.
    static Button Btn(string name, GameObject parent, bool active = true)
    {
        // The active flag applies to the button's own object. Every button also gets an Image, and
        // its "Check" child always starts inactive.
        Button button = Add<Button>(name, parent, active);
        button.gameObject.AddComponent<Image>();
        Obj("Check", button.gameObject, false);
        return button;
    }
}
