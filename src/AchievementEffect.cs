/*
 * Unity component holding Inspector-set positions, panel objects and an achievement manager
 * reference for the achievement panel display.
 */
using UnityEngine;

public class AchievementEffect : MonoBehaviour {

	public Vector3[] pos;
	public GameObject achievementPanel;
	public RVP.AchievementManager achievementManager;
	public GameObject[] panel_;

	private RectTransform[] rectTransform_;

	void Awake ()
	{
		for(int i = 0; i < panel_.Length; i++)
		{

		}
	}

	void OnEnable()
	{

	}

	void Start () {
	}

	void Update () {
		
	}
}
