/*
 * Drives the level-select screen. On wake it asks an object tagged admob to cache and show ads. On
 * start it applies the saved sound setting and collects the child buttons of levelButtons. It then
 * pages between two sets of eight buttons, while Escape or BackToMenu load scene index 1 through a
 * loading-screen prefab.
 */
using UnityEngine;

public class LevelScreen : MonoBehaviour {

	public GameObject levelButtons;

	GameObject[] buttons;
	Animator anim;
	AudioSource _audio;

	/// <summary>
	/// Ad requests go out before Start, and each ad helper does nothing when no object tagged admob
	/// exists.
	/// </summary>
	void Awake(){
		CasheAds();
		showad();
	}
	// Use this for initialization
	void Start () {
		_audio = gameObject.GetComponent<AudioSource> ();

		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			AudioListener.volume = 1f;
		} else {
			AudioListener.volume = 0f;
		}

		_audio = gameObject.GetComponent<AudioSource> ();

		// Buttons are stored in child order, so index i is the i-th child of levelButtons.
		buttons = new GameObject[levelButtons.transform.childCount];
		anim = levelButtons.GetComponent<Animator> ();

		for (int i = 0; i < levelButtons.transform.childCount; i++) {
			buttons [i] = levelButtons.transform.GetChild (i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject load = Instantiate(Resources.Load ("loading screen canvas")) as GameObject;
			load.SendMessage ("LoadLevel", 1);
			_audio.Play ();
		}
	}


	public void BackToMenu(){
		GameObject load = Instantiate(Resources.Load ("loading screen canvas")) as GameObject;
		load.SendMessage ("LoadLevel", 1);
		_audio.Play ();
	}

	/// <summary>
	/// Hides buttons 0–7 and shows 8–15, so levelButtons needs at least sixteen children; Previous
	/// reverses this and sets animator State to 1.
	/// </summary>
	public void Next(){
		_audio.Play ();
		anim.SetInteger ("State", 2);
		for (int i = 0; i < 8; i++) {
			buttons [i].SetActive (false);
			buttons [i + 8].SetActive (true);
		}
	}

	public void Previous(){
		_audio.Play ();
		anim.SetInteger ("State", 1);
		for (int i = 0; i < 8; i++) {
			buttons [i].SetActive (true);
			buttons [i + 8].SetActive (false);
		}
	}

	public void CasheAds ()
	{
		GameObject GoogleAds;
		GoogleAds  = GameObject.FindGameObjectWithTag("admob");
		if (GoogleAds != null) {
			GoogleAds.SendMessage("CacheInterstitialNew");
		} 
	}
	public void ShowVideoAds()
	{
		GameObject GoogleAds;
		GoogleAds  = GameObject.FindGameObjectWithTag("admob");
		if(GoogleAds != null)
		{
			GoogleAds.SendMessage("ShowVideoAdsAchievement");
		}
	}
	public void  showad()
	{
		GameObject GoogleAds;
		GoogleAds  = GameObject.FindGameObjectWithTag("admob");
		if (GoogleAds != null) {
			GoogleAds.SendMessage("ShowAdsMainMenu");
		}
	}
}
