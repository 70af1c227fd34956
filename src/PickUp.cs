/*
 * Ring pickup that the car must collect in order. When a collider whose root is tagged Car enters,
 * the ring counts only if the level manager's collectedRings matches this object's name or
 * destruction mode is on. It then advances the manager and hides its own root.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickUp : MonoBehaviour {
	public LevelManager _LevelManager;
	AudioSource _audio;
	public Sprite checkpoint;

	void Start () {
		_audio = gameObject.GetComponent<AudioSource> ();
		// The ring named 0 is retagged and muted, and it also skips the ring sound on pickup.
		if (gameObject.name == "0") {
			gameObject.tag = "PickUp";

			_audio.mute = true;
		}
		_LevelManager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<LevelManager>();
	}
	void Update(){
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.transform.root.tag != "Car") {
			return;
		}
		if (_LevelManager == null) {
			_LevelManager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<LevelManager>();
		}
		// For example, with collectedRings at 3, only the ring named 3 counts.
		if (_LevelManager.collectedRings.ToString () == gameObject.name ||_LevelManager.destructionMode_) {
			if (gameObject.name != "0") {
				AudioClip clip = Resources.Load("RingSound") as AudioClip;
				AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
			}
			_LevelManager.collectedRings++;
			_LevelManager.IsTaskComplete();
			_LevelManager.NextRing();
			transform.root.gameObject.SetActive (false);
		}
	}

	void ToLookAtCar_(){
		gameObject.transform.LookAt (_LevelManager.Car_.transform);
	}


}
