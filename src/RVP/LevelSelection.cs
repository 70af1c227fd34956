/*
 * Level button that unlocks when the saved LevelComplete value (default 1) is at least the number
 * in its object name, or when _Lock is set, and loads the matching scene when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RVP
{
	public class LevelSelection : MonoBehaviour {

		public bool _Lock;

		void Start () {
			gameObject.transform.GetChild (0).GetComponent<Text> ().color = new Color (91f/255f,9f/255f,9f/255f,255f/255f);
			if (PlayerPrefs.GetInt ("LevelComplete", 1) >= int.Parse (gameObject.name) || _Lock) 
			{
				transform.GetChild (1).gameObject.SetActive (false);
				gameObject.GetComponent<Button> ().interactable = true;
			}
			else 
			{
				// Locked buttons show child 1 and hide the text in child 0.
				gameObject.GetComponent<Button> ().interactable = false;
				transform.GetChild (1).gameObject.SetActive (true);
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (0).gameObject.GetComponent<Text> ().resizeTextMaxSize = 60;
			}
		}
		
		public void LevelChange()
		{
			GameObject load = Instantiate(Resources.Load ("loading screen canvas")) as GameObject;
			// The scene index is the level number plus three, so button 2 loads scene 5; a play
			// counter is also incremented.
			load.SendMessage ("LoadLevel", int.Parse (gameObject.name) + 3);
			PlayerPrefs.SetFloat("LevelsPlayedCount",PlayerPrefs.GetFloat("LevelsPlayedCount",0f) + 1f);
		}
	}
}
