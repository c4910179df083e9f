/*
 * Hides the ui panel one second after load and offers quit and return-to-menu button actions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game : MonoBehaviour
{
    public GameObject ui;

    void Start(){
        Invoke("deneme",1f);
    }

    void deneme()
    {
        ui.SetActive(false);
    }

    public void quit(){
        Application.Quit();
    }

    public void menu(){
        SceneManager.LoadScene("start_scene");
    }
}
