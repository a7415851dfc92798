/*
 * Serializable pair of a prefab and its integer cost, editable inline.
 */
using UnityEngine;
[System.Serializable]
public class turretBlueprint
{
    public GameObject prefab;
    public int cost;
}
