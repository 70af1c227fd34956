using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the level HUD to the win or lose popups and pays mission rewards.
/// </summary>
public class CanvasManager_ : MonoBehaviour
{
    public GameObject losePopup;
    public GameObject[] completePopup;
    public GameObject speedTrap_Canvas;
    public GameObject destruction_Canvas;
    public GameObject scorePopUp_Canvas;
    public GameObject timer_Canvas;
    public GameObject[] AllPopUps;
    public GameObject achievementPopUp;
    public GameObject setingPopUp;
    public Text[] rewards;
    public Text[] target_;
    public Text speedTrapList;
    public GameObject HUD_;

    public MissionManager missionManager_;
    public RVP.MobileInput mobileInput_;

    // Start is called before the first frame update
    void Start()
    {
        //cash banner ad
        CasheAds();
    }

    //gameover method is used when player loses
    public void GameOver()
    {
		//activate losepopup
        losePopup.SetActive(true);

		//hide other stuff
        timer_Canvas.SetActive(false);
        destruction_Canvas.SetActive(false);
        scorePopUp_Canvas.SetActive(false);
        speedTrap_Canvas.SetActive(false);
        HUD_.SetActive(false);

		//deactivate input
        mobileInput_.InputResetter();

		//show video ad
        ShowVideoAds();

		//cash new banner
        CasheAds();
    }



  
	//method is used when player completes level
    public void LevelComplete(LevelManager levelManager_)
    {
		//hide the other canvases
        timer_Canvas.SetActive(false);
        destruction_Canvas.SetActive(false);
        scorePopUp_Canvas.SetActive(false);
        speedTrap_Canvas.SetActive(false);
        HUD_.SetActive(false);

		//based on the type of mission different canvas is activated 0 is for destruction mode which is Crash Mode
        completePopup[missionManager_.mission_[missionManager_.missionindex].missionType].SetActive(true);

		//add coins to the current coins
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + missionManager_.mission_[missionManager_.missionindex].reward*(1+ PlayerPrefs.GetInt("Mission"+ missionManager_.missionindex,0)));
        // Payout is reward * (1 + Mission count), with the count read before it is raised below.
        // For reward 100: first clear 100, second 200, third and later 300. missionType indexes
        // both completePopup and rewards, so each needs an entry per type.
        rewards[missionManager_.mission_[missionManager_.missionindex].missionType].text = (missionManager_.mission_[missionManager_.missionindex].reward * (1 + PlayerPrefs.GetInt("Mission" + missionManager_.missionindex, 0))).ToString();

		//detsruction mode is 0 so check which mode is enabled
        if (missionManager_.mission_[missionManager_.missionindex].missionType == 0)//for destruction mode
        {
			//save the target characters
            target_[0].text = (levelManager_.collectedRings + "/" + (missionManager_.mission_[missionManager_.missionindex].target+5* PlayerPrefs.GetInt("Mission" + missionManager_.missionindex, 0))).ToString();
			// The key uses difficulity[count], with count always between 0 and 2, so difficulity
			// needs at least three entries.
			PlayerPrefs.SetFloat("Destruction" + missionManager_.difficulity[PlayerPrefs.GetInt("Mission" + missionManager_.missionindex)], PlayerPrefs.GetFloat("Destruction" + missionManager_.difficulity[PlayerPrefs.GetInt("Mission" + missionManager_.missionindex)], 0) + 1);//for destruction mode
        }
        else //if speedtrap mode is on which means mode is 1
        {
			//show the speed at which player crossed the speed trap
            target_[1].text = levelManager_.SpeedTrap_Score.ToString("0");
            Debug.Log("Mission Difficulty " + missionManager_.difficulity[PlayerPrefs.GetInt("Mission" + missionManager_.missionindex)]);

			//save the played level data
			PlayerPrefs.SetFloat("SpeedTrap" + missionManager_.difficulity[PlayerPrefs.GetInt("Mission"+ missionManager_.missionindex)], PlayerPrefs.GetFloat("SpeedTrap"+ missionManager_.difficulity[PlayerPrefs.GetInt("Mission"+ missionManager_.missionindex)],0)+1);//for speedtrap mode
            
			//update all the speadtraps
            for (int i = 0; i < levelManager_.speedTrapArray.Count; i++)
            {
                // Appends rather than replaces. WinPopUp empties this text before the next level
                // so radars do not pile up. Radar numbers start at 0.
                speedTrapList.text += "Radar " + i + " :  <color=yellow>" + levelManager_.speedTrapArray[i].ToString("F1") + "MPH</color>\n";
            }
        }

		//add one more point to the mission so the cool achieve trophy can appear in the map
        if (PlayerPrefs.GetInt("Mission" + missionManager_.missionindex, 0) < 2)
        {
            // The cap at 2 limits the reward multiplier to 3 and the difficulity index to 2.
            PlayerPrefs.SetInt("Mission" + missionManager_.missionindex, PlayerPrefs.GetInt("Mission" + missionManager_.missionindex) + 1);
        }

		//deactivate the input
        mobileInput_.InputResetter();

		//show video ads
        ShowVideoAds();
		//cash banner ad
        CasheAds();
    }

	//method will look for the cotainer that has banner ad ink and shows a new one
    public void CasheAds()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            // Does nothing when no object carries the admob tag.
            admob.SendMessage("CacheInterstitialNew");
        }
    }

    //method will look for the cotainer that has video ad ink and shows a new one
    public void ShowVideoAds()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowVideoAdsAchievement");
        }
    }

    //method will look for the cotainer that has banner ad ink and shows a new one
    public void showad()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("admob");
        if (admob != null)
        {
            admob.SendMessage("ShowAdsMainMenu");
        }
    }

	//method used to double the coins if reward ad is watched
    public void Reward2x()
    {
        // Called after LevelComplete, so it adds again what LevelComplete paid and its rewards text shows.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + int.Parse(rewards[missionManager_.mission_[missionManager_.missionindex].missionType].text));
    }
}
