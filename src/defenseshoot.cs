/*
 * Fires a turret's weapon on a timer rather than every frame. Start schedules Updater, which acts
 * only when the towerenemynew component on the same object reports an enemybehavior of 2, or of 4
 * and above. Gun type 1 is a hitscan laser that draws a line to what it hits and damages that
 * object's playerhealth. Gun type 2 places a pooled projectile at tip2. Both paths schedule
 * turnoff, which ends the flash and the shooting animation shortly after each shot.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class defenseshoot : MonoBehaviour
{
    public AudioSource gunshoot;
    public float firewait;
    public float firetime;
    public Transform tip;
    public Transform tip2;
    public AudioSource cal;
    public AudioSource shell;

    public ParticleSystem muzzleflash;

    public Animator anim;
    public LineRenderer gunline;
    public float laserrange;
    public RaycastHit laserhit;
    public towerenemynew towerenmy;
    public enemybulletpooler enemybulletpooler;
    public int enemydamage;
    public int enemygun;

    /// <summary>
    /// Only bit 8 is set, so the raycasts here see only colliders on layer 8.
    /// </summary>
    private int LayerMask = 1 << 8;




    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        gunline.SetPosition(0, tip.transform.position);

        // The first shot check comes firewait seconds after Start, and then one follows every
        // firetime seconds.
        InvokeRepeating("Updater", firewait, firetime);
        gunline.enabled = false;


        towerenmy = GetComponent<towerenemynew>();
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

   private void Updater()
    {


        if (towerenmy.enemybehavior > 1 && towerenmy.enemybehavior != 3)
        {
            if (enemygun == 1)
            {


                gunline.SetPosition(0, tip.transform.position);



                Ray laser = new Ray(tip.position, tip.transform.forward * laserrange);



                // Any layer-8 collider within laserrange counts as a hit, and its playerhealth
                // takes enemydamage.
                if (Physics.Raycast(laser, out laserhit, laserrange, LayerMask))
                {

                    anim.SetBool("Shoot_b", true);
                    muzzleflash.Play();
                    gunline.enabled = true;
                    gunshoot.Play();
                    gunline.SetPosition(1, laserhit.point);

                    Invoke("turnoff", 0.05f);


                    laserhit.collider.GetComponent<playerhealth>().TakeDamage(enemydamage);




                }
                else
                {
                    anim.SetBool("Shoot_b", false);
                    muzzleflash.Stop();
                    gunline.enabled = false;
                }
            }
            else if (enemygun == 2)
            {
                Ray laser = new Ray(tip.position, tip.transform.forward * laserrange);


                if (Physics.Raycast(laser, out laserhit, laserrange, LayerMask))
                {
                    // This local shell is the pooled projectile, not the AudioSource field of the
                    // same name. With no free projectile, the shot is skipped for this tick.
                    GameObject shell = enemybulletpooler.current.GetPooledObject();
                    if (shell == null)
                    {
                        return;
                    }
                    anim.SetBool("Shoot_b", true);
                    gunshoot.Play();
                    muzzleflash.Play();
                    Invoke("turnoff", 0.05f);
                    shell.transform.position = tip2.position;
                    shell.transform.rotation = tip2.rotation;
                    shell.SetActive(true);
                }

            }
        }




    }

    public void turnoff()
    {
        muzzleflash.Stop();
        gunline.enabled = false;
        anim.SetBool("Shoot_b", false);
    }

}
