/*
 * Runs the two-player versus match. It spawns pooled obstacles along the track: three spawns a
 * second after start, then one each time the higher player score reaches a multiple of 35.
 * gameOver sets a flag, then disables and stops both players. A second later open_menu shows the
 * win and lose panels according to which player is still alive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class versus_manager : MonoBehaviour
{
    public GameObject  player1;
    public GameObject  player2;

    public GameObject gameUI;
    public GameObject gameOverUI;

    public GameObject player1_panel;
    public GameObject player2_panel;

    public bool is_game_over;

    //ilerlemeler
    Vector3 pos;
    bool is_spawn;
    int boyut;
    GameObject last_obj;

    void Start(){
        boyut = Objectpooler.Instance.size();
        Invoke("startSpawn", 1f);
    }

    // Update is called once per frame
     void Update()
    {
        int s1 = player1.GetComponent<versus_movement>().score;
        int s2 = player2.GetComponent<versus_movement>().score;

        // is_spawn allows one spawn per multiple and clears when the leading score moves past it.
        // A score of 0 also matches, so a spawn happens on the first frame as well.
        if(Mathf.Max(s1,s2)%35 == 0){
            if(!is_spawn){
            spawn();
            }
        }else
        is_spawn = false;

    }

    public void gameOver()
    {
        if(!is_game_over){
            is_game_over = true;
            player1.GetComponent<versus_movement>().enabled = false;
            player2.GetComponent<versus_movement>().enabled = false;
            player1.GetComponent<versus_movement>().rb.velocity = Vector3.zero;
            player2.GetComponent<versus_movement>().rb.velocity = Vector3.zero;
    
            Invoke("open_menu",1f);
        }
    }

    void open_menu(){
        
        gameUI.SetActive(false);
        gameOverUI.SetActive(true);
 

        // Only a player that hit an enemy has alive set to false, so player1 wins while it is
        // still alive, and otherwise player2 wins.
        if(player1.GetComponent<versus_movement>().alive){
            player1_panel.transform.Find("win").gameObject.SetActive(true);
            player2_panel.transform.Find("lose").gameObject.SetActive(true);
        }else
          {
            player1_panel.transform.Find("lose").gameObject.SetActive(true);
            player2_panel.transform.Find("win").gameObject.SetActive(true);
          }

    }





     void spawn()
    {
            pos = new Vector3(0,1f, Random.Range(15,30));
            int rand = UnityEngine.Random.Range(1,boyut+1);
            string s = rand.ToString("#");


            // Each obstacle is placed past the previous one by that object's weight_size plus a 15
            // to 29 gap. The first one is placed 50 units beyond this manager's own z instead.
            if(last_obj != null )
                {
                    float value = last_obj.GetComponent<objects>().weight_size + last_obj.transform.position.z;
                    pos.z += value;

                }
            else
                pos.z += transform.position.z  + 50f ;

            // The top draw (boyut) becomes the "fan" tag, placed on the floor at x 9.5 or -9.5
            // with equal odds; lower draws use their number as the tag.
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


    public void restart()
    {
        SceneManager.LoadScene("versus");
    }
    public void menu()
    {
        SceneManager.LoadScene("start_scene");
    }

     public void quit()
    {
        Application.Quit();
    }

}
