/*
 * Drives one achievement row in the menu UI, taking its definition from the AchievementManager on
 * the parent object and its progress from PlayerPrefs. On enable, a pause-panel row shows only the
 * title, progress and completion mark, while a normal row also chooses between collect and skip
 * buttons. Collecting, from the button or by setting achievementComplete, saves a claimed flag,
 * adds the reward to Coins, and refreshes the manager and the main menu coin display.
 */
using UnityEngine.UI;
using UnityEngine;

namespace RVP
{
	public class AchievementData : MonoBehaviour 
	{	
		public Text Title;
		public Text Reward;
		public Button skipBtn;
		public Button collectBtn;
		public Image completeImage;
		public int skipAmount;
		public bool achievementComplete;
		public bool pausePanel;
		public Image progressBar;
		public Text progressText;
		private AchievementManager AchievementManager_;
		private AchievementManager.Achievement achievementData;
        private static int testVar;

		void OnEnable ()
		{
			// The parent must carry an AchievementManager, or the lookups below fail.
			AchievementManager_ = transform.parent.GetComponent<AchievementManager>();
			if(pausePanel)
			{
				InitPausePanelAchievement();
			}
			else
			{
				skipAmount = 3;
				InitValues();
				achievementComplete = false;
			}
		}

		void Update ()
		{
			// Lets other code trigger a collect by setting the flag, which is then reset so the
			// reward is granted only once.
			if(achievementComplete)
			{
				collectbtn_ ();
				achievementComplete = false;
			}
		}
	
		public void InitValues ()
		{
			// Object names must parse as integers; with three slots per tier, tier 2 and name "1"
			// give index 7.
			achievementData = AchievementManager_.Achieve_Data (3 * PlayerPrefs.GetInt ("TierNo") + int.Parse (gameObject.name));

			Title.text = achievementData.statement_;
			Reward.text = achievementData.reward_.ToString () + " $";
			if(PlayerPrefs.GetInt("Achievement" + gameObject.name, 0) == 1)
			{
				collectBtn.gameObject.SetActive(false);
				completeImage.gameObject.SetActive(true);
				skipBtn.gameObject.SetActive(false);
			}
			else
			{
				if (PlayerPrefs.GetFloat(achievementData.playerPref_) >= achievementData.achievementValue) {
					collectBtn.gameObject.SetActive(true);
					skipBtn.gameObject.SetActive(false);
				} else {
					collectBtn.gameObject.SetActive(false);
					skipBtn.gameObject.SetActive(true);
				}

				// Skip is disabled only when gems are below skipAmount and the goal is still
				// unmet.
				if(PlayerPrefs.GetInt("Gems", 0) < skipAmount && PlayerPrefs.GetFloat(achievementData.playerPref_) < achievementData.achievementValue)
				{
					skipBtn.interactable = false;
				}
				else
				{
					skipBtn.interactable = true;
				}
			}
				Debug.Log(gameObject.name + ":::" + achievementData.achievementValue);
				Debug.Log(gameObject.name + ":::" + PlayerPrefs.GetFloat(achievementData.playerPref_));
			// Fill is progress over goal; 50 of 200 gives 0.25.
			progressBar.fillAmount = PlayerPrefs.GetFloat(achievementData.playerPref_)/achievementData.achievementValue;
			progressText.text = PlayerPrefs.GetFloat(achievementData.playerPref_).ToString("0") + "/" + achievementData.achievementValue;
		}

		public void  collectbtn_ ()
		{
			PlayerPrefs.SetInt("Achievement" + gameObject.name, 1);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt("Coins", 0) + achievementData.reward_);
			// Lets the manager refresh after the balance changes.
			GameObject.Find("Achievement Manager").GetComponent<AchievementManager>().Cash();;
			collectBtn.gameObject.SetActive(false);
			completeImage.gameObject.SetActive(true);
			GameObject.Find("Main Menu").gameObject.GetComponent<MainMenu>().UpdateCoins();
			GameObject.Find("Achievement Manager").GetComponent<AchievementManager>().IsTierComplete();
		}

		void InitPausePanelAchievement ()
		{

			achievementData = AchievementManager_.Achieve_Data (3 * PlayerPrefs.GetInt ("TierNo") + int.Parse (gameObject.name));

			Title.text = achievementData.statement_;

			progressBar.fillAmount = PlayerPrefs.GetFloat(achievementData.playerPref_)/achievementData.achievementValue;
			progressText.text = PlayerPrefs.GetFloat(achievementData.playerPref_).ToString("0") + "/" + achievementData.achievementValue;

			// Shows complete once the goal is reached, even if the reward has not been collected.
			if (PlayerPrefs.GetFloat(achievementData.playerPref_) >= achievementData.achievementValue || PlayerPrefs.GetInt("Achievement" + gameObject.name) == 1) {
				completeImage.gameObject.SetActive(true);
			}
			else{
				completeImage.gameObject.SetActive(false);
			}
			
		}
	}
}
