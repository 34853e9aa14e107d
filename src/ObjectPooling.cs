/*
 * Creates inactive copies of each configured prefab at Start and hands them out in turn by tag.
 * Each tag's queue is filled once, under a new parent object. SpawnObject takes the front object,
 * activates and places it, and puts it straight back at the end of the queue. So the pool never
 * shrinks, and once all objects are active the oldest one is moved again. ClearObject deactivates
 * every object of one tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public PoolTag Tag;
        public GameObject Prefab;
        public int Size; //Amount 
    }

    [SerializeField] List<Pool> PoolList = new List<Pool>();
    Dictionary<PoolTag, Queue<GameObject>> PoolDictionary = new Dictionary<PoolTag, Queue<GameObject>>();

    private void Start()
    {
        foreach (Pool pool in PoolList)
        {
            Queue<GameObject> ObjPool = new Queue<GameObject>();

            // Assets Structure
            GameObject ParentObject = new GameObject(pool.Tag +  "Parent");
            
            // Loop by Size Amount
            // Instantiate it then disable
            // Add to Queue
            for (int i = 0; i < pool.Size; i++)
            {
                GameObject Obj = Instantiate(pool.Prefab, ParentObject.transform);
                Obj.SetActive(false);
                ObjPool.Enqueue(Obj);
            }
            // Dictionary.Add throws if two pool entries share a tag.
            PoolDictionary.Add(pool.Tag, ObjPool);
        }
    }

    public GameObject SpawnObject(PoolTag _Tag, Vector3 _Position, Quaternion _Rotation)
    {
        if (!PoolDictionary.ContainsKey(_Tag))
        {
            // An unknown tag gives null, so callers must check the result.
            return null;
        }
        // Setup for Spawn Object
        GameObject ObjectToSpawn = PoolDictionary[_Tag].Dequeue();

        ObjectToSpawn.SetActive(true);
        ObjectToSpawn.transform.position = _Position;
        ObjectToSpawn.transform.rotation = _Rotation;

        // Return back to Queue
        PoolDictionary[_Tag].Enqueue(ObjectToSpawn);

        return ObjectToSpawn;
    }

    public void ClearObject(PoolTag _Tag)
    {
        if(PoolDictionary.ContainsKey(_Tag))
        {
            foreach (var Item in PoolDictionary[_Tag])
            {
                Item.SetActive(false);
            }
        }
    }
}
