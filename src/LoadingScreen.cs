using UnityEngine;
using UnityEngine.SceneManagement;

//script on the "loading screen canvas" resource, which is sent LoadLevel with a build index
public class LoadingScreen : MonoBehaviour
{
    public void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }
}
