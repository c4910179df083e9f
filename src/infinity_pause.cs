/*
 * Endless-mode pause toggle. The key saved under "pause" switches pauseUI and Time.timeScale
 * between 0 and 1, and it is ignored once infinity_manager reports game over. infinity_moment
 * reads isgamepaused to block its restart key while paused. Restartgame and menu set the time
 * scale back to 1 first, because it would otherwise stay at 0 after loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class infinity_Pause : MonoBehaviour
{
    //ui objects
    public GameObject pauseUI;
    public bool isgamepaused;
    KeyCode pauseKey;

    // Start is called before the first frame update
    void Start()
    {
        pauseKey = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pause") );
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(pauseKey) && !FindObjectOfType<infinity_manager>().isGameOver){
            if (isgamepaused)
            {
                //resume
                resume();
            }else
            //pause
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
