/*
 * While a collider stays inside this trigger, sets is_fly on a mover chosen by the collider's
 * object name or its "versus" tag. Each mover clears the flag after one upward push.
 */
using UnityEngine;

public class fan : MonoBehaviour
{

    void OnTriggerStay(Collider other){

        if(other.GetComponent<Collider>().name == "infinity_player"){
            FindObjectOfType<infinity_moment>().is_fly = true;
        }else
        if(other.GetComponent<Collider>().name == "player"){
            FindObjectOfType<player_movement>().is_fly = true;
        }else

         if(other.CompareTag("versus")){
            other.GetComponent<versus_movement>().is_fly = true;
        }

    }
}
