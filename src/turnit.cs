/*
 * Sets a fixed yaw of angle degrees once when the object starts.
 */
using UnityEngine;

public class turnit : MonoBehaviour {

    public float angle;
    

	void Start () {
        transform.rotation = Quaternion.Euler(0, angle, 0);

	}
	
	void Update () {
		
	}
}
