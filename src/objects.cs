/*
 * Holds the spacing along z that the spawners add after this pooled object before placing the next
 * one.
 */
using UnityEngine;

public class objects : MonoBehaviour
{
    public int weight_size;
}
