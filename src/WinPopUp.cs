using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//script is used to handle in game stuffs like pause button, loseing, winning etc.
public class WinPopUp : MonoBehaviour
{

    //gameobject for each canvas
    private GameObject destructionObj, timerobj, speedTrap_Obj;
	//link to mission manager and canvas manager scripts
    public MissionManager missionManager;
    /// <summary>
    /// Overwritten in Start by a lookup of the object named "Canvas", so the inspector value is not
    /// kept.
    /// </summary>
    public CanvasManager_ canvasManager_;

    //button for video cash
    public Button Cash2X;

	// Use this for initialization
	void Start () {
		//cash banner ad
        CasheAds();

		//link to this canvasmanager
        canvasManager_ = GameObject.Find("Canvas").GetComponent<CanvasManager_>();
    }

    //method is used to load level selection from the winpopup panel
    public void LevelScreen()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before leaving a
        // paused game.
        Time.timeScale = 1;
        SceneManager.LoadScene("Level Selection");
    }

	//method is used to restart the whole game
    public void Restart()
    {
		//show ads
        ShowVideoAds();

		//set time scale to 1 as pause might be activated
        Time.timeScale = 1;
		//load the current scene the player is on
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

	//method is used to go to the main menu
    public void Home()
    {
		//set time scale to 1 as pause might be activated
        Time.timeScale = 1;
		//load the main menu scene
        SceneManager.LoadScene("Main Menu");
    }

	//method to look for the admob tagged container and call method to cash banner ad
    public void CasheAds()
    {
        // Does nothing when no object carries the admob tag.
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("CacheInterstitialNew");
        }
    }

	//method to look for the admob tagged container and call method to show video ad
    public void ShowVideoAds()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowVideoAdsAchievement");
        }
    }

	//method to look for the admob tagged container and call method to show new banner ad
    public void showad()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowAdsMainMenu");
        }
    }
	
	//method called when this gameobject is activated
    void OnEnable()
    {
        // Runs each time the popup is shown, so video availability is checked again for every
        // result. Cash2X is optional.
        if (Cash2X != null)
        {
            GameObject admob = GameObject.FindGameObjectWithTag("admob");
            if (admob != null)
            {
                // The admob object must carry an adshandler, or this throws.
                Cash2X.interactable = admob.GetComponent<adshandler>().HasVideoAdsAchievement();
            }
        }
    }

	//method to play next level, it activate the game play canvas and deactivate the winpopup, and activate the mission manager
    public void GameContinue()
    {
        missionManager.LevelClear_();
        missionManager.gameObject.SetActive(true);
        // LevelComplete appends radar lines, so the list is emptied before the next run.
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().speedTrapList.text = string.Empty;
        // The method keeps running after this object is deactivated. GameObject.Find below only
        // finds active objects, so "Canvas" must be active.
        gameObject.SetActive(false);
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().HUD_.gameObject.SetActive(true);
    }

	//method used to play next level if the user watched the 2x reward ads
    public void GameContinue2x()
    {

		//add 2x coins to the current coins
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().Reward2x();
		//cash banner ad
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().CasheAds();
		//show video ad
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().ShowVideoAds();

		//play next level, it activate the game play canvas and 
		//deactivate the winpopup, and activate the mission manager
        missionManager.LevelClear_();
        // Same steps as GameContinue; keep the two in step.
        missionManager.gameObject.SetActive(true);
        // Cleared for the same reason as in GameContinue, since LevelComplete appends radar lines.
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().speedTrapList.text = string.Empty;
        gameObject.SetActive(false);
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().HUD_.gameObject.SetActive(true);
		
		//cash banner ad
        CasheAds();
    }

	//method used to restart the missoin in case if the mission is free
    public void MissionRestart_FreeMode()
    {
	    //play the next level, it activates all the required canvases
        GameContinue();

		//all the canvas stuffs are deactivated and stuff is activated in the GameContinue method so we activates the HUD which would be all the game buttons
        transform.root.GetComponent<CanvasManager_>().HUD_.SetActive(true);

		//start the mission again
        missionManager.MissionStartButton();

		//emtpy the speedtrap list containing all the speedtrap value the user crossed
        GameObject.Find("Canvas").GetComponent<CanvasManager_>().speedTrapList.text = string.Empty;
    }
}
