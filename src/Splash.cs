/*
 * Counts frame time down from one second, then loads the scene at build index one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class Splash : MonoBehaviour
{
    public GameObject consentpopup;
    private void Start()
    {
        StartCoroutine(Delay_(1));
    }
    IEnumerator Delay_(float time_)
    {
        while(time_ >0 )
        {
            // Each frame's duration is subtracted once per yield; a zero or negative time skips
            // the wait entirely.
            time_ -= Time.deltaTime ;
            yield return new WaitForEndOfFrame();
        }
        SceneManager.LoadScene(1);
    }
}
