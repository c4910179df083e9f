/*
 * Ends the endless run through infinity_manager when this object collides with anything tagged
 * "enemy".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class infinity_collision : MonoBehaviour
{
    void OnCollisionEnter (Collision other) {
       if(other.collider.tag == "enemy"){    
            FindObjectOfType<infinity_manager>().game_over();
       }
    }

}
