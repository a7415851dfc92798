/*
 * Drives a soldier's NavMeshAgent: it patrols, spots a player or ally along a forward ray, chases
 * or holds at attackRange, and shoots pooled bullets. Start schedules two repeating calls.
 * CheckForAlliesorPlayer looks ahead and, on a sighting, sets attackDestination and sightclock.
 * GotoNextPoint picks patrol points while nothing is tracked. Update reads these flags each frame
 * to steer or stop the agent, and runs a lost-sight countdown in justLostSight. Shoot is scheduled
 * only by a sighting, and the Reload coroutine refills bulletcount.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;



public class enemyai : MonoBehaviour
{

    public int currenthealth;
    public int startinghealth;

    public int patrolpoint;
    public int quadrantpoint;

    /// <summary>
    /// With 2, the soldier sets no patrol destination and halts once within secondAttackRange of
    /// its destination. Any other value patrols the bulletpooler spawn points.
    /// </summary>
    public int searchOrBase;

    public int dodgeBulletProbability;




    public float sightrange;
    public float walkspeed;
    public float runspeed;
    /// <summary>
    /// Lost-sight countdown, reset to justLostSight1 on each sighting. Update lowers it each frame
    /// only while the target is out of view, and at justLostSight2 or below the target is dropped.
    /// </summary>
    public float justLostSight;
    public float justLostSight1;
    public float justLostSight2;
    public float NoLongerInSight;
    public float hearRange;
    public float attackRange;




    public NavMeshAgent nav;

    public BoxCollider[] Boxes;

    public BoxCollider hearRangeBox;

    public Animator anim;

    public RaycastHit hit;
    public RaycastHit hit2;

    public Ray ray;

    public Transform head;

    public Transform tip;



    public bool inFireFight;

    /// <summary>
    /// True while the tracked target is out of view; a sighting sets it false.
    /// </summary>
    public bool sighted;

    public bool inAttackRange;

    public bool sightclock;

    public float repeater;
    public float repeater2;

    public GameObject nearestEnemy;

    public GameObject attackDestination;

    public ParticleSystem muzzleflash;




    public AudioSource shoot;


    public float speed;

    public float rotationSpeed;

    public float secondAttackRange;

    public float waitshoot;

    IEnumerator coroutine;
    IEnumerator coroutine2;

    public GameObject blowup;
    public GameObject blowupblood;
    public bool suicidebomber;

    public bool dead;

    public float deathtime;


    /// <summary>
    /// Set when the last sight check saw a player or ally inside attackRange; Shoot fires only
    /// while it is true.
    /// </summary>
    public bool iseeyou;

    public int bulletcount;
    public int bulletcountstart;


    public float stopshoot;

    public float reloadwait;

    public float reload2;
    public float reload3;

    public float calltime;





    void Awake()
    {




    }

    // Start is called before the first frame update
    void Start()
    {


        currenthealth = startinghealth;

        anim = GetComponent<Animator>();

        sighted = false;

        inFireFight = false;

        inAttackRange = false;

        iseeyou = false;

        sightclock = false;


        blowupblood.SetActive(false);

        dead = false;

        blowup.SetActive(false);





        // Each soldier gets its own speed between 1.5 and 4 and an avoidance priority from 35 to
        // 74, so agents differ in pace and in which one gives way.
        speed = UnityEngine.Random.Range(1.5f, 4f);


        nav.avoidancePriority = UnityEngine.Random.Range(35, 75);






        // In any mode but 2, the soldier heads at once for the spawn point at index patrolpoint;
        // mode 2 sets no destination here.
        if (searchOrBase != 2)
        {
            nav.SetDestination(bulletpooler.spawnpoints[patrolpoint].position);
        }
        else if (searchOrBase == 2)
        {

        }
        // Sight checks start after calltime seconds and repeat every repeater seconds. Patrol
        // updates start after 1 second and repeat every repeater2 seconds.
        InvokeRepeating("CheckForAlliesorPlayer", calltime, repeater);
        InvokeRepeating("GotoNextPoint", 1, repeater2);
        StartCoroutine(Reload(reloadwait));


    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(head.transform.position, transform.forward * attackRange);
        // A tracked target that was deactivated or destroyed is dropped, tracking ends, and a new
        // sight check runs at once.
        if (sightclock && (attackDestination == null || !attackDestination.activeInHierarchy))
        {
            attackDestination = null;
            sightclock = false;
            CheckForAlliesorPlayer();


        }

        if (attackDestination != null)
        {
            // If nothing is hit straight ahead, or the first collider is neither player nor ally,
            // the soldier keeps walking toward the target and turns to face it on the horizontal
            // plane. For example, rotationSpeed 5 at 50 frames a second covers 0.1 of the
            // remaining turn each frame.
            if (!(Physics.Raycast(head.transform.position, transform.forward * attackRange, out hit2)) || ((Physics.Raycast(head.transform.position, transform.forward * attackRange, out hit2)) && (hit2.collider.tag != "player" && hit2.collider.tag != "ally")))
            {

                nav.destination = attackDestination.transform.position;
                nav.Resume();
                Vector3 direction = (attackDestination.transform.position - transform.position).normalized;
                Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
            }
        }

        if (currenthealth <= 0)
        {

            anim.SetBool("Death_b", true);
            dead = true;
            nav.enabled = false;
            Destroy(gameObject, deathtime);
            // A dead soldier no longer looks, patrols or steers its disabled agent.
            CancelInvoke();
            return;



        }
        anim.SetFloat("Speed_f", nav.speed);




        if (sightclock == true)
        {
            // Out of view, the countdown runs. For example, with justLostSight1 5 and
            // justLostSight2 1: for the first second (5 down to 4), the soldier holds inside
            // attackRange or chases beyond it. From 4 down to 1 it chases the last tracked object.
            // At 1 or below it drops the target.
            if (sighted == true)
            {
                justLostSight -= Time.deltaTime;
                if (justLostSight > (justLostSight1 - 1) && attackDestination != null)
                {
                    if ((transform.position - attackDestination.transform.position).magnitude <= attackRange)
                    {
                        nav.Stop();
                        nav.speed = 0;

                    }
                    else if ((transform.position - attackDestination.transform.position).magnitude > attackRange)
                    {
                        nav.Resume();
                        nav.speed = speed;
                        if (attackDestination != null)
                        {
                            nav.SetDestination(attackDestination.transform.position);
                        }
                        else if (attackDestination == null)
                        {
                            CheckForAlliesorPlayer();
                            GotoNextPoint();
                        }

                    }
                }
                else if (attackDestination == null)
                {
                    CheckForAlliesorPlayer();
                    GotoNextPoint();
                }
                else if (justLostSight > justLostSight2 && justLostSight <= (justLostSight1 - 1))
                {
                    nav.Resume();
                    nav.speed = speed;
                    if (attackDestination != null)
                    {
                        nav.SetDestination(attackDestination.transform.position);
                    }
                    else if (attackDestination == null)
                    {
                        CheckForAlliesorPlayer();
                        GotoNextPoint();
                    }
                }

                else if (justLostSight <= justLostSight2)
                {
                    nearestEnemy = null;
                    attackDestination = null;
                    // Clearing sightclock hands control back to GotoNextPoint and to the patrol
                    // branch below.
                    sightclock = false;
                }
            }
            else if (sighted == false)
            {
                // In view: the reset at the top of Update has already replaced a missing or
                // inactive target, so attackDestination is set here. Inside attackRange the
                // soldier stops and turns to face it; beyond that range it chases.
                if ((transform.position - attackDestination.transform.position).magnitude <= attackRange)
                {
                    nav.speed = 0;
                    nav.Stop();
                    Vector3 direction = (attackDestination.transform.position - transform.position).normalized;
                    Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);

                }
                else if ((transform.position - attackDestination.transform.position).magnitude > attackRange)
                {
                    nav.speed = speed;
                    nav.Resume();
                    nav.SetDestination(attackDestination.transform.position);
                }


            }
        }
        else if (sightclock == false)
        {
            // Nothing is tracked, so sighted is cleared and a new track starts as in view. The
            // agent runs at its own speed, except that a mode-2 soldier within secondAttackRange
            // stays still.
            sighted = false;
            if (searchOrBase != 2 || (searchOrBase == 2 && nav.remainingDistance >= secondAttackRange))
            {
                nav.Resume();
                nav.speed = speed;

            }










        }




    }

    void GotoNextPoint()
    {





        // Patrol moves wait while a target is tracked, because Update steers the chase.
        if (sightclock)
        {
            return;
        }



        if (attackDestination == null)
        {
            if (searchOrBase != 2)
            {
                // A patrolling soldier takes a new point once it is within 1 unit of its
                // destination or its countdown has run out; the countdown is then refilled.
                if (nav.remainingDistance <= 1 || justLostSight <= 0)
                {
                    nav.Resume();
                    nav.speed = speed;
                    nav.destination = bulletpooler.spawnpoints[patrolpoint].position;
                    justLostSight = justLostSight1;
                }
            }
            else if ((searchOrBase == 2) && (justLostSight <= 0) && (nav.remainingDistance >= secondAttackRange))
            {
                nav.Resume();
                nav.speed = speed;
            }
            else if ((searchOrBase == 2) && (nav.remainingDistance < secondAttackRange))
            {
                // A mode-2 soldier closer than secondAttackRange halts, and a suicide bomber also
                // activates its blowup and blowupblood objects.
                nav.Stop();
                nav.speed = 0;
                if (suicidebomber)
                {
                    blowupblood.SetActive(true);
                    blowup.SetActive(true);
                }
            }
        }









        // The next index is picked after each call, so the following move uses an index from 0 to
        // 26. bulletpooler.spawnpoints therefore needs at least 27 entries.
        patrolpoint = UnityEngine.Random.Range(0, 27);
    }


    public void CheckForAlliesorPlayer()
    {
        // The ray starts at head and runs along the body's forward direction; only the first
        // collider hit is judged.
        if (Physics.Raycast(head.transform.position, transform.forward * sightrange, out hit))
        {

            if (hit.collider.tag == "player")
            {
                // A player beyond attackRange changes nothing, so it is neither tracked nor shot.
                if ((hit.collider.transform.position - transform.position).magnitude <= attackRange)
                {
                    iseeyou = true;
                    // Shoot runs once, waitshoot seconds later. While the target stays in view,
                    // each repeat of this check schedules another shot, so repeater sets the fire
                    // rate.
                    Invoke("Shoot", waitshoot);

                    justLostSight = justLostSight1;
                    nav.Stop();
                    nav.speed = 0;
                    sightclock = true;
                    sighted = false;
                    attackDestination = hit.collider.gameObject;
                }

            }
            else if (hit.collider.tag != "player" && hit.collider.tag == "ally")
            {
                // Allies are tracked at any distance, but iseeyou, which Shoot requires, is set
                // and a Shoot scheduled only inside attackRange.
                if ((hit.collider.transform.position - transform.position).magnitude <= attackRange)
                {
                    iseeyou = true;
                    Invoke("Shoot", waitshoot);
                }

                justLostSight = justLostSight1;
                nav.Stop();
                nav.speed = 0;
                sightclock = true;
                sighted = false;
                attackDestination = hit.collider.gameObject;

            }


            else if (hit.collider.tag != "player" && hit.collider.tag != "ally")
            {

                iseeyou = false;

                // A miss while tracking marks the target out of view, which starts the countdown
                // in Update. With nothing tracked, the patrol logic runs instead.
                if (sightclock)
                {
                    sighted = true;
                }
                else if (!sightclock)
                {
                    GotoNextPoint();
                }
            }




        }
        else if (!Physics.Raycast(head.transform.position, transform.forward * sightrange, out hit))
        {

            iseeyou = false;

            if (sightclock)
            {
                sighted = true;
            }
            else if (!sightclock)
            {
                GotoNextPoint();
            }
        }





    }


    public void OnTriggerStay(Collider col)
    {
        // A player or playernoise collider inside one of this object's triggers is tracked without
        // setting iseeyou. It is chased, but not shot until a ray sighting follows.
        if (col.gameObject.tag == "player")
        {
            sightclock = true;
            attackDestination = col.gameObject;
        }
        else if (col.gameObject.tag == "playernoise")
        {
            sightclock = true;
            attackDestination = col.gameObject;
        }




    }


    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "player")
        {
            // Leaving the trigger counts as losing sight and starts the countdown.
            sighted = true;
        }



    }

    IEnumerator Reload(float reloadwait)
    {
        while (true)
        {
            // The magazine is checked every reload3 seconds; when empty, the reload animation
            // plays for reload2 seconds before the refill. For example, reload3 1 and reload2 2
            // refill an emptied magazine 2 to 3 seconds after the last shot. CancelInvoke does not
            // stop this coroutine.
            yield return new WaitForSeconds(reload3);
            if (bulletcount <= 0)
            {
                anim.SetBool("Reload_b", true);
                yield return new WaitForSeconds(reload2);
                anim.SetBool("Reload_b", false);
                bulletcount = bulletcountstart;





            }
        }
    }







    public void Shoot()
    {
        // All four must hold: tracking, target in view, alive, and a ray sighting within
        // attackRange. With an empty magazine, Shoot does nothing and waits for Reload.
        if (sightclock && !sighted && !dead && iseeyou)
        {
            if (bulletcount > 0)
            {
                anim.SetBool("Shoot_b", true);
                GameObject bullet = enemybulletpooler.current.GetPooledObject();
                // Shoot_b is already set when the pool returns null, but no bullet leaves and
                // bulletcount is not reduced.
                if (bullet == null)
                {
                    return;

                }
                bullet.transform.position = tip.position;
                bullet.transform.rotation = tip.rotation;
                bullet.SetActive(true);
                bulletcount -= 1;
                muzzleflash.Play();
                shoot.Play();
            }



            else if (bulletcount <= 0)
            {

                return;
            }





        }
    }




}
