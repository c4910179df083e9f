/*
 * Moves the endless-mode player and feeds the track. Each physics step adds forward force, applies
 * keyed sideways velocity changes using bindings saved in PlayerPrefs, applies the fan lift and
 * ends the run below y -1. Each frame the rounded z distance becomes the score. Reaching a
 * multiple of 100 raises the speeds, and reaching a multiple of 35 spawns the next pooled obstacle
 * ahead of the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class infinity_moment : MonoBehaviour
{
    public Rigidbody rb;
    public int hiz_ileri = 1000;
    public int hiz_yatay_default=80;
    public int hiz_yatay_yavas=40;
    public Text scoreText;
    int hiz_yatay;
    Vector3 pos;
    bool is_spawn;
    bool is_zorluk;
    public bool is_fly;
    int boyut;

    GameObject last_obj;
   
    KeyCode left;
    KeyCode right;
    KeyCode restart;


    void Start()
    {
        boyut = Objectpooler.Instance.size();
        Invoke("startSpawn", 1f);
        right = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("right1"));
        left = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("left1"));
        restart = (KeyCode) System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("restart"));
    }

    void FixedUpdate()
    {
        rb.AddForce(0f, 0f, hiz_ileri*Time.deltaTime);

        // Near the side edges (|x| >= 7.9) and while low (y < 1), the sideways push drops to the
        // slow value: 40 instead of 80 with the defaults.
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

       if (transform.position.y < -1f){
            FindObjectOfType<infinity_manager>().game_over();
        }



        // Clearing the flag turns each trigger-stay step of the fan into a single upward velocity
        // change of 100*deltaTime.
        if(is_fly){
            rb.AddForce(0f, 100f*Time.deltaTime, 0f, ForceMode.VelocityChange);
            is_fly = false;
        }

    }

    void Update()
    {
        if(Input.GetKeyDown(restart) && !FindObjectOfType<infinity_Pause>().isgamepaused){
            FindObjectOfType<infinity_manager>().Restartgame();
        }
            // The "#" format rounds to a whole number and gives an empty string for 0; the label
            // shows 0 then, and there is nothing to ramp or spawn.
            string score = (transform.position.z).ToString("#");
            scoreText.text = score == "" ? "0" : score;
            if(score == "") return;
            int s= int.Parse(score);
            // is_zorluk limits the ramp to once per multiple: at z 100 the forward force rises by
            // 50 only once, however many frames are spent at 100, and the flag resets when the
            // score moves on.
            if(s%100 == 0){
                if(!is_zorluk){
                    hiz_ileri = hiz_ileri + 50;
                    hiz_yatay_default = hiz_yatay_default + 4;
                    hiz_yatay_yavas = hiz_yatay_yavas + 2;
                    is_zorluk = true;
                 }
            }else{is_zorluk = false; }

            if(s%35 == 0){
                if(!is_spawn){
                spawn();
                }
            }else
            is_spawn = false;

    }
    void spawn()
    {
            pos = new Vector3(0,1f, Random.Range(15,30));
            // The integer overload of Range excludes its maximum, so rand runs from 1 to boyut;
            // with 4 pools, 1 to 3 select numbered tags and 4 selects the fan.
            int rand = UnityEngine.Random.Range(1,boyut+1);
            string s = rand.ToString("#");


            if(last_obj != null )
                {
                    // Spacing chains from the previous object: its z, plus its weight_size, plus
                    // the random 15 to 29 gap. The first spawn instead goes 50 units beyond the
                    // player plus that gap.
                    float value = last_obj.GetComponent<objects>().weight_size + last_obj.transform.position.z;
                    pos.z += value;

                }
            else
                pos.z += transform.position.z  + 50f ;

            if(rand == boyut  ){
                s = "fan";
                pos = new Vector3(0 ,0f,pos.z);

                if(Random.value < 0.5){
                    pos.x = 9.5f;
                }else
                    pos.x = -9.5f;
            }

            last_obj = Objectpooler.Instance.spawnfrompool(s, pos, Quaternion.identity);

            is_spawn = true;

    }

     void startSpawn(){
        for(int i = 0;i < 3; i++)
            spawn();          
    }
}
