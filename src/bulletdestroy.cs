/*
 * Resets a pooled bullet each time it is enabled, restoring its speed, visible body and solid
 * collider, then disables it after four seconds so the pool can hand it out again.
 */
using UnityEngine;

public class bulletdestroy : MonoBehaviour {

    public ParticleSystem blood;

    public bulletmove bullmove;
    public GameObject bull;
    public BoxCollider spherecol;

    public int speed1;

    // Use this for initialization

    void Start () {
       
        spherecol = GetComponent<BoxCollider>();
        bullmove = GetComponent<bulletmove>();
        bullmove.speed = speed1;

        

    }

    void OnEnable()
    {
        blood.Stop();
        spherecol.isTrigger = false;
        bull.SetActive(true);
        bullmove.speed = speed1;
        // OnDisable cancels this timer, so a bullet disabled early by a hit does not carry an old
        // timer into its next use.
        Invoke("Destroy", 4f);
    
    }


    public void Destroy()
    {

        gameObject.SetActive(false);
        
    }

    void OnDisable()
    {
        CancelInvoke();
    }



}
