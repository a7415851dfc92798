/*
 * Snaps the camera's x to the soldier's x plus leadx whenever the two drift more than mag apart.
 */
using UnityEngine;

public class cameramove : MonoBehaviour {

    public Transform cam;
    public Transform soldier;
  
    public float magx;
    public float magy;
    public float magz;
    public float mag;
    public float leadx;
    // Use this for initialization
	void Start () {
	}

    // Update is called once per frame 
    void Update () {

        if (Mathf.Abs(cam.position.x - soldier.position.x) > mag)
        {
            // This reduces to soldier.x + leadx. For example, soldier at 12 with leadx 2 puts the
            // camera at 14. y and z are kept.
            cam.position = new Vector3(cam.position.x- (cam.position.x - soldier.position.x) + leadx, cam.position.y, cam.position.z);
        }

	}
}
