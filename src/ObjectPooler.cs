/*
 * Keeps a fixed set of inactive copies of objectToPool and hands out one that is not active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler instance;    

    public List<GameObject> pooledObjects;
    public GameObject objectToPool;
    public int amountToPool;

   

    void Awake()
    {
        // Assigned unconditionally, so the last pooler to wake becomes the shared instance.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for(int i = 0; i < amountToPool; i++)
        {
            GameObject obj = Instantiate(objectToPool);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        // Returns the first inactive copy, or null when all copies are active or amountToPool was
        // 0. The caller must activate the copy, or the next call returns the same one.
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        return null;
    }
}
