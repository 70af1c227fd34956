using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

//counts the rings of a running level and completes it; its object is tagged "LevelManager"
public class LevelManager : MonoBehaviour
{
    public int collectedRings;
    public bool destructionMode_;
    public GameObject Car_;
    public float SpeedTrap_Score;
    //speed of the car in MPH at each radar
    public List<float> speedTrapArray = new List<float>();
    //the rings at the scene's root, named "0", "1", ... in the order they are taken
    public GameObject[] rings;

    void OnEnable()
    {
        collectedRings = 0;
        SpeedTrap_Score = 0;
        speedTrapArray.Clear();
        //in destruction mode every ring shows, otherwise only the first
        for (int i = 0; i < rings.Length; i++)
        {
            rings[i].SetActive(destructionMode_ || i == 0);
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < rings.Length; i++)
        {
            rings[i].SetActive(false);
        }
    }

    //method used to show the ring whose name is collectedRings
    public void NextRing()
    {
        if (!destructionMode_ && collectedRings < rings.Length)
        {
            rings[collectedRings].SetActive(true);
        }
    }

    //method is called for each ring taken, and completes the level when the goal is met
    public void IsTaskComplete()
    {
        CanvasManager_ canvasManager_ = GameObject.Find("Canvas").GetComponent<CanvasManager_>();
        MissionManager missionManager_ = canvasManager_.missionManager_;
        MissionManager.Mission mission = missionManager_.mission_[missionManager_.missionindex];

        if (mission.missionType == 1)
        {
            speedTrapArray.Add(Car_.GetComponent<Rigidbody>().velocity.magnitude * 2.23694f);
            SpeedTrap_Score = speedTrapArray.Max();
        }

        //the destruction target grows by 5 with each clear, as CanvasManager_ shows it
        int goal = mission.missionType == 0 ? mission.target + 5 * PlayerPrefs.GetInt("Mission" + missionManager_.missionindex, 0) : rings.Length;
        if (collectedRings != goal)
        {
            return;
        }
        canvasManager_.LevelComplete(this);

        //in career play level n is build index n+3, and its clear unlocks level n+1
        int nextLevel = SceneManager.GetActiveScene().buildIndex - 2;
        if (PlayerPrefs.GetString("Mode") == "Career" && PlayerPrefs.GetInt("LevelComplete", 1) < nextLevel)
        {
            PlayerPrefs.SetInt("LevelComplete", nextLevel);
        }
    }
}
