/*
 * When this player hits anything tagged "enemy", marks its own versus_movement as not alive and
 * asks versus_manager to end the match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class versus_collision : MonoBehaviour
{
   Transform movement;


    void OnCollisionEnter (Collision other) {

       if(other.collider.tag == "enemy"){ 
            gameObject.GetComponent<versus_movement>().alive = false;
            FindObjectOfType<versus_manager>().gameOver();
       }
    }

}
