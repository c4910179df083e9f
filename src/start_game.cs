/*
 * Handles the title screen. The first Return press swaps the title UI for the level list and
 * closes the settings panel if it is open. The settings panel slides with one "settings"
 * animation, played forward to open and backward to close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class start_game : MonoBehaviour
{

    public GameObject gameUI;
    public GameObject levelsUI;
    Animation anim;
    bool pressenter;
    public Text settings_text;
    bool open;

    public GameObject settings;
    // Start is called before the first frame update
    void Start(){
        anim = this.settings.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update(){
        if(Input.GetKey(KeyCode.Return) && !pressenter){
            pressenter = true;
            gameUI.SetActive(false);
            levelsUI.SetActive(true);
            if(open)
            close_settings();
            
        }
    }

    public void open_settings()
    {
        anim["settings"].speed=1;

        if(anim["settings"].time ==0)
        anim["settings"].time = 0;

        anim.Play("settings");
        open = true;

    }


    public void close_settings()
    {
        anim["settings"].speed= -1;

        // When the time is 0, reverse playback is started from the end of the clip so it actually
        // runs backwards; otherwise it reverses from the current time.
        if(anim["settings"].time == 0)
        anim["settings"].time = anim["settings"].length;

        anim.Play("settings");
        open = false;
    }



    public void quit(){
        Application.Quit();
    }
}
