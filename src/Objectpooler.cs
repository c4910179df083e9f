/*
 * Keeps a global pool of inactive copies for each tag. Awake publishes the instance, and Start
 * builds one queue of pool.size copies for each configured pool. spawnfrompool activates the
 * object at the front and puts it straight back at the rear, with no separate return call. Each
 * queue therefore cycles round-robin, and once every copy is in use the oldest one is moved to the
 * new position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Objectpooler : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {

        public string tag;
        public GameObject prefab;
        public int size = 5;
    }

    public static Objectpooler Instance;
    public List <Pool> pools;
    public Dictionary <string, Queue<GameObject>> poolDictionary;


    List <int> weights;
    void Awake()
    {
        Instance = this;
    }

    public int size(){
        return pools.Count;
    }

    void Start()
    {

        poolDictionary = new Dictionary <string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for(int i=0; i<pool.size ; i++){
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }

         // Dictionary.Add throws when two configured pools share the same tag.
         poolDictionary.Add(pool.tag, objectPool);
        }
   
    }


    public GameObject spawnfrompool(string tag, Vector3 pos, Quaternion rotation ){
        if(!poolDictionary.ContainsKey(tag)){

            Debug.LogError("Pool with tag " + tag+ "doesnt excits" );
            return null;
        }

        GameObject objToSpawn = poolDictionary [tag].Dequeue();

        objToSpawn.SetActive(true);
        objToSpawn.transform.position =  pos;
        objToSpawn.transform.rotation = rotation;
        poolDictionary[tag].Enqueue(objToSpawn);

        return objToSpawn;
    }

}
