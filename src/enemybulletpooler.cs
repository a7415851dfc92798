/*
 * Keeps reusable projectiles. Start builds pooledAmount inactive copies. Callers take one from
 * GetPooledObject, place it and activate it, and it becomes available again once deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemybulletpooler : MonoBehaviour
{
    public static enemybulletpooler current;

    public GameObject pooledObject;
    public int pooledAmount;
    public bool willGrow = true;

    private List<GameObject> pooledObjects;

    void Awake()
    {
        // Set in Awake, so other components' Start methods can already reach it.
        current = this;
    }



    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();

        for(int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            if(!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // If every copy is active, willGrow adds a new one; otherwise callers get null.
        if (willGrow == true)
        {
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            return obj;
        }



        return null;





    }
}
