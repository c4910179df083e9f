/*
 * Moves one player's body in versus mode: it reads that player's left and right keys from
 * PlayerPrefs, pushes the rigidbody forward every physics step and sideways while keys are held,
 * and calls versus_manager.gameOver once the body drops below y -1. Update turns forward distance
 * into the displayed score and raises speeds at multiples of 150.
 */
using UnityEngine;
using UnityEngine.UI;

public class versus_movement : MonoBehaviour
{
    private void Start()
    {
        // Keys are stored as KeyCode names under "right" or "left" plus player_index.
        right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("right" + player_index));
        left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("left" + player_index));
    }
    public int hiz_ileri = 1000;
    public int hiz_yatay_default = 80;
    public int hiz_yatay_yavas = 40;
    int hiz_yatay;

    public Rigidbody rb;

    public Text scoreText;

    public bool alive = true;
    public bool is_fly;
    public int score;
    bool is_zorluk;

    public string player_index;

    KeyCode left;
    KeyCode right;

    private void FixedUpdate()
    {



        rb.AddForce(0, 0, hiz_ileri * Time.deltaTime);

        // Near either edge (|x| ≥ 7.9) while low (y < 1), steering uses the slower sideways speed.
        if ((transform.position.x >= 7.9f || transform.position.x <= -7.9f) && transform.position.y < 1f)
            hiz_yatay = hiz_yatay_yavas;
        else
            hiz_yatay = hiz_yatay_default;



        if (Input.GetKey(right))
        {
            rb.AddForce(hiz_yatay * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
        if (Input.GetKey(left))
        {
            rb.AddForce(-hiz_yatay * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }

        if (transform.position.y < -1.0f)
        {
            alive = false;
            // This repeats on every physics step while the body stays below -1.
            FindObjectOfType<versus_manager>().gameOver();
            
        }

        if (is_fly)
        {
            rb.AddForce(0, 100 * Time.deltaTime, 0, ForceMode.VelocityChange);
            // Clearing the flag makes each request a single upward impulse.
            is_fly = false;
        }
    }

    private void Update()
    {

        score = (int)transform.position.z;
        scoreText.text = score.ToString();

        // is_zorluk makes each multiple raise speeds once, even over many frames, and rearms at
        // the next score. Score 0 also counts, so speeds rise once at the start.
        if (score % 150 == 0)
        {
            if (!is_zorluk)
            {
                hiz_ileri += 50;
                hiz_yatay_default += 4;
                hiz_yatay_yavas += 2;
                is_zorluk = true;
            }
        }
        else
        {
            is_zorluk = false;
        }
    }
}
