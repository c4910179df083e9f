/*
 * Hides the start panel one second after load and resets Time.timeScale to 1. It also offers quit
 * and return-to-menu button actions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class exit : MonoBehaviour
{


    public GameObject startUI;
    void Start(){
        Invoke("Setactive",1f);
        Time.timeScale = 1f;
    }

        void Setactive()
    {
        startUI.SetActive(false);
    }

    public void quit(){
        Application.Quit();
    }

    public void menu(){
        SceneManager.LoadScene("start_scene");
    }
}
