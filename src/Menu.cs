/*
 * Menu buttons: one loads the Main scene, two show and hide the credits object, and Start forces a
 * 1280x720 fullscreen window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject credits;

    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = !Screen.fullScreen;
        Screen.SetResolution(1280,720, true);
    }

    public void playbutton()
    {
        SceneManager.LoadScene("Main");
    }
    public void creditsbutton()
    {
        credits.SetActive(true);
    }
    public void creditsexit()
    {
        credits.SetActive(false);
    }
}
