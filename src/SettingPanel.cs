/*
 * Restores saved player settings into a Unity settings panel each time it is enabled, and writes
 * the player's choices back to PlayerPrefs. OnEnable finds the music AudioSource, then reapplies
 * shadows, slider values, quality, flip state and control mode. Most setters mark the current
 * choice by activating the first child of one button and deactivating it on the other. While the
 * panel is active, Update copies both slider values into the music source and the global listener
 * volume every frame. OnDisable saves those volumes, and each button handler stores a value and
 * then calls the matching setter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Advertisements;

public class SettingPanel : MonoBehaviour {

//in-game
	public Button soundON;
	public Button soundOFF;
	public Sprite onImage_;
	public Sprite offImage_;
	public Button lowSetting;
	public Button highSetting;
	public Button shadowOn;
	public Button shadowOff;

	//traffic stuffss
	public Button trafficOn;
	public Button trafficOff;

	//SoundPanel
	public Slider music;
	public Slider sound;
	public Button soundDisplay;
	public Button controlButton;
	public Button statesButton;
	//contorl flip
	public Button flipControlOn;
	public Button flipControlOff;

	//control type
	public Button tiltCtrl;
	public Button buttonCtrl;

	//GameObject
	public GameObject soundDisplayPanel;
	public GameObject control;
	public GameObject statesPanel;

	private float musicVolume;
	private float soundVolume;

	public bool isMainMenu;

	AudioSource musicSource;
	Cubemap cube_Map;

	void Start(){
		// OnEnable runs before Start, so on first enable this level 2 replaces whatever level
		// Qualitysetter_ has just applied from the saved setting.
		QualitySettings.SetQualityLevel(2,true);

	}

	void Update(){
		
		// Because this runs every frame, AudioListener.volume follows the sound slider even after
		// Sound has set it to 0 or 1.
		MusicVolume();
		SoundVolume();
	}

	void OnEnable(){
		// Looks up the object by name, and uses the Canvas AudioSource when the camera object has
		// none.
		musicSource = GameObject.Find("Main Camera").gameObject.GetComponent<AudioSource>();
		if(musicSource == null){
			musicSource = GameObject.Find("Canvas").gameObject.GetComponent<AudioSource>();
		}
		// The default of 1 means shadows start on when nothing has been saved.
		if(PlayerPrefs.GetInt("ShadowToggle",1)==1){
			ShadowChangeOn();
		}else{
			ShadowChangeOff();
		}
		SoundStatus();
		Qualitysetter_(); //quality
		FlipControlSetter();
		ControlsInit();
		
	}

	void OnDisable(){
		// Saves the values read back from the source and listener, which Update keeps equal to the
		// sliders.
		PlayerPrefs.SetFloat("MusicVolume",musicSource.volume);
		PlayerPrefs.SetFloat("SoundVolume",AudioListener.volume);
	}

	void SoundStatus(){
		// The defaults are 0.07 for music and 1 for sound when nothing has been saved.
		music.value = PlayerPrefs.GetFloat("MusicVolume",0.07f);
		sound.value = PlayerPrefs.GetFloat("SoundVolume",1f);
	}

	/// <summary>
	/// When on is true, this stores Sound = 0, disables the camera's listener, zeroes the volume
	/// and swaps the two button sprites. When on is false, it does the reverse.
	/// </summary>
	public void Sound(bool on) {
 		if (on) {
			PlayerPrefs.SetInt("Sound", 0);
            GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
            soundON.gameObject.GetComponent<Image>().sprite = offImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = onImage_;
            AudioListener.volume = 0;
 		}
		if (!on) {
			soundON.gameObject.GetComponent<Image>().sprite = onImage_;
            soundOFF.gameObject.GetComponent<Image>().sprite = offImage_;
			PlayerPrefs.SetInt("Sound", 1);
			GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;			
			AudioListener.volume = 1;
		}  
	}

	public void qualiySetting_(int index){
		PlayerPrefs.SetInt("Quality",index);
		Qualitysetter_();
	}

	/// <summary>
	/// GetInt without a default returns 0 when nothing is saved, so that case takes the low branch.
	/// Any saved value other than 0 or 2 changes nothing.
	/// </summary>
	void Qualitysetter_(){
		if(PlayerPrefs.GetInt("Quality")==0){
			// In the main menu, the low branch updates only the UI markers and leaves reflections
			// and the quality level as they are.
			if(!isMainMenu){
				Debug.Log("mainmenu");
				RenderSettings.defaultReflectionMode = DefaultReflectionMode.Skybox;
				QualitySettings.SetQualityLevel(0,true);
			}
			//UI change
			lowSetting.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			highSetting.gameObject.transform.GetChild(0).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Quality")==2){
			Debug.Log("mainmenu 2");
			// Loads the cubemap from a Resources folder and uses it as the custom reflection
			// source.
			cube_Map = Resources.Load("Bridge cubemap") as Cubemap;
			RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
			RenderSettings.customReflection = cube_Map;
			QualitySettings.SetQualityLevel(2,true);
			//UI change
			lowSetting.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			highSetting.gameObject.transform.GetChild(0).gameObject.SetActive(true);

		}
	}

	public void ShadowChangeOff(){
		if(!isMainMenu){
			// Tries the name "Directional light" and falls back to "Directional Light", because
			// the light may use either capitalization.
			if(GameObject.Find("Directional light") == null){
				GameObject.Find("Directional Light").gameObject.GetComponent<Light>().shadows = LightShadows.None;
			}else{
				GameObject.Find("Directional light").gameObject.GetComponent<Light>().shadows = LightShadows.None;
			}
		}
		PlayerPrefs.SetInt("ShadowToggle",0);
		shadowOn.transform.GetChild(0).gameObject.SetActive(false);
		shadowOff.transform.GetChild(0).gameObject.SetActive(true);
	}
	
	public void ShadowChangeOn(){
		// Unlike ShadowChangeOff, this changes the light even when isMainMenu is set.
		if(GameObject.Find("Directional light") == null){
				GameObject.Find("Directional Light").gameObject.GetComponent<Light>().shadows = LightShadows.Soft;
		}else{
			GameObject.Find("Directional light").gameObject.GetComponent<Light>().shadows = LightShadows.Soft;
		}
		PlayerPrefs.SetInt("ShadowToggle",1);
		
		shadowOn.transform.GetChild(0).gameObject.SetActive(true);
		shadowOff.transform.GetChild(0).gameObject.SetActive(false);
	}

	public void MusicVolume(){
		
		musicSource.volume = music.value;
	}

	public void SoundVolume(){
		
		AudioListener.volume = sound.value;
	}

	public void SoundDisplayyPanel(){
		control.SetActive(false);
		soundDisplayPanel.SetActive(true);
		statesPanel.SetActive(false);
		// The active tab gets the darkest blue (7,30,64), the other blue tab gets (13,46,96), and
		// the states button stays gray.
		soundDisplay.gameObject.GetComponent<Image>().color = new Color32(7, 30, 64, 255);
		controlButton.gameObject.GetComponent<Image>().color = new Color32(13, 46, 96, 255);
		statesButton.gameObject.GetComponent<Image>().color = new Color32(60, 58, 59, 255);
	}
	public void ControlPanel(){
		control.SetActive(true);
		soundDisplayPanel.SetActive(false);
		statesPanel.SetActive(false);
		soundDisplay.gameObject.GetComponent<Image>().color = new Color32(13, 46, 96, 255);
		controlButton.gameObject.GetComponent<Image>().color = new Color32(7, 30, 64, 255);
		statesButton.gameObject.GetComponent<Image>().color = new Color32(60, 58, 59, 255);
	}
	public void StatesPanel(){
		control.SetActive(false);
		soundDisplayPanel.SetActive(false);
		statesPanel.SetActive(true);
		soundDisplay.gameObject.GetComponent<Image>().color = new Color32(60, 58, 59, 255);
		controlButton.gameObject.GetComponent<Image>().color = new Color32(60, 58, 59, 255);
		statesButton.gameObject.GetComponent<Image>().color = new Color32(48, 48, 48, 255);
	}

	//traffic stuff
	public void Traffic(int check_){
		// Only 1 and 0 are handled. Any other value leaves the stored TrafficState and the markers
		// unchanged.
		if(check_ == 1){
			PlayerPrefs.SetInt("TrafficState",1);
			trafficOn.gameObject.transform.GetChild(0).gameObject.SetActive(true);

			trafficOff.gameObject.transform.GetChild(0).gameObject.SetActive(false);

		}else if(check_ == 0){
			PlayerPrefs.SetInt("TrafficState",0);
			trafficOn.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			trafficOff.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	//control flip
	public void FlipControl(int flipValue){
		Debug.Log("Flip Value : " + flipValue);
		PlayerPrefs.SetInt("FlipControl",flipValue);
		FlipControlSetter();
	}

	public void FlipControlSetter(){

		// With the default of 0, the off marker shows when no flip value has been saved. Values
		// other than 0 and 1 leave the markers untouched.
		if(PlayerPrefs.GetInt("FlipControl",0) == 0){
			Debug.Log("control 0");
			flipControlOn.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			flipControlOff.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}else if(PlayerPrefs.GetInt("FlipControl",0) == 1){
			Debug.Log("control 1");
			flipControlOn.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			flipControlOff.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	//Controls Set
	public void SetControlsMode(string controls_){
		PlayerPrefs.SetString("GameMode",controls_);
		ControlsInit();
	}
	void ControlsInit(){
		// Vector4 converts implicitly to Color, so the unselected button keeps its color but drops
		// to 60% alpha.
		Vector4 notSelected = new Vector4(1f,1f,1f,0.6f);
		Vector4 selected = new Vector4(1f,1f,1f,1f);
		 // Any stored string other than "Tilt", including the default "Button", highlights button
		 // control.
		 if(PlayerPrefs.GetString("GameMode","Button") == "Tilt"){
		 	buttonCtrl.gameObject.GetComponent<Image>().color = notSelected;
		 	tiltCtrl.gameObject.GetComponent<Image>().color =selected;
		 }else{
		 	tiltCtrl.gameObject.GetComponent<Image>().color =notSelected;
		 	buttonCtrl.gameObject.GetComponent<Image>().color = selected;
		 }
	}
}
