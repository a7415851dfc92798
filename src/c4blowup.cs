/*
 * Checks a sphere around a centre object at a fixed interval. On the first hitbox it finds, it
 * damages that target, plays the blast effect and schedules its own removal.
 */
using UnityEngine;

public class c4blowup : MonoBehaviour {

    // Use this for initialization

    public int c4Damage;
    public float c4repeat;
    public float timer;
    public float radius;
    public GameObject center;
    public bool blow;
    public ParticleSystem blowup;

    /// <summary>
    /// This bit mask limits the overlap test to physics layer 13.
    /// </summary>
    int LayerMask = 1 << 13;
	void Start () {

        // The first check runs c4repeat seconds after start, then one runs every c4repeat seconds.
        InvokeRepeating("C4Blow", c4repeat, c4repeat);
        blow = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void C4Blow()
    {
        Collider[] colliders = Physics.OverlapSphere (center.transform.position, radius, LayerMask);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].tag == "hitbox" && blow == false)
            {
               colliders[i].GetComponentInParent<health>().TakeDamage(c4Damage);
                blowup.Play();
                Destroy (gameObject, timer);
                // blow blocks any further damage in this check and in later ones, which keep
                // running until the object is destroyed timer seconds later.
                blow = true;


            }
        }
    }



}
