/*
 * Runs a rate-us popup whose choices are kept in PlayerPrefs. Once Rate is 1, the popup
 * deactivates itself in Awake. Each enable adds one to EnableCount, which RateBonus reads to show
 * the bonus button. The yes buttons record the rating, play the click sound, open the store page
 * and close the popup. Later only closes it, and never stores -1 in NUMOFLEVELPLAYED.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

namespace TalroDor.GeometryJump
{
    public class RateUsManager : MonoBehaviour
    {
        public int NumberOfLevelPlayedToShowRateUs = 30;

        public UnityEngine.UI.Button btnYes, btnLater, btnNever;
        public AudioClip click;
        public CanvasGroup popupCanvasGroup;

        public string iOSURL = "itms://itunes.apple.com/us/app/apple-store/id0000000000?mt=8";
        public string ANDROIDURL = "";


        //PUBLIC_METHODS
        void Awake()
        {
            if (PlayerPrefs.GetInt("Rate",0) == 1)
            {

                gameObject.SetActive(false);
            }
        }

      

        void OnEnable()
        {
            PlayerPrefs.SetInt("EnableCount", PlayerPrefs.GetInt("EnableCount", 0) + 1);
        }

        void OnDisable()
        {
           
        }

        public void OnClickedYes()
        {
            PlayerPrefs.SetInt("Rate", 1);
            PlayerPrefs.SetFloat("RateGame", 1);
            // PlayClipAtPoint plays the clip from a temporary source at the main camera, so the
            // click still sounds after this object is deactivated.
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardriving");
            gameObject.SetActive(false);
        }


        public void OnClickedYesSpecial()
        {
            PlayerPrefs.SetInt("Rate", 1);
            PlayerPrefs.SetFloat("RateGame", 1);
            // The 5000 coins are paid from the third showing on, when RateBonus shows this button.
            if (PlayerPrefs.GetInt("EnableCount") >= 3)
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
                
            }
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardriving");
            gameObject.SetActive(false);
        }

        public void OnClickedLater()
        {
            AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            gameObject.SetActive(false);
        }

        public void OnClickedNever()
        {
            PlayerPrefs.SetInt("NUMOFLEVELPLAYED", -1);
            gameObject.SetActive(false);
        }

        //PRIVATE_METHODS
        private void CheckIfPromptRateDialogue()
        {

            // The count starts from 2 when unset, so the first call stores 3. Once the incremented
            // value passes NumberOfLevelPlayedToShowRateUs (30 by default) it is not saved, so the
            // stored count stays at that cap.
            int count = PlayerPrefs.GetInt("NUMOFLEVELPLAYED", 2);
            count++;
            Debug.Log("Count" + count);
            if (count <= NumberOfLevelPlayedToShowRateUs)
            {
                PlayerPrefs.SetInt("NUMOFLEVELPLAYED", count);
            }
            
            PlayerPrefs.Save();
        }
    }
}
