using UnityEngine;

/// <summary>
/// Camera follow at a fixed world offset; it does not rotate.
/// </summary>
public class follow_player : MonoBehaviour
{
    public Transform player;

    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        transform.position =  player.position + offset;
    }
}
