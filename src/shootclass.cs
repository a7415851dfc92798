/*
 * Runs a player gun: each frame it points a laser-sight line from the selected tip, and while
 * weapon 1 is active it keeps a fire-rate timer, a magazine with a timed reload, and held fire
 * that spawns pooled bullets with sound, muzzle flash and animator flags. fireup and fireend
 * switch held fire on and off, while quickshot fires one round at once. Start seeds the magazine,
 * timers and layer mask that Update relies on.
 */
using UnityEngine;
using UnityEngine.UI;

public class shootclass : MonoBehaviour {

    public bool fireit;
    public float firewait;
    public float firetime;
    public Transform tip;

    public AudioSource[] cal;
    public int gunnoisechoose;
    public AudioSource[] shell;
    public int shelldropchoose;
    public float shellfall;
    public float shellfall1;

    public int bulletcount;
    public int bulco;
    public Text ammocount;

    public ParticleSystem[] muzzleflash;
    public int muzzleflashselect;
    public ParticleSystem flamethrower;

    public float horMovement3;
    public float vertMovement3;
    public Animator anim;
    public float reloadthresh;
    public float reloadtime;

    public int whichweapon;
    public LineRenderer[] lasersight;
    public int linerendererselect;
    public Transform sightstart, sightend;
    public float laserrange;
    public RaycastHit laserhit;

    public LayerMask layermask;
    
    public GameObject[] tips;
    public int tipselect;

    // Use this for initialization
    void Start () {

        firewait = firetime;
        fireit = false;
        bulletcount = bulco;
        anim = GetComponentInChildren<Animator>();
        reloadtime = reloadthresh;
        whichweapon = 1;
        lasersight[linerendererselect].SetPosition(0, tip.transform.position);
        // Bit 31 is set and then inverted, so the raycast can hit every layer except 31.
        layermask = 1 << 31;
        layermask = ~layermask;

    }
    
    // Update is called once per frame
    void Update () {

        lasersight[linerendererselect].SetPosition(0, tips[tipselect].transform.position);
        // Ray normalizes its direction, so the laserrange factor here has no effect; the reach
        // comes from the raycast's distance limit.
        Ray laserray = new Ray(tip.position, tips[tipselect].transform.forward * laserrange);

        if (Physics.Raycast(laserray, out laserhit, laserrange, layermask))
            {
            lasersight[linerendererselect].SetPosition(1, laserhit.point);
        } else if (!Physics.Raycast(laserray, out laserhit, laserrange, layermask))
        {
            // With no hit, the line ends laserrange units straight ahead of the selected tip.
            lasersight[linerendererselect].SetPosition(1, tips[tipselect].transform.position + ( tips[tipselect].transform.forward * laserrange));
        }
        

        if (whichweapon == 1)
        {
            firewait -= Time.deltaTime;

            // Reload runs only while the magazine is empty: with reloadthresh 1.5, Reload_b stays
            // true for about 1.5 s before the magazine refills to bulco. Any remaining round
            // resets the timer.
            if (bulletcount <= 0)
            {
                reloadtime -= Time.deltaTime;

                if (reloadtime >= 0)
                {
                    anim.SetBool("Reload_b", true);
                }
                else if (reloadtime < 0)
                {
                    anim.SetBool("Reload_b", false);
                    bulletcount = bulco;
                }
            } else if (bulletcount > 0)
            {
                reloadtime = reloadthresh;
            }

            // firewait gates the rate: with firetime 0.1, a held trigger fires about one round per
            // 0.1 s. If fireit is set but the magazine is empty, neither branch runs, so firewait
            // and shellfall stay frozen.
            if (fireit && bulletcount > 0)
            {
                shellfall = shellfall1;
                if (firewait <= 0)
                {
                    if (!shell[shelldropchoose].isPlaying)
                    {
                        shell[shelldropchoose].Play();
                    }

                    cal[gunnoisechoose].Play();
                    if (!muzzleflash[muzzleflashselect].isPlaying)
                    {
                        muzzleflash[muzzleflashselect].Play();
                        anim.SetBool("Shoot_b", true);
                    }

                    GameObject bullet = bulletpooler.current.GetPooledObject();
                    // With no pooled bullet the method returns before the count drops and before
                    // firewait resets, so the next frame tries again.
                    if (bullet == null) return;
                    bullet.transform.position = tip.position;
                    bullet.transform.rotation = tip.rotation;
                    bullet.SetActive(true);
                    bulletcount -= 1;
                    firewait = firetime;
                }
            }
            else if (!fireit)
            {
                // Holding firewait at firetime while released makes the first held shot wait one
                // full firetime.
                firewait = firetime;

                // shellfall is refilled to shellfall1 on every firing frame, so the shell-drop
                // sound keeps playing that long after release and then stops.
                shellfall -= Time.deltaTime;
                if (shellfall > 0)
                {
                    if (!shell[shelldropchoose].isPlaying)
                    {
                        shell[shelldropchoose].Play();
                    }
                } else if (shellfall <= 0)
                {
                    shell[shelldropchoose].Stop();
                }

            }

        }
        
    }

    public void fireup()
    {
        if (whichweapon == 1) fireit = true;
    }

    public void fireend()
    {
        if (whichweapon == 1)
        {
            fireit = false;
            // This is the only place where Shoot_b is cleared.
            anim.SetBool("Shoot_b", false);
        }
    }

    public void quickshot()
    {
        // Ignores firewait, so each call fires at once while rounds remain. Sound and flash play
        // before the pool check, even if no bullet comes back.
        if (whichweapon == 1 && bulletcount > 0)
        {
            cal[gunnoisechoose].Play();
            if (!muzzleflash[muzzleflashselect].isPlaying)
            {
                muzzleflash[muzzleflashselect].Play();
                anim.SetBool("Shoot_b", true);
            }
            
            GameObject bullet = bulletpooler.current.GetPooledObject();
            if (bullet == null || bulletcount <= 0) return;
            bullet.transform.position = tip.position;
            bullet.transform.rotation = tip.rotation;
            bullet.SetActive(true);
            bulletcount -= 1;
            if (!shell[shelldropchoose].isPlaying)
            {
                shell[shelldropchoose].Play();
            }
            firewait = firetime;
        }
        
    }
}
