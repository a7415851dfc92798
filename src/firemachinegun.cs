/*
 * Drives a hold-to-fire weapon: fireup and fireend set the fireit flag, and Update acts on it each
 * frame. While firing with ammo left, a countdown of firetime seconds spawns one bullet at the
 * object tagged "tip" whenever it runs out, with the firing and shell sounds looping. After
 * release the firing sound stops, and the shell sound keeps playing for shellfall1 more seconds.
 * The ammo text is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class firemachinegun : MonoBehaviour {
    public bool fireit;
    public float firewait;
    public float firetime;
    public Transform tip;
    public Transform tipper;
    public Transform[] tips;
    public GameObject bullet;
    public AudioSource cal;
    public AudioSource shell;
    public float shellfall;
    public float shellfall1;
    public Animator shoot;
    public int bulletcount;
    public int bulco;
    public Text ammocount;

    void Start () {
        // Starting the countdown at a full firetime means the first bullet comes one interval
        // after firing begins, not at once.
        firewait = firetime;
        fireit = false;
        cal = GetComponent<AudioSource>();
        bulletcount = bulco;
    }
    
    void Update () {
        // The tip is looked up by tag every frame, so bullets spawn at whichever object carries
        // that tag right now.
        tip = GameObject.FindGameObjectWithTag("tip").transform;
        ammocount.text= "" + bulletcount;

        if (fireit && bulletcount > 0){
            // Refilling shellfall while firing sets the tail for after release: with shellfall1 at
            // 0.5, the shell sound runs about half a second after fireend.
            shellfall = shellfall1;
            firewait -= Time.deltaTime;
            if (!shell.isPlaying){
                shell.Play();
            }
            if (!cal.isPlaying){
                cal.Play();
            }
            if (firewait <= 0f){
                shoot.SetBool("shoot", true);
                Instantiate(bullet, tip.position, tip.rotation);
                bulletcount--; // each bullet spends one round
                firewait = firetime;
            }
        }else if (!fireit){
            shoot.SetBool("shoot", false);
            // Resetting here means each new burst again waits a full firetime before its first
            // bullet.
            firewait = firetime;
            cal.Stop();
            shellfall -= Time.deltaTime;
            if (shellfall>0f){
                if (!shell.isPlaying){
                    shell.Play();
                }
            }else if (shellfall<=0f){
                shell.Stop();
            }
        }
    }
    public void fireup(){
        fireit = true;
    }
    public void fireend(){
        // The animator flag is cleared at once here rather than on the next Update.
        shoot.SetBool("shoot", false);
        fireit = false;
    }
}
