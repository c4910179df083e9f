/*
 * On hitting anything tagged "enemy", disables the assigned player_movement and reports the loss
 * to GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class player_Collision : MonoBehaviour
{

    public player_movement movement;

    void OnCollisionEnter (Collision other) {
       if(other.collider.tag == "enemy"){    
            movement.enabled = false;
            FindObjectOfType<GameManager>().GameOver();
       }
    }

}
