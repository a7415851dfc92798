/*
 * Runs an enemy unit whose kind follows its Rigidbody mass. Mass-2 units close in and play an
 * attack animation; the others turn toward their target and fire shell prefabs from tip2. Update
 * finds the tank-tagged target and either chases it or shuttles between two random patrol points.
 * It also scans ahead with a ray to start engaging, and handles death and low health. The trigger
 * and collision callbacks toggle the NavMeshAgent and set detect, engage and react, which Update
 * then reads.
 */
using UnityEngine;
using UnityEngine.AI;


public class enemyhealth : MonoBehaviour
{
    public NavMeshAgent nav;



    public float speed;
    public float speed1;

    public float firetime;
    public float firewait;

    public float firetime1;
    public float firewait1;

    public float lifetime;

    public float thresh2;


    public BoxCollider box;
    public BoxCollider secondbox;

    public Animator anim;

    public GameObject fire;

    public GameObject shell;
    public GameObject machinegun;
    public GameObject tank;

    public int currenthealth;
    public int startinghealth;
    public int lowhealth;
    /// <summary>
    /// action and action1 index patrolpoints and are the two points a non-chasing unit walks
    /// between; they may be equal.
    /// </summary>
    public int action;
    /// <summary>
    /// Random 1 to 5 at start. A value of thresh1 or less makes the unit chase instead of patrol,
    /// and detection or a player projectile hit sets it to 1. For example, thresh1 2 sends two of
    /// the five possible values straight to the chase.
    /// </summary>
    public int react;
    public int action1;
    public int thresh1;

    public Transform player;
    public Transform tip1;
    public Transform tip2;

    public Transform target;

    public GameObject[] patrolpoints;

    public AudioSource machinegunau;

    public AudioSource maintank;

    public AudioSource bullethit;

    public AudioSource explode;

    public Rigidbody rb;

    /// <summary>
    /// Marks the current patrol goal: false for action, true for action1.
    /// </summary>
    public bool ran;

    public GameObject exploder;

    public float range;

    public float timer;

    public RaycastHit hit;

    public Ray ray;

    public bool engage;

    public bool detect;

    public GameObject tip;

    public ParticleSystem hitParticles;





    public bool inrange;

    public float attacktime;
    public float attackdam;
    public float attackwait;

    public GameObject deathsplat;

    /// <summary>
    /// At or beyond this distance from the target, the agent is switched on and detect is set.
    /// </summary>
    public float hol;



    // Start is called before the first frame update
    void Start()
    {
        action = UnityEngine.Random.Range(0, patrolpoints.Length);
        action1 = UnityEngine.Random.Range(0, patrolpoints.Length);
        currenthealth = startinghealth;
        react = Random.Range(1, 6);
        // An object tagged tank must exist when Start runs.
        player = GameObject.FindGameObjectWithTag("tank").transform;
        nav.enabled = true;
        tank.SetActive(true);
        speed1 = speed;
        nav.speed = speed;
        fire.SetActive(false);
        firetime = firewait;
        firetime1 = firewait1;
        ran = false;
        exploder.SetActive(false);
        engage = false;
        detect = false;
        hitParticles = GetComponentInChildren<ParticleSystem>();
        inrange = false;
        attacktime = attackwait;
        deathsplat.SetActive(false);



    }

    private void FixedUpdate()
    {

    }



