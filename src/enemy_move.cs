/*
 * Moves an obstacle back and forth along x at 10 units per second, within 2 units either side of
 * its starting x. It stops moving once an object named "player" collides with it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemy_move : MonoBehaviour
{
    float dir = 10f;
    float pos;
    bool hit;

    void Start(){
        pos = transform.position.x;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(!hit){
            if(transform.position.x >= pos + 2f){
                dir = -dir;
            }
            if(transform.position.x <= pos - 2f){
                dir = -dir;
            }
            transform.position += new Vector3(dir * Time.deltaTime, 0,0);
        }
    }

    void OnCollisionEnter(Collision other){
        if(other.collider.name == "player"){
            hit = true;
    }
     
    }
}
