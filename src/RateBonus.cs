using UnityEngine;
using UnityEngine.UI;

public class RateBonus : MonoBehaviour
{
    public Button rateBtn_,rateBtnSpecial_;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // RateUsManager raises EnableCount each time its popup is enabled. From the third time on,
        // the special button replaces the normal one.
        if(PlayerPrefs.GetInt("EnableCount") >= 3)
        {
            rateBtn_.gameObject.SetActive(false);
            rateBtnSpecial_.gameObject.SetActive(true);
        }
    }
}
