/*
 * Moves the level player each physics step with forward force, keyed sideways velocity changes and
 * a one-step fan lift. A fall below y -1 is reported as game over. Key bindings are parsed from
 * the names the settings screen saves, and the restart key is ignored while Pause reports the game
 * as paused.
 */
using UnityEngine;


public class player_movement : MonoBehaviour
{
    //game tuning
    public Rigidbody rb;
    public int hiz_ileri = 1000;
    public int hiz_yukari = 60;
    public int hiz_yatay_default=80;
    public int hiz_yatay_yavas=40;
    public float hiz_yatay;
    public bool is_fly;

    KeyCode left;
    KeyCode right;
    KeyCode restart;



    void Start()
    {
        right = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("right1"));
        left = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("left1"));
        restart = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("restart"));
        
    }

    void FixedUpdate()
    {

        rb.AddForce(0f, 0f, hiz_ileri*Time.deltaTime);

        // Sideways control drops to hiz_yatay_yavas at the outer edges (|x| >= 7.9) only while the
        // player is low (y < 1); everywhere else the default applies.
        if(transform.position.x >= 7.9f || transform.position.x <= -7.9f){
            if(transform.position.y < 1f){
                hiz_yatay = hiz_yatay_yavas;
            }else
            hiz_yatay = hiz_yatay_default;
        }else
            hiz_yatay = hiz_yatay_default;


        if(Input.GetKey(right) ){
            rb.AddForce(hiz_yatay*Time.deltaTime, 0f, 0f, ForceMode.VelocityChange);
        }
        if(Input.GetKey(left)){
            rb.AddForce(-hiz_yatay*Time.deltaTime, 0f, 0f, ForceMode.VelocityChange);
        }

        if(is_fly){
            rb.AddForce(0f, hiz_yukari*Time.deltaTime, 0f, ForceMode.VelocityChange);
            is_fly = false;
        }

        if (transform.position.y < -1f){
            // This call repeats on every step below -1, and GameManager's isGameOver flag turns
            // the repeats into a single restart.
            FindObjectOfType<GameManager>().GameOver();
        }
    }

     void Update()
    {
        if(Input.GetKeyDown(restart) && !FindObjectOfType<Pause>().isgamepaused){
            FindObjectOfType<GameManager>().Restartgame();
        }
    }
}
