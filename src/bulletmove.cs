/*
 * Drives a bullet forward and resolves its hits by tag: enemies and the player take damage, while
 * allies only stop it. On each of those hits the body is hidden, effects play, speed drops to zero
 * and bulletdestroy disables the object 0.75 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletmove : MonoBehaviour {

    public Rigidbody rb;
    public int speed;
    public int damage;
    public bulletdestroy bulletDestroy;
    public ParticleSystem blood;

    public BoxCollider spherecol;

    public bool enemyorplayer;
    public AudioSource bulletflesh;
	// Use this for initialization
	void Start () {

       rb = GetComponent<Rigidbody>();
       bulletDestroy = GetComponent<bulletdestroy>();
       spherecol = GetComponent<BoxCollider>();
        
       spherecol.isTrigger = false;


    }
	
    void FixedUpdate()
    {
        // Velocity is set on every physics step, so the zero speed set on a hit stops the bullet
        // on the next step, and the speed restored in bulletdestroy.OnEnable sets it moving again.
        rb.velocity = transform.forward * speed;

    }

    void OnCollisionEnter(Collision col)
    {
         if (col.gameObject.tag == "enemy")
        {
            // Turning the collider into a trigger stops further collision callbacks while the hit
            // effects play.
            spherecol.isTrigger = true;
            col.gameObject.GetComponentInParent<health>().TakeDamage(damage);
            bulletDestroy.bull.SetActive(false);
            bulletflesh.Play();
            blood.Play();
            speed = 0;
            StartCoroutine(DestroyAfterHit());

        }

        else if (col.collider.gameObject.tag == "Player") {
            spherecol.isTrigger = true;
            col.gameObject.GetComponentInParent<playerhealth>().TakeDamage(damage);
            bulletDestroy.bull.SetActive(false);
            blood.Play();
            speed = 0;
            StartCoroutine(DestroyAfterHit());
        }

        else if (col.collider.gameObject.tag == "ally")
        {

            // Allies block the bullet but take no damage.
            spherecol.isTrigger = true;
            bulletDestroy.bull.SetActive(false);
            blood.Play();
            speed = 0;
            StartCoroutine(DestroyAfterHit());
        }



    }

    IEnumerator DestroyAfterHit()
    {
        // The delay keeps the object active long enough for the blood effect and sound to play
        // before it is disabled.
        yield return new WaitForSeconds(0.75f);
        bulletDestroy.Destroy();
    }
}
