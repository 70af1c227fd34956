/*
 * Keeps the menu hidden until the player gives consent, which is stored in PlayerPrefs. Once
 * ConsentPopUp is 1, each enable turns on ads, CB and the Splash component, then hides the popup.
 */
using UnityEngine;

public class ConscentPopup : MonoBehaviour
{
    public GameObject ads, CB;
    public Splash camera_;

    void OnEnable()
    {
        InitPopup();
    }

    void InitPopup()
    {
        if (PlayerPrefs.GetInt("ConsentPopUp", 0) == 1)
        {
            ads.SetActive(true);
            CB.SetActive(true);
            camera_.enabled = true;
            gameObject.SetActive(false);
            Debug.Log("main menu loading");
        }
    }

    public void ConscentAccept()
    {
        PlayerPrefs.SetInt("ConsentPopUp", 1);
        // Reuses InitPopup so that accepting now and later enables take the same path.
        InitPopup();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.facebook.com/notes/example-studio/privacy-policy/000000000000000/");
    }
}
