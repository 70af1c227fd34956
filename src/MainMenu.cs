using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//script is used to handle the main menu features
public class MainMenu : MonoBehaviour {

    //gameobjects for the panels in the main menu
    public GameObject modePanel, quitPanel, achievementPanel, watchVideoCash, watchVideoGem;
    
    //buttons for video ads
    public Button watchVideoCashbutton, watchVideoGembutton;
    

    //image for the sound button
    public Image soundButtImage;


    //reference to the settings panel
    public GameObject SettingPanel;

    //reference to the rating panel
    public GameObject ratePlanel;


	//reference to main menu sound
	AudioSource _audio;


	//texts for coins and gems
    public Text coinsText, gemText;

	//references of other scripts
    adshandler adshandler_;
    CarSelection carSelection_;

    /// <summary>
    /// Awake runs before Start, so the Quality default and the rate panel state are set before any
    /// Start in the scene reads them.
    /// </summary>
    private void Awake()
    {
		//check if quality setting is set, if not it is set to 0
        if (!PlayerPrefs.HasKey("Quality"))
        {
            // Written only when the key is absent, so a quality the user already chose is never
            // overwritten.
            PlayerPrefs.SetInt("Quality", 0);
        }

		//check if the user has rated, if user hasn't rated the rating panel is activated otherwise it is deactivated
        if (PlayerPrefs.GetInt("Rate", 0) == 1)
        {
            // Only a stored 1 hides the panel; a missing key reads as 0 and shows it.
            ratePlanel.SetActive(false);
        }
        else
        {
            ratePlanel.SetActive(true);
        }


		//cash the ads
        CasheAds();
    }

	//method used to cash gems and coins for testing
    void CashForTesting()
    {
        // Sets absolute values, replacing the saved balances rather than adding to them.
        PlayerPrefs.SetInt("Coins", 2000000);
        PlayerPrefs.SetInt("Gems", 100);
    }

	// Use this for initialization
	void Start () {
		// Here the default is 1, unlike the 0 in Awake, so on a first run with no "Rate" key no ad
		// is requested; only a stored 0 does. Also, _audio is fetched below before soundStatus,
		// which may play it, so keep that order.
		if (PlayerPrefs.GetInt ("Rate", 1) == 0) {
			showad ();
			CasheAds ();
		}

		//get the audio source attached to the main menu gameobject
		_audio = gameObject.GetComponent<AudioSource> ();

		//adjust the volume based on user settings
		soundStatus ();

		//update the coins from previous playthroughs
		UpdateCoins ();

		//get the carselection script
        carSelection_ = gameObject.GetComponent<CarSelection>();
    }

    //method used to play button
    public void Play()
    {
		//show banner ads
		showad ();

        //play the button sound
        _audio.Play();

		//get reference to car selection panel and activa it
        carSelection_.carselectm.gameObject.SetActive(true);

		//set main main menu as false 
		carSelection_.mainmenu.transform.GetChild (0).gameObject.SetActive (false);

		//cash for next banner ad
        CasheAds();
    }

	//method used to play the sound if user presses facebook button
    public void FaceBook()
    {
        // Only plays the click; the page itself is opened elsewhere.
        _audio.Play();
    }

	//method is used for setting
    public void Setting()
    {
		//play the selected button sound
        _audio.Play();

		//activate setting page
        SettingPanel.SetActive(true);

		//deactivate the main menu
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(false);

		//cash the banner ad
        CasheAds();
    }

