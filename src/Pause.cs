/*
 * Toggles level pause with the key whose name is saved under "pause" in PlayerPrefs; the key is
 * ignored once GameManager reports a loss or a win. Pausing shows pauseUI and sets Time.timeScale
 * to 0. Restartgame and menu set the time scale back to 1 before loading, because the time scale
 * stays in effect across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{


    public GameObject pauseUI;
    public bool isgamepaused;
    KeyCode pauseKey;
    
    void Start()
    {
        pauseKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pause"));
        
    }

    void Update()
    {
        if (Input.GetKeyDown(pauseKey) && !FindObjectOfType<GameManager>().isGameOver && !FindObjectOfType<GameManager>().win){

            if(isgamepaused){
                resume();
            }else
            pause();

        }
    }


        public void resume()
    {
        pauseUI.SetActive(false);
        Time.timeScale = 1f;
        isgamepaused = false;
    }

         public void Restartgame()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
        void pause()
    {
        pauseUI.SetActive(true);
        Time.timeScale = 0f;
        isgamepaused = true;
    }

         public void menu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("start_scene");
    }
}
