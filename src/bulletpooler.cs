/*
 * Pre-creates inactive copies of one prefab and hands out an inactive copy on request, creating
 * more when all are in use and willGrow is set. Static fields let other scripts reach the pool and
 * the spawn points without a direct link.
 */
using System.Collections.Generic;
using UnityEngine;

public class bulletpooler : MonoBehaviour {

    public static bulletpooler current;

    public GameObject pooledObject;
    public int pooledAmount;
    public bool willGrow = true;
    List<GameObject> pooledObjects;

    public static Transform[] spawnpoints;
    public Transform[] searchpoints;


    void Awake()
    {
        // This is set in Awake, so it is already assigned when scene scripts use it from their
        // Start.
        current = this;

    }

	// Use this for initialization
	void Start () {
        spawnpoints = searchpoints;
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }
	
    /// <summary>
    /// Returns the first inactive copy without activating it. The caller must activate it, or the
    /// same copy comes back on the next call. Returns null if willGrow is false and every copy is
    /// active.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
                
            }
        }

        if(willGrow)
         {
            // Unlike the copies made in Start, a grown copy is not deactivated here.
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
