/*
 * A thrown charge: Start pushes its rigidbody away from rbside, and on touching a ground-tagged
 * collider it stops, plays explode, destroys itself after donetime and damages nearby enemies.
 */
using UnityEngine;

public class startsmoke : MonoBehaviour {

    public Rigidbody rb;
    public GameObject rbside;
    public ParticleSystem explode;
    /// <summary>
    /// Mask for layer 10 alone, so OverlapSphere returns colliders on that layer only.
    /// </summary>
    public int LayerMask3 = 1 << 10;
    public float expfor;
    public float radius;
    public float donetime;
    public int grenadedamage;
    // Use this for initialization
    void Start () {

        rb = GetComponent<Rigidbody>();

        rb.AddExplosionForce(expfor, rbside.transform.position, 3f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "ground")
        {
            rb.useGravity = false;
            rb.velocity = Vector3.zero;

            explode.Play();
            Destroy(gameObject, donetime);
        }

        // Only the explosion on the ground damages enemies in range.
        if (col.tag != "ground") return;
        Collider[] cols = Physics.OverlapSphere(rb.transform.position, radius, LayerMask3);

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].tag == "enemy")
            {
                // Damage is dealt per collider, so an enemy with two tagged colliders in range is
                // hit twice.
                cols[i].GetComponentInParent<health>().TakeDamage(grenadedamage);
            }
        }

    }
}
