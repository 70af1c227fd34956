// Stand-in for the ad service on the object tagged "admob", which can't be had: no network; a
// cached ad is ready until it is shown, and each call prints what was asked.
using UnityEngine;

public class adshandler : MonoBehaviour
{
    bool ready;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void CacheInterstitialNew()
    {
        ready = true;
        Debug.Log("ads: CacheInterstitialNew");
    }

    public void ShowVideoAdsAchievement()
    {
        Show("ShowVideoAdsAchievement");
    }

    public void ShowAdsMainMenu()
    {
        Show("ShowAdsMainMenu");
    }

    public bool HasVideoAdsAchievement()
    {
        return ready;
    }

    void Show(string what)
    {
        Debug.Log("ads: " + what + (ready ? "" : ", none ready"));
        ready = false;
    }
}
