/*
 * Keeps one global pool of copies of pooledObject: Start creates pooledAmount inactive copies, and
 * GetPooledObject returns the first inactive one, instantiating a new copy when all are in use and
 * willGrow is set, or returning null otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class rpgpooler : MonoBehaviour {

    public static rpgpooler current;
    public GameObject pooledObject;
    public int pooledAmount;
    List<GameObject> pooledObjects;
    public bool willGrow = true;

    void Awake() {
        // current is set in Awake so other scripts can reach the pool, but the list only exists
        // after Start.
        current = this;
    }

    // Use this for initialization
    void Start () {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++) {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);

        }
	}

    public GameObject GetPooledObject() {
        for (int i = 0; i < pooledObjects.Count; i++) {
            if (!pooledObjects[i].activeInHierarchy) {
                return pooledObjects[i];

            }
        }
        if (willGrow) {
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            return obj;
        }
        return null;

    }
}