    // Update is called once per frame
    void Update()
    {
        // The target is found again after the current one is destroyed; with no tank left there is
        // nothing to chase.
        if(player == null)
        {
            GameObject tankleft = GameObject.FindGameObjectWithTag("tank");
            if (tankleft == null) return;
            player = tankleft.transform;
        }
        target = player;
        if ((transform.position - player.transform.position).magnitude >= hol)
        {
            
            nav.enabled = true;
            detect = true;
        }

        ray = new Ray(tip.transform.position, tip.transform.forward);



        // Unless react is low enough, the unit walks to patrolpoints[action] until it is within
        // thresh2, then flips ran and heads for patrolpoints[action1], and back again. With
        // thresh2 3, a point counts as reached inside 3 units.
        if (react <= thresh1)
        {
            nav.SetDestination(player.position);
        }
        else if (react > thresh1)
        {
            if (ran == false)
            {
                nav.SetDestination(patrolpoints[action].transform.position);
                if ((transform.position - patrolpoints[action].transform.position).magnitude >= thresh2)
                {
                    nav.SetDestination(patrolpoints[action].transform.position);
                }
                else if ((transform.position - patrolpoints[action].transform.position).magnitude < thresh2)
                {
                    ran = true;
                }
            }
            else if (ran == true)
            {
                nav.SetDestination(patrolpoints[action1].transform.position);
                if ((transform.position - patrolpoints[action1].transform.position).magnitude >= thresh2)
                {
                    nav.SetDestination(patrolpoints[action1].transform.position);
                }
                else if ((transform.position - patrolpoints[action1].transform.position).magnitude < thresh2)
                {
                    ran = false;
                }
            }
        }


        if (Physics.Raycast(ray, out hit, range))
        {
            if (hit.collider.tag == "tank")
            {
                engage = true;
                detect = true;
                target = hit.collider.gameObject.transform;
                player = hit.collider.gameObject.transform;


            }
            else if (hit.collider.tag != "tank" && (hit.collider.GetComponent<Rigidbody>() == null || hit.collider.GetComponent<Rigidbody>().mass != 2) || hit.collider == null)
            {
                // Reached by any collider not tagged tank whose Rigidbody is missing or not of
                // mass 2. A mass-2 collider tagged enemy skips this branch, and a unit that is not
                // mass 2 then targets it.
                engage = false;
                nav.enabled = true;
            }
            else if (rb.mass != 2 && hit.collider.tag == "enemy" && hit.collider.GetComponent<Rigidbody>().mass == 2)
            {
                target = hit.collider.gameObject.transform;

                engage = true;
                detect = true;
                player = hit.collider.gameObject.transform;
            }




        }



        // Both fire timers count down every frame, engaged or not, so a timer already at or below
        // 0 lets the first shell fire as soon as the unit engages.
        firetime -= Time.deltaTime;

        firetime1 -= Time.deltaTime;



        // Mass-2 units never run this turn-and-fire block; they attack through the collision
        // callbacks.
        if (detect == true && rb.mass != 2 && currenthealth > 0)

        {
            Vector3 direc = target.position - transform.position;
            Quaternion rotate1 = Quaternion.LookRotation(direc);
            rotate1.x = 0;
            rotate1.z = 0;
            // The blend factor is timer times Time.deltaTime, clamped to 0–1. For example, timer 2
            // at 50 frames a second gives 0.04 of the turn each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotate1, Mathf.Clamp01(timer * Time.deltaTime));

            // Setting react to 1 keeps the unit on the chase path above when thresh1 is at least
            // 1.
            react = 1;
            nav.SetDestination(player.position);

            if (firetime <= 0 && rb.mass != 10 && engage == true)
            {
                firetime = firewait;

            }

            // One shell is spawned at tip2 each time firetime1 runs out while engaged, so
            // firewait1 3 gives about one every 3 seconds. The isPlaying check keeps the sound
            // from restarting mid-play.
            if (firetime1 <= 0 && engage == true && rb.mass != 2)
            {

                if (maintank.isPlaying == false)
                {
                    maintank.Play();
                }
                Instantiate(shell, tip2.position, tip2.rotation);


                firetime1 = firewait1;
            }

        }




        // This block reruns every frame until the object is destroyed lifetime seconds later. The
        // isPlaying check keeps the explosion sound from restarting each frame.
        if (currenthealth <= 0)
        {
            if (rb.mass != 2)
            {
                tank.SetActive(false);

            }




            // Mass above 4 shows the exploder. Mass 2 turns its box collider into a trigger and
            // plays the death animation.
            if (rb.mass > 4)
            {
                exploder.SetActive(true);

                if (explode.isPlaying == false)
                {
                    explode.Play();
                }

            }
            else if (rb.mass == 2)
            {

                box.isTrigger = true;
                speed = 0;
                anim.SetBool("dead", true);
                Destroy(gameObject, lifetime);
            }


            Destroy(gameObject, lifetime);


            box.isTrigger = true;
            speed = 0;
            nav.speed = speed;
        }
        else if (currenthealth > 0 && currenthealth <= lowhealth)
        {
            // The fire object stays on from here, since only Start turns it off.
            fire.SetActive(true);

        }







    }



    /// <summary>
    /// Damage only lowers currenthealth, which can go below 0; Update turns it into death or the
    /// fire effect on the next frame.
    /// </summary>
    public void TakeDamage(int damage, Vector3 hitPoint)
    {
        currenthealth -= damage;

        // The hit particle system under the unit is moved to the hit point before it plays.
        hitParticles.transform.position = hitPoint;
        hitParticles.Play();
    }

    public void TakeDamageshell(int damage)
    {
        currenthealth -= damage;
    }



    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "tank")
        {
            if (col.gameObject.GetComponent<Rigidbody>().mass < 10)
            { }

            // A tank entering one of this object's triggers stops the agent and starts engagement
            // at once.
            nav.enabled = false;
            detect = true;
            engage = true;

        }



    }

    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "tank")
        {
            detect = true;
            // Mass-2 units keep their agent running while a tank is in the trigger.
            if (rb.mass != 2)
            {
                nav.enabled = false;
            }
        }
        else if (col.gameObject.tag != "tank")
        {
            // Any other collider in the trigger turns the agent back on and ends the attack
            // animation.
            anim.SetBool("attack", false);
            nav.enabled = true;
        }


    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "tank")
        {
            anim.SetBool("attack", false);
            nav.enabled = true;
        }

        if (machinegunau.isPlaying)
        {
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "playerprojectiles")
        {
            // A player projectile hit switches the unit to the chase path.
            react = 1;
        }
        else if (col.gameObject.tag == "shell" || col.gameObject.tag == "enemyshell")
        {
            // Shell impacts only show the death splat; this callback changes no health.
            deathsplat.SetActive(true);

        }
        else if (col.gameObject.tag == "tank" && rb.mass == 2)
        {
            anim.SetBool("attack", true);
            nav.enabled = false;



        }
    }

    public void OnCollisionStay(Collision col)
    {
        // While touching a tank, a mass-2 unit stays stopped, keeps its attack animation on and
        // sets inrange.
        if (col.gameObject.tag == "tank" && rb.mass == 2)
        {
            attacktime -= Time.deltaTime;

            if (attacktime <= 0)
            {
                attacktime = attackwait;
            }
            nav.enabled = false;
            anim.SetBool("attack", true);
            inrange = true;
        }
    }

    public void OnCollisionExit(Collision col)
    {

        if (col.gameObject.tag == "tank" && rb.mass == 2)
        {

        }
    }

}
