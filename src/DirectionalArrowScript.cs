using UnityEngine;

//shows or hides the mission arrow, its first child; this object itself stays active so it can be found
public class DirectionalArrowScript : MonoBehaviour
{
    public void CheckOnStatus(bool status)
    {
        transform.GetChild(0).gameObject.SetActive(status);
    }
}
