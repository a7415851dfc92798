/*
 * Drives one AI combat unit: it walks its NavMeshAgent toward the enemy base, keeps rescanning for
 * the nearest living enemy unit and retargets the agent to it, turns its body or turret toward the
 * target, and fires the weapon chosen by the integer behavior whenever a ray from the gun tip hits
 * an enemy unit or the enemy base. Three invoked loops share state through fields: UpdateCheck
 * sets nearestCollider and closestenemy, GoToBase falls back to the base collider when nothing is
 * targeted, and Updater reads the ray that Update rebuilds each frame. Update also handles turning
 * and, once health reaches zero, stops the loops and the agent.
 */
using UnityEngine;
using UnityEngine.AI;

public class playergunstrategy : MonoBehaviour {
    
    public int sniperdamage;
    public int sniperdamage2;
    public int sniperdamage3;
    private int LayerMask = 1 << 10;
    private int LayerMask2 = 1 << 13;
    /// <summary>
    /// Bit mask for physics layer 8; UpdateCheck only finds colliders on that layer.
    /// </summary>
    private int LayerMask3 = 1 << 8;
    public bool upgradedamagebool;
    public bool upgradefirebool;
    public bool upgradehealthbool;
    public Animator anim;
    public NavMeshAgent navagnet;

    /// <summary>
    /// Weapon mode read by the switches in Updater and by turnoff. Value 9 fires from UpdateCheck
    /// instead, and the turning code in Update never turns a unit with behavior 9.
    /// </summary>
    public int behavior;
    public int healthboost;
    public int upgradecost1dam;
    public int upgradecost1fire;
    public int upgradecost2dam;
    public int upgradecost2fire;
    public int upgradcost3dam;
    public int upgradcost3fire;
    public Transform tip;
    public Transform acline;
    /// <summary>
    /// Aim point for unit targets: the bounds centre of nearestCollider, written by UpdateCheck
    /// only while that unit still has health.
    /// </summary>
    public Vector3 closestenemy;
    /// <summary>
    /// Filled by the Physics.Raycast in Updater; its collider and point are read within the same
    /// call.
    /// </summary>
    public RaycastHit laserhit;
    public GameObject center;
    public GameObject tur;
    public ParticleSystem flamethrower;
    public ParticleSystem muzzleflash;
    public ParticleSystem rocketblow;
    public ParticleSystem boom;
    public float laserrange;
    public float radius;
    public float rotationSpeed;
    public float repeattime;
    public float repeattimer;
    public float repeattimer2;
    public float repeattimer3;
    public float turnofftimer;
    public LineRenderer gunline;
    public LineRenderer gunline2;
    public LineRenderer machinegunline;
    public bulletpooler bulletpooler;
    public Rigidbody rb;
    public float laserRangeLong;
    public float laserRangeReg;
    public float radiusLong;
    public float radiusReg;
    public float bonus;
    public AudioSource gunshot;
    public float minSqrDistancez;
    /// <summary>
    /// Current target shared by UpdateCheck, GoToBase and Update: either an enemy unit on layer 8
    /// or the base's BoxCollider. Null makes the next GoToBase retarget the base.
    /// </summary>
    public Collider nearestCollider;
    public GameObject enemybase;
    public bool GreenorGrey;
    public bool enemydetected;
    public string teamcolor;
    public string enemycolor;
    /// <summary>
    /// Agent speed saved in Start so behaviors 5 and 7, which halt the agent while firing, can
    /// restore it when the ray loses its target.
    /// </summary>
    public float navspeed;
    public float updatetimer;
    /// <summary>
    /// Set false in Update once health reaches zero; nothing in this class sets it true again after
    /// Start.
    /// </summary>
    public bool alive;

    public Vector3 dest;

    
    public Collider[] storeit;

    public Ray ray;



    /// <summary>
    /// Runs before Start, which sends the agent to enemybase straight away, so the base must be
    /// found here. GreenorGrey false makes this a grey unit that targets the object tagged
    /// greenbase; true targets greybase.
    /// </summary>
    public void Awake() {
        if (!GreenorGrey) {
            enemybase = GameObject.FindGameObjectWithTag("greenbase");
        }else if (GreenorGrey) {
            enemybase = GameObject.FindGameObjectWithTag("greybase");
        }
    }

