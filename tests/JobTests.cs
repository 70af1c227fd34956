/*
 * Runs one xUnit test per job of the example, each through the same helpers on the stubbed engine.
 * Fresh resets shared state, Load or Launch picks a scene, and Run feeds text commands to
 * Program.Run while capturing everything printed. Assertions then read back PlayerPrefs, whether
 * objects are active, UI texts, component fields and the active scene's build index. Build index 0
 * holds the consent popup and splash, 1 the main menu, 2 level selection, and 3 and 5 playable
 * levels. The engine's objects, PlayerPrefs, Time and Console are all static, so the assembly
 * attribute below runs the tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One short test a job of ../shared/JOBS.md, through the example's scenes and commands.
public class JobTests
{
    // Clears PlayerPrefs and the kept ads object; prefs set after this are there at the load.
    static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        // A test that pauses leaves timeScale at 0, and since each step's deltaTime is 0.02 times
        // timeScale, no wait in a later test would move time on.
        Time.timeScale = 1;
        GameObject ads = GameObject.FindWithTag("admob");
        // The ads object survives scene loads, so a previous test's one would still be found by
        // its tag, while the first test asserts there is none.
        if (ads != null) UnityEngine.Object.Destroy(ads);
        Scenes.Register();
    }

    static void Load(int scene)
    {
        // LoadScene only marks the scene pending; the first Step builds it at its end, running
        // Awake and OnEnable, and the second runs Start, FixedUpdate and Update on the new
        // objects.
        SceneManager.LoadScene(scene);
        UnityPlayer.Step();
        UnityPlayer.Step();
    }

    // A launch past the consent popup, into the main menu with the ads object.
    static void Launch()
    {
        Fresh();
        PlayerPrefs.SetInt("ConsentPopUp", 1);
        Load(0);
        // With consent already stored, the first test finds the menu within 1.1 seconds, so 1.2
        // leaves a margin of five 0.02-second steps.
        Run("wait 1.2");
    }

    // Runs the example's commands and gives what they printed.
    static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Swapping Console gathers into one string both the command results and whatever the stubs
        // print, such as Debug.Log, OpenURL and the ads calls.
        Console.SetOut(output);
        try
        {
            // Each command's return value lands on its own line after whatever the command printed
            // while running.
            foreach (string line in lines) output.WriteLine(Program.Run(line));
        }
        finally
        {
            // Restored in finally so that a throwing command doesn't leave later tests writing
            // into this buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static GameObject Obj(string path) => Program.Lookup(path);
    /// <summary>
    /// activeInHierarchy is true only when every parent is on too; the false checks below use
    /// activeSelf with a fuller path, which shows the object itself was switched off rather than
    /// hidden by a parent.
    /// </summary>
    static bool Shown(string path) => Obj(path).activeInHierarchy;
    static string Text(string path) => Obj(path).GetComponent<Text>().text;
    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void ConsentThenSplashLoadsTheMenuAndALaterLaunchSkipsThePopup()
    {
        Fresh();
        Load(0);
        // Without the ConsentPopUp key the popup holds the splash: after two seconds the scene is
        // still 0 and no ads object exists.
        Run("wait 2");
        Assert.Equal(0, Scene());
        Assert.Null(GameObject.FindWithTag("admob"));
        Assert.Contains("OpenURL: https://www.facebook.com/notes/example-studio/privacy-policy", Run("call \"Consent Popup\" PrivacyPolicy"));
        // Accepting stores consent, creates the ads object, shows CB and hides the popup; the menu
        // then loads between 0.5 and 1.1 seconds later.
        Run("call \"Consent Popup\" ConscentAccept");
        Assert.Equal(1, PlayerPrefs.GetInt("ConsentPopUp"));
        Assert.NotNull(GameObject.FindWithTag("admob"));
        Assert.True(Shown("CB"));
        Assert.False(Obj("Consent Popup").activeSelf);
        Run("wait 0.5");
        Assert.Equal(0, Scene());
        Run("wait 0.6");
        Assert.Equal(1, Scene());

        // A second launch reads the stored consent, keeps the popup off and reaches scene 1 within
        // 1.1 seconds.
        Load(0);
        Assert.False(Obj("Consent Popup").activeSelf);
        Run("wait 1.1");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void MainMenuShowsBalancesAndOpensAndClosesItsPanels()
    {
        Fresh();
        PlayerPrefs.SetInt("Coins", 70);
        PlayerPrefs.SetInt("Gems", 3);
        Load(1);
        // Quality is read with a default of -1, so seeing 0 shows the menu wrote the key when it
        // was missing; the second load checks that a stored 2 is kept.
        Assert.Equal(0, PlayerPrefs.GetInt("Quality", -1));
        Assert.True(Shown("Main Menu/Rate Us"));
        // The balances come straight from the Coins and Gems keys set before the load.
        Assert.Equal("70", Text("Menu/Coins"));
        Assert.Equal("3", Text("Menu/Gems"));
        Run("call \"Main Menu\" Play");
        Assert.True(Shown("Car Selection"));
        Assert.False(Obj("Main Menu/Menu").activeSelf);
        Run("call \"Main Menu\" Back");
        Assert.False(Obj("Main Menu/Car Selection").activeSelf);
        Assert.True(Shown("Main Menu/Menu"));
        Run("call \"Main Menu\" Setting");
        Assert.True(Shown("Main Menu/Settings"));
        Assert.False(Obj("Main Menu/Menu").activeSelf);
        Run("call \"Main Menu\" CloseSettPanel");
        Assert.False(Obj("Main Menu/Settings").activeSelf);
        Run("call \"Main Menu\" achievementbtn_");
        Assert.True(Shown("Main Menu/Achievements"));
        Run("call \"Main Menu\" achieveBackbtn_");
        Assert.False(Obj("Main Menu/Achievements").activeSelf);
        Assert.True(Shown("Main Menu/Menu"));
        Run("call \"Main Menu\" QuitPanel");
        Assert.True(Shown("Quit Panel"));
        Run("call \"Main Menu\" QuitpanelOFF");
        Assert.False(Obj("Main Menu/Quit Panel").activeSelf);
        // The three buttons share one Run, so one string collects everything they print, and none
        // of them may log an error.
        string output = Run("call \"Main Menu\" Applicationquit_", "call \"Main Menu\" FaceBook", "call \"Main Menu\" TrickMode");
        Assert.Contains("Application.Quit", output);
        Assert.DoesNotContain("Error", output);

        // With Rate stored as 1, the next load hides Rate Us.
        PlayerPrefs.SetInt("Rate", 1);
        PlayerPrefs.SetInt("Quality", 2);
        Load(1);
        Assert.False(Obj("Main Menu/Rate Us").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
    }

    [Fact]
    public void FreeStuntAndCareerModesStoreTheModeAndLoadTheirScene()
    {
        Fresh();
        PlayerPrefs.SetFloat("StuntMode", 2);
        Load(1);
        // Passing false takes the stunt branch: the float StuntMode goes from 2 to 3, IsStuntMode
        // becomes 1, Mode becomes Free and scene 3 loads.
        Run("call \"Main Menu\" FreeMode false");
        Assert.Equal(1, PlayerPrefs.GetInt("IsStuntMode"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("StuntMode"));
        Assert.Equal("Free", PlayerPrefs.GetString("Mode"));
        Assert.Equal(3, Scene());

        Load(1);
        // Passing true stores IsStuntMode 0 and raises FreeMode from nothing stored to 1, loading
        // the same scene 3.
        Run("call \"Main Menu\" FreeMode true");
        Assert.Equal(0, PlayerPrefs.GetInt("IsStuntMode"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("FreeMode"));
        Assert.Equal(3, Scene());

        Load(1);
        // Career mode goes to the scene registered under the name Level Selection.
        Run("call \"Main Menu\" CareerMode");
        Assert.Equal("Career", PlayerPrefs.GetString("Mode"));
        Assert.Equal("Level Selection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LinksOpenTheirPagesAndLikeIsStored()
    {
        Fresh();
        Load(1);
        // Each link must print its OpenURL line, and Like also stores LikeFacebook as the float 1.
        string output = Run("call \"Main Menu\" MoreGames", "call \"Main Menu\" Like", "call \"Main Menu\" PrivacyPolicy");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", output);
        Assert.Contains("OpenURL: https://www.facebook.com/Example-Studio-000000000000000/", output);
        Assert.Contains("OpenURL: https://www.facebook.com/notes/example-studio/privacy-policy/", output);
        Assert.Equal(1f, PlayerPrefs.GetFloat("LikeFacebook"));
    }

    [Fact]
    public void VideoRewardsPayOnlyThroughAReadyAd()
    {
        // With the ads object from Launch, the gem panel opens with its Watch button interactable.
        Launch();
        Run("call \"Main Menu\" WatchVideoGem");
        Assert.True(Shown("Watch Video Gem"));
        Assert.True(Obj("Watch Video Gem/Watch").GetComponent<Button>().interactable);
        // Yes pays one gem onto the cleared balance of 0, closes the panel and refreshes the
        // menu's Gems text.
        Run("call \"Main Menu\" WatchVideoGemYes");
        Assert.False(Obj("Main Menu/Watch Video Gem").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
        Assert.Equal("1", Text("Menu/Gems"));

        // Showing an ad through the ads object uses up its cached one, so the cash panel opens
        // with Watch not interactable.
        Run("call Ads ShowVideoAdsAchievement", "call \"Main Menu\" WatchVideoCash");
        Assert.False(Obj("Watch Video Cash/Watch").GetComponent<Button>().interactable);
        Run("call \"Main Menu\" WatchVideoCashOff");
        Assert.False(Obj("Main Menu/Watch Video Cash").activeSelf);
        // Once the panel is reopened, Yes pays 2500 coins into the empty balance.
        Run("call \"Main Menu\" WatchVideoCash", "call \"Main Menu\" WatchVideoCashYes");
        Assert.Equal(2500, PlayerPrefs.GetInt("Coins"));
        Run("call \"Main Menu\" WatchVideoGem", "call \"Main Menu\" WatchVideoGemOff");
        Assert.False(Obj("Main Menu/Watch Video Gem").activeSelf);
    }

    [Fact]
    public void WithoutTheAdsObjectTheVideoButtonKeepsItsState()
    {
        // Fresh followed by Load(1) skips scene 0, so no ads object exists; the button is forced
        // off, and opening the panel must leave it off and print no error.
        Fresh();
        Load(1);
        Obj("Main Menu/Watch Video Cash/Watch").GetComponent<Button>().interactable = false;
        Assert.DoesNotContain("Error", Run("call \"Main Menu\" WatchVideoCash"));
        Assert.False(Obj("Watch Video Cash/Watch").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SettingsStoreEachChoiceAndShowIt()
    {
        Fresh();
        Load(1);
        // The Sound argument is the muted state: true stores 0, turns the camera's AudioListener
        // off and swaps in the off sprite, and false reverses all three.
        Run("call \"Main Menu\" Setting", "call Settings Sound true");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(Obj("Main Camera").GetComponent<AudioListener>().enabled);
        Assert.Equal("off", Obj("Settings/Sound On").GetComponent<Image>().sprite.name);
        Run("call Settings Sound false");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Obj("Main Camera").GetComponent<AudioListener>().enabled);
        // Level 2 stores Quality 2 and moves the check mark from Low to High.
        Run("call Settings qualiySetting_ 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.True(Shown("Settings/High/Check"));
        Assert.False(Obj("Main Menu/Settings/Low/Check").activeSelf);
        Run("call Settings ShadowChangeOff");
        Assert.Equal(0, PlayerPrefs.GetInt("ShadowToggle"));
        Assert.True(Shown("Settings/Shadow Off/Check"));
        // Traffic and FlipControl take 1 for on; choosing Tilt shows that option at full alpha and
        // dims Buttons to 0.6.
        Run("call Settings Traffic 1", "call Settings FlipControl 1", "call Settings SetControlsMode Tilt");
        Assert.Equal(1, PlayerPrefs.GetInt("TrafficState"));
        Assert.True(Shown("Settings/Traffic On/Check"));
        Assert.True(Shown("Settings/Flip On/Check"));
        Assert.Equal("Tilt", PlayerPrefs.GetString("GameMode"));
        Assert.Equal(1f, Obj("Settings/Tilt").GetComponent<Image>().color.a);
        Assert.Equal(0.6f, Obj("Settings/Buttons").GetComponent<Image>().color.a);
        // ControlPanel, StatesPanel and SoundDisplayyPanel each show their own panel and hide the
        // others.
        Run("call Settings ControlPanel");
        Assert.True(Shown("Settings/Control Panel"));
        Assert.False(Obj("Main Menu/Settings/Sound Panel").activeSelf);
        Run("call Settings StatesPanel");
        Assert.True(Shown("Settings/States Panel"));
        Run("call Settings SoundDisplayyPanel");
        Assert.True(Shown("Settings/Sound Panel"));
        Assert.False(Obj("Main Menu/Settings/States Panel").activeSelf);
        // The sliders are set with the set command, and the stored MusicVolume and SoundVolume
        // floats are checked after the panel closes.
        Run("set Settings/Music value 0.5", "set Settings/Sound value 0.25", "call \"Main Menu\" CloseSettPanel");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));
    }

    [Fact]
    public void InGameSettingsChangeTheLightAndQualityButTheMenuOnlyItsIndicators()
    {
        Fresh();
        Load(1);
        // In the main menu these choices only move the indicators: the quality level stays 2 and
        // the light keeps soft shadows.
        Run("call \"Main Menu\" Setting", "call Settings qualiySetting_ 0", "call Settings ShadowChangeOff");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(LightShadows.Soft, Obj("Directional Light").GetComponent<Light>().shadows);

        Load(3);
        // Opening settings from the pause panel applies the shadow-off choice stored in the menu,
        // before any new call.
        Run("call \"Canvas/Pause Panel\" SetActive true", "call \"Pause Panel\" SettingsButton_");
        Assert.Equal(LightShadows.None, Obj("Directional Light").GetComponent<Light>().shadows);
        Run("call Settings qualiySetting_ 0");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Run("call Settings ShadowChangeOn");
        Assert.Equal(LightShadows.Soft, Obj("Directional Light").GetComponent<Light>().shadows);
        // Quality 2 also sets the custom reflection cubemap.
        Run("call Settings qualiySetting_ 2");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal("Bridge cubemap", RenderSettings.customReflection.name);
    }

    [Fact]
    public void LevelSelectionLocksLevelsAndLoadsTheChosenOne()
    {
        Fresh();
        // LevelComplete 3 unlocks buttons 1 to 3; button 4 is not interactable and shows its lock.
        PlayerPrefs.SetInt("LevelComplete", 3);
        Load(2);
        Assert.True(Obj("Level Buttons/3").GetComponent<Button>().interactable);
        Assert.False(Obj("Level Screen/Level Buttons/3/Lock").activeSelf);
        Assert.False(Obj("Level Buttons/4").GetComponent<Button>().interactable);
        Assert.True(Shown("Level Buttons/4/Lock"));
        // Next brings up a page that holds 16 but not 8, and Previous brings back 1 and hides 9.
        Run("call \"Level Screen\" Next");
        Assert.False(Obj("Level Screen/Level Buttons/8").activeSelf);
        Assert.True(Shown("Level Buttons/16"));
        Run("call \"Level Screen\" Previous");
        Assert.True(Shown("Level Buttons/1"));
        Assert.False(Obj("Level Screen/Level Buttons/9").activeSelf);
        // Button 2 loads build index 5 and counts one played level as a float.
        Run("call \"Level Buttons/2\" LevelChange");
        Assert.Equal(5, Scene());
        Assert.Equal(1f, PlayerPrefs.GetFloat("LevelsPlayedCount"));

        Load(2);
        Run("call \"Level Screen\" BackToMenu");
        Assert.Equal(1, Scene());
        Load(2);
        // Escape, pressed through the key command, leaves the level screen for the menu just as
        // BackToMenu does.
        Run("key Escape");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void AMetAchievementIsCollectedOnceAndStaysDone()
    {
        Fresh();
        // Three played levels exactly meet the first achievement, giving 3/3 and a Collect button;
        // the second, at 0/1, offers no Collect.
        PlayerPrefs.SetFloat("LevelsPlayedCount", 3);
        Load(1);
        Run("call \"Main Menu\" achievementbtn_");
        Assert.Equal("Play 3 levels", Text("Achievement Manager/0/Title"));
        Assert.Equal("500 $", Text("Achievement Manager/0/Reward"));
        Assert.Equal("3/3", Text("Achievement Manager/0/Progress"));
        Assert.True(Shown("Achievement Manager/0/Collect"));
        Assert.False(Obj("Main Menu/Achievements/Achievement Manager/1/Collect").activeSelf);
        Assert.Equal("0/1", Text("Achievement Manager/1/Progress"));
        // Collecting pays the 500 reward into an empty balance and updates both coin texts.
        Run("call \"Achievement Manager/0\" collectbtn_");
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("500", Text("Achievements/Cash"));
        Assert.Equal("500", Text("Main Menu/Menu/Coins"));
        // Closing and reopening rebuilds the list, which now shows slot 0 complete with Collect
        // and Skip hidden.
        Run("call \"Main Menu\" achieveBackbtn_", "call \"Main Menu\" achievementbtn_");
        Assert.True(Shown("Achievement Manager/0/Complete"));
        Assert.False(Obj("Main Menu/Achievements/Achievement Manager/0/Collect").activeSelf);
        Assert.False(Obj("Main Menu/Achievements/Achievement Manager/0/Skip").activeSelf);
    }

    [Fact]
    public void AFullTierOpensTheNextAndThePausePanelShowsProgress()
    {
        Fresh();
        // Achievements 1 and 2 are already done, so collecting 0 fills the tier: TierNo goes to 1,
        // Achievement0 is reset to 0 and slot 0 takes the next tier's first title.
        PlayerPrefs.SetInt("Achievement1", 1);
        PlayerPrefs.SetInt("Achievement2", 1);
        PlayerPrefs.SetFloat("LevelsPlayedCount", 3);
        Load(1);
        Run("call \"Main Menu\" achievementbtn_", "call \"Achievement Manager/0\" collectbtn_");
        Assert.Equal(1, PlayerPrefs.GetInt("TierNo"));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement0"));
        Assert.Equal("Restart a level", Text("Achievement Manager/0/Title"));

        // In the level, the pause panel reads progress from these keys: one restart completes slot
        // 0 at 1/1, and StuntMode 1 shows as 1/3 in slot 1, not yet complete.
        PlayerPrefs.SetFloat("LevelRestarted", 1);
        PlayerPrefs.SetFloat("StuntMode", 1);
        Load(3);
        Run("call \"Canvas/Pause Panel\" SetActive true");
        Assert.Equal("1/1", Text("Achievement Manager/0/Progress"));
        Assert.True(Shown("Achievement Manager/0/Complete"));
        Assert.Equal("1/3", Text("Achievement Manager/1/Progress"));
        Assert.False(Obj("Canvas/Pause Panel/Achievements/Achievement Manager/1/Complete").activeSelf);
    }

    [Fact]
    public void AMissionTakesItsRingsAndReachingTheGoalCompletesIt()
    {
        Fresh();
        Load(3);
        // Starting mission 0 switches on the destruction level with its HUD, timer and arrow, and
        // switches off the mission trigger.
        Run("call MissionManager MissionStartButton");
        Assert.True(Shown("Destruction Level"));
        Assert.True(Shown("Canvas/Timer") && Shown("Canvas/Destruction HUD"));
        Assert.True(Shown("Directional Arrow/Arrow"));
        Assert.False(Obj("MissionManager").activeSelf);
        // Hit 7 alone leaves the mission open; after hit 3 it completes with a 2/2 target.
        Run("hit 7");
        Assert.False(Obj("Canvas/Destruction Complete").activeSelf);
        Run("hit 3");
        Assert.True(Shown("Canvas/Destruction Complete"));
        Assert.Equal("2/2", Text("Destruction Complete/Target"));

        Load(3);
        // Mission index 1 is the speed trap, whose ring 1 starts off.
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "speed 10");
        Assert.True(Shown("Canvas/Speed Trap HUD"));
        Assert.False(Obj("1").activeSelf);
        // After hit 0 and a hit on ring 2 while it is on, at speed 10, one ring is counted.
        Run("hit 0", "call 2 SetActive true", "hit 2");
        Assert.Equal(1, Obj("Speed Trap Level").GetComponent<LevelManager>().collectedRings);
        Run("call 2 SetActive false");
        // Ring 2 is switched off again and the run is redone at speed 20, so the radar row reads
        // 44.7MPH under a target of 45.
        Run("speed 20", "hit 1", "hit 2");
        Assert.True(Shown("Canvas/Speed Trap Complete"));
        Assert.Equal("45", Text("Speed Trap Complete/Target"));
        Assert.Contains("Radar 1 :  <color=yellow>44.7MPH</color>", Text("Speed Trap Complete/Radar List"));
    }

    [Fact]
    public void ACareerClearUnlocksTheNextLevelAndNeverLowersIt()
    {
        Fresh();
        PlayerPrefs.SetString("Mode", "Career");
        // Scene 5 is the level that button 2 opens, so in career mode a clear stores LevelComplete
        // 3, the next level.
        Load(5);
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelComplete"));

        // With 10 already stored, the same clear must not lower it.
        PlayerPrefs.SetInt("LevelComplete", 10);
        Load(5);
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2");
        Assert.Equal(10, PlayerPrefs.GetInt("LevelComplete"));
    }

    [Fact]
    public void LevelCompletePaysMoreForEachClearUpToTwoAndGameOverShowsTheLosePopup()
    {
        Fresh();
        // With Mission0 at 1 the destruction mission needs seven hits: six leave it open and the
        // seventh completes it.
        PlayerPrefs.SetInt("Mission0", 1);
        Load(3);
        Run("set Car accel 1", "call MissionManager MissionStartButton");
        Run(Enumerable.Range(0, 6).Select(i => "hit " + i).ToArray());
        Assert.False(Obj("Canvas/Destruction Complete").activeSelf);
        Run("hit 6");
        // The clear pays 200, advances Mission0 to 2, records DestructionMedium, resets the car's
        // accel input and hides the HUD.
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("200", Text("Destruction Complete/Reward"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mission0"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("DestructionMedium"));
        Assert.Equal(0f, Obj("Car").GetComponent<RVP.MobileInput>().accel);
        Assert.False(Obj("Canvas/HUD").activeSelf);

        // The restart, with Mission0 at 2, takes twelve hits; that clear adds 300 for 500 in all,
        // Mission0 stays 2 and DestructionHard is recorded.
        Run("call \"Destruction Complete\" MissionRestart_FreeMode");
        Run(Enumerable.Range(0, 12).Select(i => "hit " + i).ToArray());
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mission0"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("DestructionHard"));

        Load(3);
        // Steer is set first so that the check after GameOver shows it was reset to 0.
        Run("set Car steer 1", "call Canvas GameOver");
        Assert.True(Shown("Canvas/Lose Popup"));
        Assert.False(Obj("Canvas/HUD").activeSelf);
        Assert.Equal(0f, Obj("Car").GetComponent<RVP.MobileInput>().steer);
    }

    [Fact]
    public void WinPopupContinuesRestartsOrLeaves()
    {
        Launch();
        // The ad is used up before hit 1 completes the two-target mission; the completion prints
        // the ad call and leaves Cash 2X not interactable.
        Run("call \"Main Menu\" FreeMode true", "wait 0.1", "call MissionManager MissionStartButton", "hit 0", "call Ads ShowVideoAdsAchievement");
        string output = Run("hit 1");
        Assert.Contains("ads: ShowVideoAdsAchievement", output);
        Assert.False(Obj("Canvas/Destruction Complete/Cash 2X").GetComponent<Button>().interactable);
        // GameContinue2x pays 200 here, closes the popup and brings back the mission trigger and
        // HUD with the level off.
        Run("call \"Destruction Complete\" GameContinue2x");
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.False(Obj("Canvas/Destruction Complete").activeSelf);
        Assert.True(Shown("MissionManager") && Shown("Canvas/HUD"));
        Assert.False(Obj("Destruction Level").activeSelf);

        // This speed trap completes with Cash 2X interactable, and GameContinue then clears its
        // radar list.
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2");
        Assert.True(Obj("Canvas/Speed Trap Complete/Cash 2X").GetComponent<Button>().interactable);
        Run("call \"Speed Trap Complete\" GameContinue");
        Assert.Equal("", Text("Canvas/Speed Trap Complete/Radar List"));
        Assert.True(Shown("MissionManager"));
        // missionindex still holds 1, so this start runs the speed trap again, and Restart reloads
        // scene 3.
        Run("call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2", "call \"Speed Trap Complete\" Restart");
        Assert.Equal(3, Scene());
        Assert.True(Shown("MissionManager"));
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2", "call \"Speed Trap Complete\" LevelScreen");
        Assert.Equal(2, Scene());
        Load(3);
        // LevelScreen leads to scene 2 and Home to scene 1.
        Run("set MissionManager missionindex 1", "call MissionManager MissionStartButton", "hit 0", "hit 1", "hit 2", "call \"Speed Trap Complete\" Home");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void PausePanelResumesRestartsAbortsAndGoesHome()
    {
        Fresh();
        Load(3);
        // Time is paused by hand so that Resume can be seen setting timeScale back to 1; Fresh
        // restores it for later tests.
        Time.timeScale = 0;
        Run("call \"Canvas/Pause Panel\" SetActive true");
        // Abort stays hidden while no mission runs.
        Assert.False(Obj("Canvas/Pause Panel/Abort").activeSelf);
        Run("call \"Pause Panel\" SettingsButton_");
        Assert.True(Shown("Pause Panel/Settings"));
        Assert.False(Obj("Canvas/Pause Panel/Achievements").activeSelf);
        Run("call \"Pause Panel\" SettingsBackBtn");
        Assert.True(Shown("Pause Panel/Achievements"));
        Run("call \"Pause Panel\" Resume");
        Assert.False(Obj("Canvas/Pause Panel").activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Once a mission has started Abort shows, and aborting undoes the start: the level, timer,
        // HUDs and arrow go off, and the mission trigger and HUD come back.
        Run("call MissionManager MissionStartButton", "call \"Canvas/Pause Panel\" SetActive true");
        Assert.True(Shown("Pause Panel/Abort"));
        Run("call \"Pause Panel\" AbortMission");
        Assert.False(Obj("Destruction Level").activeSelf);
        Assert.False(Obj("Canvas/Timer").activeSelf || Obj("Canvas/Destruction HUD").activeSelf);
        Assert.False(Obj("Directional Arrow/Arrow").activeSelf);
        Assert.True(Shown("MissionManager") && Shown("Canvas/HUD"));

        // Restart stores LevelRestarted as the float 1 and closes the panel.
        Run("call \"Canvas/Pause Panel\" SetActive true", "call \"Pause Panel\" Restart");
        Assert.Equal(1f, PlayerPrefs.GetFloat("LevelRestarted"));
        Assert.False(Obj("Canvas/Pause Panel").activeSelf);
        Run("call \"Canvas/Pause Panel\" SetActive true", "call \"Pause Panel\" Home");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void RateUsOffersTheBonusFromTheThirdShowing()
    {
        Fresh();
        // After two loads, the second showing still offers the plain Yes button.
        Load(1);
        Load(1);
        Assert.True(Shown("Rate Us/Yes"));
        Assert.False(Obj("Main Menu/Rate Us/Yes Special").activeSelf);
        Run("call \"Rate Us\" OnClickedLater");
        Assert.False(Obj("Main Menu/Rate Us").activeSelf);
        // The third load brings EnableCount to 3 and swaps in Yes Special.
        Load(1);
        Assert.Equal(3, PlayerPrefs.GetInt("EnableCount"));
        Assert.False(Obj("Main Menu/Rate Us/Yes").activeSelf);
        Assert.True(Shown("Rate Us/Yes Special"));
        // Never stores NUMOFLEVELPLAYED as -1.
        Run("call \"Rate Us\" OnClickedNever");
        Assert.Equal(-1, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));
        Load(1);
        // Yes Special opens the store page, pays 5000 coins, stores Rate and RateGame and hides
        // the dialog.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.cardriving", Run("call \"Rate Us\" OnClickedYesSpecial"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("RateGame"));
        Assert.False(Obj("Main Menu/Rate Us").activeSelf);

        // After a fresh start with a single load, the plain Yes stores Rate but pays nothing.
        Fresh();
        Load(1);
        Run("call \"Rate Us\" OnClickedYes");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.False(Obj("Main Menu/Rate Us").activeSelf);
    }

    [Fact]
    public void BricksFreeTheirWallAndRandomBoxesFallAfterAHit()
    {
        Fresh();
        Load(3);
        // Hitting Brick 1 frees its whole wall: every body turns non-kinematic, every box collider
        // turns solid, and Brick 1 loses its BrickBreak.
        Run("hit \"Brick 1\"");
        Assert.All(Obj("Bricks/Wall").GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
        Assert.All(Obj("Bricks/Wall").GetComponentsInChildren<BoxCollider>(), box => Assert.False(box.isTrigger));
        Assert.Null(Obj("Wall/Brick 1").GetComponent<BrickBreak>());

        Transform boxes = Obj("Random Level").transform;
        // Random Level builds between one and nine boxes, each carrying DelayedMoveBox.
        Assert.InRange(boxes.childCount, 1, 9);
        Assert.All(Enumerable.Range(0, boxes.childCount), i => Assert.NotNull(boxes.GetChild(i).GetComponent<DelayedMoveBox>()));
        string box = "Random Level/" + boxes.GetChild(0).gameObject.name;
        // A box that was hit gains its Rigidbody between 2.9 and 3.1 seconds after the hit.
        Run("hit \"" + box + "\"", "wait 2.9");
        Assert.Null(Obj(box).GetComponent<Rigidbody>());
        Run("wait 0.2");
        Assert.NotNull(Obj(box).GetComponent<Rigidbody>());
    }

    [Fact]
    public void TheSpawnerDropsACloneInItsBoxEveryDelay()
    {
        Fresh();
        Load(3);
        Run("wait 1.05");
        // Clones are found as active roots with the (Clone) suffix that the engine's copy adds to
        // the name.
        GameObject[] clones() => SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == "Falling Box(Clone)" && g.activeSelf).ToArray();
        // One clone exists after 1.05 seconds, inside a box of ±10 on x and z and 5 to 10 on y,
        // and a second after two more seconds.
        Vector3 p = Assert.Single(clones()).transform.position;
        Assert.InRange(p.x, -10, 10);
        Assert.InRange(p.y, 5, 10);
        Assert.InRange(p.z, -10, 10);
        Run("wait 2");
        Assert.Equal(2, clones().Length);
    }

    [Fact]
    public void MoversTurnOrbitSlideAndFace()
    {
        Fresh();
        Load(3);
        Transform hammer = Obj("Hammer").transform, spinner = Obj("Spinner").transform, orbiter = Obj("Orbiter").transform;
        Quaternion hammer0 = hammer.rotation, spinner0 = spinner.rotation;
        Vector3 orbiter0 = orbiter.position;
        // The elapsed time is read from Time.time rather than taken as 3, since whole 0.02-second
        // steps need not add up to exactly 3.
        float start = Time.time;
        // Precision 1 compares the yaw to one decimal place; the Watcher starts at 225 degrees.
        Assert.Equal(225f, Obj("Watcher").transform.rotation.eulerAngles.y, 1);
        Run("wait 3");
        float t = Time.time - start;
        // Expected rates are 90 degrees a second about x for the hammer, 90 about y for the
        // spinner and 20 about the world y axis for the orbiter; axes are compared instead of
        // quaternions, since q and -q are the same rotation.
        Near(hammer0 * Quaternion.Euler(90 * t, 0, 0) * Vector3.up, hammer.rotation * Vector3.up);
        Near(spinner0 * Quaternion.Euler(0, 90 * t, 0) * Vector3.forward, spinner.forward);
        Near(Quaternion.Euler(0, 20 * t, 0) * orbiter0, orbiter.position);
        // Precision 0 rounds to whole units: the wall is at z 4 after 3 seconds and back at 0
        // after 6.
        Assert.Equal(4f, Obj("Moving Wall").transform.position.z, 0);
        Run("wait 3");
        Assert.Equal(0f, Obj("Moving Wall").transform.position.z, 0);

        // With the car at 30,0,15 the Watcher turns to 180; after the car moves to 0,0,-50 it
        // keeps 180.
        Run("set Car position 30,0,15");
        Assert.Equal(180f, Obj("Watcher").transform.rotation.eulerAngles.y, 1);
        Run("set Car position 0,0,-50", "wait 0.1");
        Assert.Equal(180f, Obj("Watcher").transform.rotation.eulerAngles.y, 1);
    }

    /// <summary>
    /// Passes when the two vectors are less than 0.01 apart; on failure the message prints both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void TheSpringBoxPushesTheCarAndGravityFlipsWithCheck()
    {
        Fresh();
        Load(3);
        // The spring sets the car's z velocity to -10; gravity's y is -1 until check is set on
        // Gravity, which flips it to +1.
        Run("hit \"Spring Box\"");
        Assert.Equal(-10f, Obj("Car").GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(-1f, Physics.gravity.y);
        Run("set Gravity check true");
        Assert.Equal(1f, Physics.gravity.y);
    }
}
