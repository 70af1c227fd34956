/*
 * Pause menu that resumes, restarts, returns to the main menu or aborts the current mission. Awake
 * caches an ad and finds the directional arrow, Start finds the canvas manager, and each enable
 * shows the abort button only when a LevelManager-tagged object exists. Resume, Restart, Home and
 * AbortMission each set Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RVP {
public class PausePanel : MonoBehaviour {

	GameObject destructionObj;
	GameObject timerobj;
	GameObject speedTrap_Obj;

	public MissionManager missionManager;
	public	CanvasManager_ canvasManager;
	DirectionalArrowScript directionalArrow;

	public GameObject setingsPanel_;
	public GameObject achievementPanel_;
	public GameObject abortMissionBtn_;

	// Use this for initialization
	void Start () {
		canvasManager = GameObject.Find ("Canvas").GetComponent<CanvasManager_> ();
	}
	void Awake()
	{
		CasheAds ();

		directionalArrow = FindObjectOfType<DirectionalArrowScript> ();
	}
	/// <summary>
	/// Runs on each enable so the abort button matches the current scene.
	/// </summary>
	void OnEnable(){
		MissionStatus ();
	}

public void Resume()
	{
		AudioClip clip = Resources.Load("click4") as AudioClip;
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);

		Time.timeScale = 1f;
		gameObject.SetActive (false);
	}

public void Restart()
	{
		AudioClip clip = Resources.Load("click4") as AudioClip;
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
		 Time.timeScale = 1f;
		// LoadScene takes effect on the next frame, so the restart counter below is still updated.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		PlayerPrefs.SetFloat("LevelRestarted",PlayerPrefs.GetFloat("LevelRestarted",0f) + 1f);
	}

public void Home()
	{
		AudioClip clip = Resources.Load("click4") as AudioClip;
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Main Menu");
	}
	void soundStatus(){
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			AudioListener.volume = 1f;
		} else {
			AudioListener.volume = 0f;
		}
	}
	/// <summary>
	/// Ad helpers look up the admob-tagged object on each call and do nothing if it is absent.
	/// </summary>
	public void  CasheAds()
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

	//Settings Panel

	public	void SettingsButton_(){
		
		// The settings and achievement panels toggle opposite each other, and SettingsBackBtn
		// swaps them back.
		setingsPanel_.gameObject.SetActive(true);
		achievementPanel_.gameObject.SetActive (false);
	}

public	void SettingsBackBtn(){
		
		setingsPanel_.gameObject.SetActive(false);
		achievementPanel_.gameObject.SetActive (true);
	}

	public void MissionStatus(){
		
		if (GameObject.FindGameObjectWithTag ("LevelManager") == null) {
			
			abortMissionBtn_.SetActive (false);
		} else {
			abortMissionBtn_.SetActive (true);
		}
	}

	/// <summary>
	/// Relies on canvasManager from Start and directionalArrow from Awake; if either is null, this
	/// throws partway through.
	/// </summary>
	public void AbortMission()
	{
		missionManager.LevelClear_ ();

		missionManager.gameObject.SetActive (true);
		gameObject.SetActive (false);
		GameObject.Find("Canvas").GetComponent<CanvasManager_>().HUD_.gameObject.SetActive (true);
		ResetValueHUD();
		directionalArrow.CheckOnStatus(false);
		Time.timeScale = 1f;
	}
	//Reset Values in Hud according to modes
	void ResetValueHUD(){
		
		destructionObj = canvasManager.destruction_Canvas;
		if (destructionObj.activeSelf) {
			destructionObj.SetActive (false);
		} 

		timerobj = canvasManager.timer_Canvas;
		if (timerobj.activeSelf) {
			timerobj.SetActive (false);
		}

		speedTrap_Obj = canvasManager.speedTrap_Canvas;
		if (speedTrap_Obj.activeSelf) {
			speedTrap_Obj.SetActive (false);
		}
			
	}
	}
}
