/*
 * Sets up the level-select screen from the saved "level" progress. Level buttons whose index is
 * below that value are unlocked and their lock label is cleared. The infinity and versus buttons
 * unlock only when progress is exactly one past the last level button. Each click handler hides
 * the list, shows the start animation panel and schedules its scene load 5 s later by method name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class choose_level : MonoBehaviour
{
    public Button[] buttons;
    public Button button_infinity;
    public Button button_versus;
    public GameObject levelsUI;
    public GameObject startAnimUI;
    Text text;

    int levelIndex;


    // Start is called before the first frame update
    void Start()
    {

        int levelAt = PlayerPrefs.GetInt("level", 1);

        // With 5 level buttons, a progress value of 6 unlocks both modes and shows the stored high
        // score; any other value leaves them locked and shows 0.
        if(levelAt == buttons.Length+1){
            button_infinity.interactable = true;
            text = button_infinity.transform.Find("kilit").GetComponent<Text>();
            text.text = "";
            button_versus.interactable = true;
            text = button_versus.transform.Find("kilit").GetComponent<Text>();
            text.text = "";
            text = button_infinity.transform.Find("h").GetComponent<Text>();
            text.text = "High score : " + PlayerPrefs.GetInt("high_score",0);
        }
        else{
            text = button_infinity.transform.Find("h").GetComponent<Text>();
            text.text = "0";
        }


        
        for(int i =0; i < buttons.Length; i++){
            // With the default value of 1 only buttons[0] unlocks, and a value of 3 unlocks
            // indices 0 to 2.
            if(levelAt > i){
                buttons[i].interactable = true;

                 text = buttons[i].transform.Find("kilit").GetComponent<Text>();
                text.text = "";
            
            }
        }
       
    }

    public void TaskOnClick(int index)
    {
        levelIndex =  index;
        Invoke("loadscene", 5f);
        levelsUI.SetActive(false);
        startAnimUI.SetActive(true);
    }

    void loadscene(){
        
            SceneManager.LoadScene(levelIndex);
    }


    public void taskinfinity()
    {
        Invoke("loadinfinity", 5f);
        levelsUI.SetActive(false);
        startAnimUI.SetActive(true);
 
    }

    void loadinfinity(){
            //infinity scene
            SceneManager.LoadScene("infinity");
    }

    public void taskversus()
    {
         Invoke("loadversus", 5f);
        levelsUI.SetActive(false);
        startAnimUI.SetActive(true);
        

    }

    void loadversus(){
            SceneManager.LoadScene("versus");
    }







}
