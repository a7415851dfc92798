/*
 * Moves a pooled rocket along its local right axis at a fixed speed and explodes it at the first
 * layer-8 collider within radius of center, or on entering a trigger tagged wall. A proximity
 * explosion damages one target through playerhealth; either explosion stops the rocket and
 * deactivates it 0.5 seconds later. A rocket that hits nothing deactivates 3 seconds after being
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rpgmove : MonoBehaviour {

    public Rigidbody rb;
    public int speed;
    public int speed1;
    public int rpgdamage;
    public ParticleSystem explode;
    public bool done;
    public bool onedone;
    public float radius;
    public GameObject center;
    public Transform closestenemy;
    private int LayerMask = 1 << 8;
    public float minSqrDistance;



    private void Awake() {
        rb = GetComponent<Rigidbody>();
    }

    // Use this for initialization
    void Start () {

        done = false;
        speed = speed1;
        onedone = false;

       
        // Damage grows by 2 per wave, so wave 10 gives 70. OnEnable sets it again each time the
        // pool reuses the rocket.
        rpgdamage = 50 + (wavespawner3.waveshow * 2);

    }

    /// <summary>
    /// Resets all state each time the pool activates the rocket. Unity stops a GameObject's
    /// coroutines when it is deactivated, so the lifetime timer started here only applies to this
    /// activation.
    /// </summary>
    public void OnEnable() {
        done = false;
        speed = speed1;
        explode.Stop();
        onedone = false;
        rpgdamage = 50 + (wavespawner3.waveshow * 2);

        StartCoroutine(DisableAfterLifetime());
    }

    private void FixedUpdate() {
        // Velocity is overwritten on every physics step, so setting speed to 0 halts the rocket at
        // the next step.
        rb.velocity = transform.right * speed;
    }
    // Update is called once per frame

    public void Update() {

        Collider[] hitColliders = Physics.OverlapSphere(center.transform.position, radius, LayerMask);
        float minSqrDistance = Mathf.Infinity;
        // Nearest first, so the one collider hit below is the nearest in range.
        System.Array.Sort(hitColliders, (a, b) => (center.transform.position - a.transform.position).sqrMagnitude.CompareTo((center.transform.position - b.transform.position).sqrMagnitude));
        foreach (Collider hitCollider in hitColliders) {


            float minSqrDistancez = (center.transform.position - hitCollider.transform.position).sqrMagnitude;
            if (minSqrDistancez < minSqrDistance) {
                minSqrDistance = minSqrDistancez;

                // done limits damage to once per activation even though the scan repeats every
                // frame.
                if (!done) {
                    hitCollider.GetComponent<playerhealth>().TakeDamage(rpgdamage);
                    speed = 0;



                    if (!explode.isPlaying) {
                        explode.Play();
                    }
                    StartCoroutine(DisableAfterExplosion());
                    done = true;
                }

            }
        }
    }


    public void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "wall") {

            if (!explode.isPlaying) {
                explode.Play();
            }
            // A wall hit deals no damage; setting done also keeps the proximity scan from damaging
            // anything afterwards.
            StartCoroutine(DisableAfterExplosion());
            speed = 0;
            done = true;

        }
    }


    IEnumerator DisableAfterExplosion() {
        
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    IEnumerator DisableAfterLifetime() {

        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }

}
