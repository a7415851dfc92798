/*
 * Blinks a sprite by toggling its renderer, first after flashtime1 seconds, then every flashtime2
 * seconds.
 */
using UnityEngine;

public class flash : MonoBehaviour {
    public Renderer rend;
    public float flashtime1;
    public float flashtime2;

    void Start () {
        rend = GetComponent<SpriteRenderer>();
        InvokeRepeating("flasher", flashtime1, flashtime2);
    }
    
    void Update () {
        
    }
    /// <summary>
    /// Each call flips visibility once, so one full on-off cycle takes twice flashtime2.
    /// </summary>
    public void flasher(){
        if (rend.enabled){
                rend.enabled = false;
            }else if (rend.enabled == false){
                rend.enabled = true;
            }
    }
}
