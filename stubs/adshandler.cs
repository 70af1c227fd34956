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
        Debug.Log("ads: cache");
    }

    public void ShowVideoAdsAchievement()
    {
        Show("video");
    }

    public void ShowAdsMainMenu()
    {
        Show("main menu ad");
    }

    public bool HasVideoAdsAchievement()
    {
        return ready;
    }

    void Show(string what)
    {
        Debug.Log(ready ? "ads: show " + what : "ads: no " + what + " ready");
        ready = false;
    }
}
