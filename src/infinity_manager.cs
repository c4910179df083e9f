/*
 * Runs the endless mode's end screen. Start hides the start panel after 0.3 s and reads the stored
 * high score. game_over sets isGameOver, takes the floored z position of the player as the score
 * and disables its movement. One second later gameover2 saves any new high score and swaps ui1 for
 * ui2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class infinity_manager : MonoBehaviour
{

    public bool isGameOver;
    public float restartDelay = 1f;
    public GameObject start;

    public GameObject ui1;
    public GameObject ui2;

    //text objects
    public Text s1;
    public Text s2;
    public Text s3;

    //variable about score
    int high_score;
    int score;

    // Start is called before the first frame update
    void Start(){
        Invoke("panel", 0.3f);
        high_score = PlayerPrefs.GetInt("high_score", 0);
    
    }


    public void game_over()
    {
        if(!isGameOver){
            isGameOver =  true;
            float value = FindObjectOfType<infinity_moment>().transform.position.z;
            score = Mathf.FloorToInt(value);
            FindObjectOfType<infinity_moment>().enabled = false;
            Invoke("gameover2",1f);
        }
    }
 
    void gameover2(){

            if(high_score < score){

                PlayerPrefs.SetInt("high_score", score);
                PlayerPrefs.Save();
                high_score = score;
            }

            // This appends to the existing label text instead of replacing it, so s1 gains s2's
            // current content and s3 gains the possibly updated high score.
            s1.text = s1.text + s2.text;
            s3.text = s3.text + high_score.ToString();

            ui1.SetActive(false);
            ui2.SetActive(true);
    }
    public void Restartgame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void menu()
    {
        SceneManager.LoadScene("start_scene");
    }

        public void quit()
    {
        Application.Quit();
    }

    void panel()
    {
        start.SetActive(false);
    }

}