	//method to adjust the sound
    void soundStatus()
    {
		//if sound setting is 1 in playerprefs then the volume is 1 which means sound will be played
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            // AudioListener.volume is global, so this sets the level for every sound in the scene,
            // not just this menu.
            AudioListener.volume = 1;
        }
        else//if sound setting is 0 then the volume 0 and no sound is being played
        {
            AudioListener.volume = 0;
            // Requires a camera tagged MainCamera with an AudioListener, otherwise this line
            // throws.
            GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
            // Needs _audio already assigned, which Start does before calling soundStatus.
            _audio.Play();

        }
    }

	//method is used to update coins
    public void UpdateCoins()
    {
        // Both balances show 0 when nothing has been saved yet.
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        gemText.text = PlayerPrefs.GetInt("Gems", 0).ToString();
    }

	//back button from mode panel to main menu
    public void Back()
    {
		//play sound
        _audio.Play();

		//deactivate mode selection panel
        modePanel.SetActive(false);

		//activate the main menu
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(true);

		//casha the banner ads
        CasheAds();
    }

	//method used to freemode
    public void FreeMode(bool FreeMode)
    {
		//if freemode is true then stunt mode is disabled and free mode is enabled, this is used later to save the data
        if (FreeMode)
        {
            PlayerPrefs.SetInt("IsStuntMode", 0);
            // FreeMode is only ever set to 1 here, used as a flag.
            PlayerPrefs.SetFloat("FreeMode", 1);
        }
        else//if freemode is false then stunt mode is enabled
        {
            // Mode is still stored as "Free" below for both branches, so only IsStuntMode tells
            // stunt play from free play.
            PlayerPrefs.SetInt("IsStuntMode", 1);
            // StuntMode is a running count of stunt starts, e.g. a stored 2 becomes 3.
            PlayerPrefs.SetFloat("StuntMode",PlayerPrefs.GetFloat("StuntMode",0)+ 1);
        }

		//play selected button sound
        _audio.Play();

		//set current mode as free
        PlayerPrefs.SetString("Mode", "Free");

		//activate the loading screen
        GameObject myLoadingScreen = Instantiate(Resources.Load("loading screen canvas")) as GameObject;
        //loading screen script is used to load free mode which is scene 3
        myLoadingScreen.SendMessage("LoadLevel", 3);//send msg to the loading screen script
    }

    //method used to open Career mode
    public void CareerMode()
    {
		//play the sound
        _audio.Play();

		//disable stunt mode
        PlayerPrefs.SetInt("IsStuntMode", 0);

		//set the player mode to career mode
        PlayerPrefs.SetString("Mode", "Career");

		//load the scene with levelselection 
        SceneManager.LoadScene("Level Selection");

    }

	//method is used to play button sound for trick mode
    public void TrickMode()
    {
        // Only plays the click; no mode keys are written here.
        _audio.Play();
    }

	//method used to close setting panel
    public void CloseSettPanel()
    {
		//play button sound
        _audio.Play();

		//deativate setting panel
        SettingPanel.SetActive(false);

		//activate main menu
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(true);
    }

	//method used to open the developer page in browser
    public void MoreGames()
    {
		//play the button sound
        _audio.Play();

		//open the developer page in browser
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

		//cash banner ad
        CasheAds();
    }

	//method used to open our like facebook page
    public void Like()
    {
		//play the sound
        PlayerPrefs.SetFloat("LikeFacebook", 1);
        // The like flag is stored before the page opens, whether or not the user goes on to like
        // it.
        _audio.Play();

		//open our facebook page in browser
        Application.OpenURL("https://www.facebook.com/Example-Studio-000000000000000/");

		//cash banner ad
        CasheAds();
    }

	//method used to open our privacy policy
    public void PrivacyPolicy()
    {
		//play the button s ound
        _audio.Play();

		//open our privacy policy in the browser
        Application.OpenURL("https://www.facebook.com/notes/example-studio/privacy-policy/000000000000000/");

    }

	//method used to find admob script and cashe new banner ad
    public void CasheAds()
    {
        // Does nothing when no object carries the admob tag. SendMessage uses the default
        // RequireReceiver, so an admob object without a CacheInterstitialNew method logs an error.
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("CacheInterstitialNew");
        }
    }

	//method used to find admob script and show video ads for gem and cash
    public void ShowVideoAds()
    {
        // Same lookup as CasheAds; this asks the ad object to play a rewarded video.
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowVideoAdsAchievement");
        }
    }

    //method used to open banner ads
    public void showad()
    {
        // Same lookup as CasheAds; this asks the ad object to show the main-menu ad.
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowAdsMainMenu");
        }
    }

	//button used to open achievements
    public void achievementbtn_()
    {
		//play the button sound
        _audio.Play();

		//activate achievement panel under which achievements are added
        achievementPanel.gameObject.SetActive(true);

		//deactivate the main menu
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(false);

		//cash banner ad
        CasheAds();
    }

	//method used to go back from the achievements to main menu
    public void achieveBackbtn_()
    {
		//play the button sound
        _audio.Play();

		//deactivate achievement panel
        achievementPanel.gameObject.SetActive(false);

		//activate the main menu
        GameObject.Find("Main Menu").transform.GetChild(0).gameObject.SetActive(true);

		//update the current coins
        UpdateCoins();
    }

	//method is used to quit applcation
    public void Applicationquit_()
    {
		//play the button sound
        _audio.Play();

		//quit the application
        Application.Quit();

		//cash banner ads
        CasheAds();
    }

	//method used to deactivate the quitpanel
    public void QuitpanelOFF()
    {
		//play the sound
        _audio.Play();

		//deactivate the quitpanel
        quitPanel.gameObject.SetActive(false);
    }

    //method used to activate the quit panel
    public void QuitPanel()
    {
		//play the sound
        _audio.Play();

		//activate quit panel
        quitPanel.gameObject.SetActive(true);
    }

	//method is used to get 1 Gem for watching video if method is triggered then the watchvideogem is activated which is another panel with play button for video ads
    public void WatchVideoGem()
    {
		//activate the watchvideo panel
        watchVideoGem.SetActive(true);

		//find admob tag if found then deactive the watch video button if no video ads available
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        // Without an admob object the button keeps whatever interactable state it already had.
        if (admob != null)
        {
            // The admob object must carry an adshandler, or GetComponent returns null and this
            // throws.
            watchVideoGembutton.interactable = admob.GetComponent<adshandler>().HasVideoAdsAchievement();
        }

		//cash banner ads
        CasheAds();
    }

	//method used to get 2500 coins for watching ad, it activated watchvideocash panel which is another panel with video play button
    public void WatchVideoCash()
    {
		//activate the watchvideo panel
        watchVideoCash.SetActive(true);

		//find admob tag if found then deactive the watch video button if no video ads available
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            // Gems and coins share the same video check, so both buttons are enabled or disabled
            // together.
            watchVideoCashbutton.interactable = admob.GetComponent<adshandler>().HasVideoAdsAchievement();
        }

		//cash banner ads
        CasheAds();
    }

	//method used to close the Gem video panel
    public void WatchVideoGemOff()
    {
        watchVideoGem.SetActive(false);
    }


	//method used to close the Coin video panel
    public void WatchVideoCashOff()
    {
        watchVideoCash.SetActive(false);
    }

	//method used to close Gem video panel and play the video and add 1 gem to the current gems
    public void WatchVideoGemYes()
    {
		//de activate the Gem video ads panel
        watchVideoGem.SetActive(false);


	    //show rewarded video ad for gems first
        ShowVideoAds();
		//cashe the banner ad
        CasheAds();

		//add 1 gem to the current gems
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1);
		//update the coins
        UpdateCoins();
    }

	//method used to close Coins video panel and play the video and add 2500 coins to the current coins
    public void WatchVideoCashYes()
    {
		//de activate the Coins video ads panel
        watchVideoCash.SetActive(false);

		//show rewarded video ad first
        ShowVideoAds();
		//cash the banner ad
        CasheAds();

		//add 2500 coins to the current coins
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 2500);
		//update the coins
        UpdateCoins();
    }
}
