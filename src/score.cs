/*
 * Shows progress as the percentage of the start-to-finish z distance covered and calls Wingame at
 * 100. For example, start 0, finish 200 and player at 150 gives "% 75". The cap to 100 is applied
 * after the label is written, so only the win check is capped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class score : MonoBehaviour
{
    public Transform player;
    public Transform finish;

    public Text scoreText;
    private float toplam;
    private float first_pos;

    public int yuzde;


    void Start(){
        first_pos = player.position.z;
        toplam = Mathf.Abs(finish.position.z - player.position.z );
    }
    // Update is called once per frame
    void Update()
    {
        yuzde =(int) ((player.position.z - first_pos)/toplam * 100f);
        scoreText.text = "% "  + yuzde;

        yuzde = Mathf.Min(100, yuzde);

        if(yuzde == 100 && player.position.z > 0.5f && !FindObjectOfType<GameManager>().isGameOver ){
        FindObjectOfType<GameManager>().Wingame();
       }
    }
}
