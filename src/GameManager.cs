/*
 * Drives one level's ending. Start records the scene's build index and hides the start panel after
 * 0.3 s. GameOver and Wingame each set a flag, so repeated calls schedule only one scene load
 * after restartDelay: a loss reloads the current scene and a win loads the next build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class GameManager : MonoBehaviour
{

    public float restartDelay = 1f;
    public bool isGameOver;
    public bool win;
    public Text scoreText;
    public GameObject LevelCompliteUI;
    public GameObject startUI;
    private int level;


    // Start is called before the first frame update
    void Start(){
    
        level = SceneManager.GetActiveScene().buildIndex;
        Invoke("StartPanel", 0.3f);
    }
    void open_level(int l)
    {
        SceneManager.LoadScene(l);
    }

    public void GameOver()
    {
        if(!isGameOver){
            isGameOver =  true;
            Invoke("Restartgame", restartDelay);
        }
    }

    public void Wingame()
    {
        if(!win){
            win =  true;
            FindObjectOfType<score>().enabled= false;
            FindObjectOfType<player_movement>().enabled = false;
            Invoke("Nextlevel", restartDelay);
            LevelCompliteUI.SetActive(true);
        }

         // This check sits outside the win flag, so it runs on every call, and progress only ever
         // rises: a stored 3 on build index 3 becomes 4, while a stored 5 stays 5.
         if(PlayerPrefs.GetInt("level", 1) <= level){
            PlayerPrefs.SetInt("level", level+1);
            PlayerPrefs.Save();
        }
    
    }
    public void Restartgame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Nextlevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
   
    }

    void StartPanel()
    {
        startUI.SetActive(false);
    }

}
