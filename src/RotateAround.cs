using UnityEngine;

public class RotateAround : MonoBehaviour {

    public GameObject Ac130;

    public Transform Holder;

    public float speed;
    // Use this for initialization
    void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {

        // Orbits Ac130 around Holder's position about world up, at speed degrees per second.
        Ac130.transform.RotateAround(Holder.position, Vector3.up, speed * Time.deltaTime);
    }
}
