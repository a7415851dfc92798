/*
 * Extends the range of friendly units near a radar: every frame it finds Player-tagged colliders
 * on layer 8 around center and switches their playergunselect laserrange and radius to the long
 * values. When the radar is destroyed, units inside the sphere that are still at long range go
 * back to the regular values. Units whose Rigidbody mass is 7 are left unchanged.
 */
using UnityEngine;

public class radarImproveRange : MonoBehaviour {
    public float radius;
    public Transform center;
    public int LayerMask3 = 1 << 8;


    // Use this for initialization
    void Start () {

        
    }
	
	// Update is called once per frame
	void Update () {

        // Defenses built after the radar get the long range too.
        ImproveRange();
	}
    /// <summary>
    /// Only units exactly at laserRangeLong, and inside the sphere at the moment of destruction,
    /// are reset.
    /// </summary>
    public void OnDestroy() {
        Collider[] hitColliders = Physics.OverlapSphere(center.transform.position, radius, LayerMask3);
        foreach (Collider hitCollider in hitColliders) {
            if(hitCollider.tag == "Player" && hitCollider.GetComponent<Rigidbody>().mass != 7 && hitCollider.GetComponent<playergunselect>().laserrange == hitCollider.GetComponent<playergunselect>().laserRangeLong) {
                hitCollider.GetComponent<playergunselect>().laserrange = hitCollider.GetComponent<playergunselect>().laserRangeReg;
                hitCollider.GetComponent<playergunselect>().radius = hitCollider.GetComponent<playergunselect>().radiusReg;
            }
        }
    }

    public void ImproveRange() {
        Collider[] hitColliders = Physics.OverlapSphere(center.transform.position, radius, LayerMask3);
        foreach (Collider hitCollider in hitColliders) {
            if (hitCollider.tag == "Player" && hitCollider.GetComponent<Rigidbody>().mass != 7 && (hitCollider.GetComponent<playergunselect>().laserrange == hitCollider.GetComponent<playergunselect>().laserrange || hitCollider.GetComponent<playergunselect>().laserrange == hitCollider.GetComponent<playergunselect>().laserRangeReg)) {
                hitCollider.GetComponent<playergunselect>().laserrange = hitCollider.GetComponent<playergunselect>().laserRangeLong;
                hitCollider.GetComponent<playergunselect>().radius = hitCollider.GetComponent<playergunselect>().radiusLong;
            }
        }
    }
}