    // Use this for initialization
    void Start () {
        //sets teamcolors
        if (!GreenorGrey) {
            teamcolor = "grey";
            // enemycolor is compared with collider tags in UpdateCheck and Updater, so it must
            // match the enemy units' tag exactly.
            enemycolor = "green";
        }else if (GreenorGrey) {
            teamcolor = "green";
            enemycolor = "grey";
        }



        enemydetected = false;
        
        //invokes repeatitive fucntions
        InvokeRepeating("Updater", repeattime, repeattimer);
        // The three loops run independently: Updater fires after repeattime and then every
        // repeattimer, UpdateCheck rescans every updatetimer, and GoToBase checks for a missing
        // target every repeattimer2.
        InvokeRepeating("UpdateCheck", updatetimer, updatetimer);
        InvokeRepeating("GoToBase", repeattimer2, repeattimer2);

        //navigation stuff
        rb = GetComponent<Rigidbody>();
        gunshot = GetComponent<AudioSource>();

        // The first destination is the enemy base; UpdateCheck later redirects the agent to any
        // enemy it finds.
        navagnet.SetDestination(enemybase.transform.position);
        nearestCollider = null;
        navspeed = navagnet.speed;
        // Integer Random.Range excludes its upper bound, so priority is 10 to 89, which varies how
        // agents give way to each other during avoidance.
        navagnet.avoidancePriority = Random.Range(10, 90);
        alive = true;
    }


