using UnityEngine;

//starts the chosen mission and ends it; this object is off while a mission runs
public class MissionManager : MonoBehaviour
{
    [System.Serializable]
    public class Mission
    {
        //0 is destruction, 1 is speed trap; it indexes completePopup and rewards of CanvasManager_
        public int missionType;
        public int reward;
        public int target;
        public LevelManager level;
    }

    public Mission[] mission_;
    public int missionindex;
    //three names, read by the mission's clear count: "Destruction" + name and "SpeedTrap" + name
    public string[] difficulity;

    //method used to start mission_[missionindex]
    public void MissionStartButton()
    {
        mission_[missionindex].level.gameObject.SetActive(true);

        CanvasManager_ canvasManager_ = GameObject.Find("Canvas").GetComponent<CanvasManager_>();
        canvasManager_.timer_Canvas.SetActive(true);
        if (mission_[missionindex].missionType == 0)
        {
            canvasManager_.destruction_Canvas.SetActive(true);
        }
        else
        {
            canvasManager_.speedTrap_Canvas.SetActive(true);
        }

        FindObjectOfType<DirectionalArrowScript>().CheckOnStatus(true);
        gameObject.SetActive(false);
    }

    //method used to end the running level, so the next start begins afresh
    public void LevelClear_()
    {
        mission_[missionindex].level.gameObject.SetActive(false);
    }
}