	void Update () {

        Debug.DrawRay(tip.position, tip.transform.forward * laserrange);

        // The Ray constructor normalises its direction, so multiplying by laserrange only
        // lengthens the debug line; the real reach is the distance limit passed to Physics.Raycast
        // in Updater.
        ray = new Ray(tip.position, tip.transform.forward * laserrange);

        // A dead unit's agent is disabled and has no destination to read.
        if (navagnet.enabled) {
            dest = navagnet.destination;
        }

        // Speed_f follows the agent's actual velocity, and Body_Vertical_f is 0.3 while moving and
        // 0 when stopped.
        anim.SetFloat("Speed_f", navagnet.velocity.magnitude);
        if (navagnet.velocity.magnitude > 0) {

            anim.SetFloat("Body_Vertical_f", 0.3f);
        }else if(navagnet.velocity.magnitude <= 0) {
            anim.SetFloat("Body_Vertical_f", 0f);
        }





        //rotates the objects so the guns are facing the enemy
        if (behavior != 9 && rb.mass != 8&& nearestCollider != null && nearestCollider.tag != enemybase.tag) {
            // The four branches differ in two ways: a Rigidbody mass of exactly 8 turns the tur
            // object instead of the whole unit, and a base target is aimed at by its bounds
            // centre. Turning only starts within laserrange, measured from the unit's own position
            // in every branch.
            if ((transform.position - closestenemy).magnitude <= laserrange) {

                Vector3 direction = (closestenemy - transform.position).normalized;
                // Zeroing y makes the unit only yaw, never tilt toward targets above or below.
                // Slerp by deltaTime * rotationSpeed closes a fraction of the remaining angle each
                // frame, so turning eases in rather than snapping.
                Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0,direction.z));
                transform.rotation =
              Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);

            }
                
        }else if (behavior != 9 && rb.mass == 8 && nearestCollider != null && nearestCollider.tag != enemybase.tag) {
            if ((transform.position - closestenemy).magnitude <= laserrange) {
                // Direction is taken from the turret's own position, so the turret points at the
                // target even when it is offset from the unit's centre.
                Vector3 direction = (closestenemy - tur.transform.position).normalized;
                Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));

                tur.transform.rotation =
                Quaternion.Slerp(tur.transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
            }
            
        }else if (behavior != 9 && rb.mass != 8 && nearestCollider != null && nearestCollider.tag == enemybase.tag) {
            // Against the base, range and aim use the base collider's bounds centre rather than
            // closestenemy, which the scan only sets for units.
            if ((transform.position - nearestCollider.bounds.center).magnitude <= laserrange) {
                Vector3 direction = (nearestCollider.bounds.center - transform.position).normalized;
                Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                transform.rotation =
                     Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
            }
                
        } else if (nearestCollider != null && behavior != 9 && rb.mass == 8 && nearestCollider.tag == enemybase.tag) {
            if ((transform.position - nearestCollider.bounds.center).magnitude <= laserrange) {
                Vector3 direction = (nearestCollider.bounds.center - tur.transform.position).normalized;
                Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                tur.transform.rotation =
           Quaternion.Slerp(tur.transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
            }
           
        }

        if (GetComponent<playerhealth>().currenthealth <= 0) {
            alive = false;
        }
        // Runs on every frame once dead; cancelling the invokes stops scanning, firing and the
        // base fallback.
        if (!alive) {
            CancelInvoke("Updater");
            CancelInvoke("UpdateCheck");
            CancelInvoke("GoToBase");
            navagnet.enabled = false;
        }
        

    }//update


    /// <summary>
    /// Finds the nearest enemy unit within radius of center and makes it the target. Closer
    /// candidates replace the running minimum in array order: squared distances 25, 9, 16 set
    /// targets at 25 then 9, and 16 is skipped, leaving the unit at distance 3. If that unit has no
    /// health left, nearestCollider becomes null and farther units in the same scan cannot replace
    /// it. With no enemy in range, nearestCollider keeps its previous value.
    /// </summary>
    public void UpdateCheck() {

        Collider[] hitColliders = Physics.OverlapSphere(center.transform.position, radius, LayerMask3);
        float minSqrDistance = Mathf.Infinity;
        foreach (Collider hitCollider in hitColliders) {

            if (hitCollider.tag == enemycolor) {
                minSqrDistancez = (center.transform.position - hitCollider.transform.position).sqrMagnitude;
                if (minSqrDistancez < minSqrDistance) {
                    minSqrDistance = minSqrDistancez;
                    // Behavior 9 deals its damage here rather than in Updater, hitting each unit
                    // that becomes the running nearest during the scan. Its line runs from tip to
                    // acline, not to the target, and turnoff hides it after turnofftimer.
                    if (behavior == 9 && hitCollider.tag == enemycolor) {
                        muzzleflash.Play();
                        gunshot.Play();
                        gunline.enabled = true;
                        Invoke("turnoff", turnofftimer);
                        gunline.SetPosition(0, tip.transform.position);
                        gunline.SetPosition(1, acline.position);
                        boom.Play();
                        hitCollider.GetComponent<playerhealth>().TakeDamage(sniperdamage);

                    }
                    nearestCollider = hitCollider;

                    // A dead unit is dropped as target so the next GoToBase can fall back to the
                    // base.
                    if (nearestCollider.GetComponent<playerhealth>().currenthealth > 0) {
                        closestenemy = nearestCollider.bounds.center;
                    } else if(nearestCollider.GetComponent<playerhealth>().currenthealth <= 0) {
                        nearestCollider = null;
                        
                    }

                }
            }





        }
        

        //navigation stuff
        if (nearestCollider != null && navagnet.destination != nearestCollider.transform.position) {
            // Unity's Vector3 inequality is approximate, so the path is only recomputed when the
            // target has actually moved. With the base as target this sends the agent to the base
            // object's position.
            navagnet.SetDestination(nearestCollider.transform.position);
        }


    }

    /// <summary>
    /// Fires when the ray from the gun tip, up to laserrange, hits a collider tagged enemycolor or
    /// with the base's tag; otherwise the else branch stops whatever the current behavior started.
    /// Each damaging case deals sniperdamage, through playerhealth for units and basehealth for the
    /// base.
    /// </summary>
    public void Updater() {

                if (Physics.Raycast(ray, out laserhit, laserrange) && (laserhit.collider.tag == enemycolor || laserhit.collider.tag == enemybase.tag)) {
                        switch (behavior) {
                        case 1:
                            // Behavior 1 only starts the flamethrower particles and sound; it
                            // deals no damage here, and playerhealth.OnParticleCollision subtracts
                            // flamedamage when particles collide with a unit.
                            if (!flamethrower.isPlaying) {
                                flamethrower.Play();

                                if (!gunshot.isPlaying) {
                                    gunshot.Play();
                                }
                            }
                            break;
                        case 2:
                            // A line shot draws gunline from the tip to the hit point and
                            // schedules turnoff 0.05 s later, so each call of Updater shows a
                            // short flash.
                            gunline.SetPosition(0, tip.transform.position);
                            anim.SetBool("Shoot_b", true);
                            muzzleflash.Play();
                            gunline.enabled = true;
                            gunshot.Play();
                            gunline.SetPosition(1, laserhit.point);
                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            break;
                        case 3:
                            gunline.SetPosition(0, tip.transform.position);
                            // Behavior 3 draws a second line, gunline2, along the same path;
                            // turnoff hides gunline2 only for this behavior.
                            gunline2.SetPosition(0, tip.transform.position);
                            anim.SetBool("Shoot_b", true);
                            muzzleflash.Play();
                            gunline.enabled = true;
                            gunline2.enabled = true;
                            gunshot.Play();
                            gunline.SetPosition(1, laserhit.point);
                            gunline2.SetPosition(1, laserhit.point);
                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            break;

                        case 4:
                            // Behavior 4 deals no damage directly: it places a pooled bullet at
                            // the tip with the tip's rotation and activates it. When the pool
                            // returns null the whole method returns at once.
                            GameObject obj = bulletpooler.current.GetPooledObject();
                            if (obj == null) return;
                            anim.SetBool("Shoot_b", true);
                            muzzleflash.Play();
                            Invoke("turnoff", 0.05f);
                            obj.transform.position = tip.position;
                            obj.transform.rotation = tip.rotation;
                            obj.SetActive(true);





                            break;
                        case 5:
                            // Behavior 5 halts the agent while it has a target, and the else
                            // branch restores navspeed. The rocketblow effect is moved onto the
                            // target after it is played.
                            navagnet.speed = 0f;
                            anim.SetBool("Shoot_b", true);
                            rocketblow.Play();
                            gunshot.Play();
                            muzzleflash.Play();
                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            rocketblow.transform.position = laserhit.collider.transform.position;
                            break;
                        // Behavior 6 draws the line and deals damage but plays no muzzle flash or
                        // sound.
                        case 6:
                            gunline.enabled = true;
                            anim.SetBool("Shoot_b", true);

                            gunline.SetPosition(0, tip.transform.position);
                            gunline.SetPosition(1, laserhit.point);
                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            break;
                        case 7:
                            // Behavior 7 is a line shot that also halts the agent while firing,
                            // restored in the else branch as for behavior 5.
                            navagnet.speed = 0f;
                            gunline.SetPosition(0, tip.transform.position);
                            anim.SetBool("Shoot_b", true);
                            muzzleflash.Play();
                            gunline.enabled = true;
                            gunshot.Play();
                            gunline.SetPosition(1, laserhit.point);
                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            break;
                        // Behaviors 8 to 10 do nothing on a hit; behavior 9 fires from UpdateCheck
                        // instead.
                        case 8:

                            break;
                        case 9:

                            break;

                        case 10:

                            break;

                        case 11:
                            // Behaviors 11 and 12 are identical: a line shot plus the rocketblow
                            // effect placed on the target, without halting the agent.
                            gunline.enabled = true;
                            gunshot.Play();
                            anim.SetBool("Shoot_b", true);

                            gunline.SetPosition(0, tip.transform.position);
                            gunline.SetPosition(1, laserhit.point);
                            rocketblow.Play();
                            muzzleflash.Play();

                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            rocketblow.transform.position = laserhit.collider.transform.position;
                            break;
                        case 12:
                            gunline.enabled = true;
                            gunshot.Play();
                            anim.SetBool("Shoot_b", true);

                            gunline.SetPosition(0, tip.transform.position);
                            gunline.SetPosition(1, laserhit.point);
                            rocketblow.Play();
                            muzzleflash.Play();

                            Invoke("turnoff", 0.05f);
                            if (laserhit.collider.tag == enemycolor) {
                                laserhit.collider.GetComponent<playerhealth>().TakeDamage(sniperdamage);
                            } else if (laserhit.collider.tag == enemybase.tag) {
                                laserhit.collider.GetComponent<basehealth>().TakeDamage(sniperdamage);
                            }
                            rocketblow.transform.position = laserhit.collider.transform.position;
                            break;
                        default:
                            break;
                    }

                     
                   
                } else {
                    // No valid target in the ray: each behavior stops what its firing case
                    // started. For behaviors 5 and 7 this is where the agent gets its speed back.
                    switch (behavior) {
                        case 1:
                            if (flamethrower.isPlaying) {
                                flamethrower.Stop();
                                gunshot.Stop();
                            }
                            break;
                        case 2:
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            break;

                        case 3:
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            gunline2.enabled = false;
                            gunshot.Stop();
                            break;

                        case 4:
                            break;

                        case 5:
                            navagnet.speed = navspeed;
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            rocketblow.Stop();
                            break;
                        case 6:

                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            break;
                        case 7:
                            navagnet.speed = navspeed;
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            break;
                        case 8:
                            break;

                        case 9:
                            break;

                        case 10:

                            break;
                        case 11:
                            gunline.enabled = false;
                            break;
                        case 12:
                            break;
                        default:
                            break;
                    }
                }


    }

    /// <summary>
    /// Ends the visible effects of a shot. Behaviors 4 and 5 draw no gunline in Updater, so it is
    /// left alone for them; gunline2 is hidden only for behavior 3, rocketblow stopped only for 5
    /// and boom only for 9.
    /// </summary>
    public void turnoff() {

        anim.SetBool("Shoot_b", false);
        muzzleflash.Stop();
        if (behavior != 4 && behavior != 5){
            gunline.enabled = false;
        }
        if (behavior == 3) {
            gunline2.enabled = false;
        }
        if (behavior == 5) {
            rocketblow.Stop();
        }
        if (behavior == 9) {
            boom.Stop();
        }
    }
    /// <summary>
    /// With no target, targets the enemy base's BoxCollider, sends the agent there and rescans at
    /// once so a nearby enemy can take over. While nearestCollider is set this does nothing, so the
    /// base stays the target until UpdateCheck finds an enemy unit.
    /// </summary>
    public void GoToBase() {
        if (nearestCollider == null) {
            nearestCollider = enemybase.GetComponent<BoxCollider>();
            navagnet.SetDestination(nearestCollider.transform.position);
            UpdateCheck();
        }
    }

}
