/*
 * Runs an enemy soldier that walks toward the object tagged Player, shoots pooled bullets in timed
 * bursts with a magazine and reload, and feeds its speed to the animator. Two repeating invokes
 * share fireit: Updater switches it on when a ray from head hits a Player or ally, and Updater2
 * switches it off when the ray misses or hits anything else. Update then consumes fireit for
 * weapon 1, counting down firewait between shots and reloadtime when bulletcount is empty. fireup
 * and fireend let outside code force firing on or off.
 */
using UnityEngine;
using UnityEngine.AI;

public class towerdefenseenemyai: MonoBehaviour {

    public BoxCollider coverdetector;
    public NavMeshAgent nav;
    public Animator anim;
    public float speed;
    public float updatetime;
    public float vercorrect;
    public Transform player;
    public Transform target;
    public float lookrange;
    public float rotationSpeed;
    public bool fireit;
    public float firewait;
    public float firetime;
    public Transform tip;
    public AudioSource cal;
    public AudioSource shell;
    public float shellfall;
    public float shellfall1;
    public float sightrange;
    public int bulletcount;
    public int bulco;
    public ParticleSystem muzzleflash;
    public ParticleSystem flamethrower;
    public float horMovement3;
    public float vertMovement3;
    public float reloadthresh;
    public float reloadtime;
    public float updatetime2;

    public int whichweapon;

    public RaycastHit hit;

    public Transform head;

    void Start () {
        nav = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // updatetime must be above zero for InvokeRepeating; both timers begin immediately.
        InvokeRepeating("Updater", 0f, updatetime);
        target = player;
        // Starting at firetime delays the first shot by one full interval.
        firewait = firetime;
        fireit = false;
        bulletcount = bulco;
        anim = GetComponentInChildren<Animator>();
        reloadtime = reloadthresh;
        // Only weapon 1 has firing logic in Update.
        whichweapon = 1;
        InvokeRepeating("Updater2", 0f, updatetime2);
    }
	
	void Update () {
        if(whichweapon == 1)
        {
            firewait -= Time.deltaTime;
            // With an empty magazine the reload timer runs down while Reload_b is true, for
            // example reloadthresh 2 gives a 2 s reload, then the magazine refills to bulco.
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
            }
            else if (bulletcount > 0)
            {
                // Any ammo left resets the reload timer, so each reload takes the full time.
                reloadtime = reloadthresh;
            }
            if (fireit && bulletcount > 0)
            {
                // Refilling shellfall every firing frame lets the shell sound trail for shellfall1
                // seconds after firing stops.
                shellfall = shellfall1;
                if (firewait <= 0)
                {
                    if (!shell.isPlaying)
                    {
                        shell.Play();
                    }
                    cal.Play();
                    if (!muzzleflash.isPlaying)
                    {
                        muzzleflash.Play();
                        anim.SetBool("Shoot_b", true);
                    }
                    var bullet = enemybulletpooler.current.GetPooledObject();
                    if (bullet == null)
                    {
                        // An empty pool returns from Update, so animation and movement below are
                        // skipped for this frame and the shot is retried next frame.
                        return;
                    }
                    bullet.transform.position = tip.position;
                    bullet.transform.rotation = tip.rotation;
                    bullet.SetActive(true);
                    bulletcount--;
                    firewait = firetime;
                }
            }
            else if (!fireit)
            {
                // Holding firewait at firetime while not firing makes each burst wait one interval
                // before its first shot.
                firewait = firetime;
                shellfall -= Time.deltaTime;
                if (shellfall > 0)
                {
                    if (!shell.isPlaying)
                    {
                        shell.Play();
                    }
                }
                else if (shellfall <= 0)
                {
                    shell.Stop();
                }
            }
        }

        

        anim.SetFloat("Speed_f", nav.velocity.magnitude);



        if (nav.velocity.magnitude > speed)
        {
            // Above the speed threshold the blend value scales with velocity, for example
            // magnitude 4 and vercorrect 1 give 4*1*0.3 = 1.2.
            anim.SetFloat("Body_Vertical_f", nav.velocity.magnitude * vercorrect * .3f);
        }
        else if (nav.velocity.magnitude <= speed)
        {
            anim.SetFloat("Body_Vertical_f", 0);
        }

        // Destination is set to target every frame, in addition to the timed set in Updater.
        MoveTowards(target);

        // Facing is handled here only inside lookrange; outside it the agent's own steering sets
        // the heading.
        if (IsInMeleeRangeOf(target))
        {
            RotateTowards(target);
        }

    }

    bool IsInMeleeRangeOf(Transform target)
    {
        float distance = Vector3.Distance(transform.position, target.position);

        // Strictly less than lookrange counts as in range.
        return distance < lookrange ;
    }

    void MoveTowards(Transform target)
    {
        nav.SetDestination(target.position);
    }

    public void fireup()
    {
        if(whichweapon == 1)
        {
            fireit = true;
        }
    }

    public void fireend()
    {
        if(whichweapon == 1)
        {
            fireit = false;
            anim.SetBool("Shoot_b", false);
        }
    }

    /// <summary>
    /// Runs every updatetime seconds. It refreshes the destination and turns firing on when the
    /// first collider hit ahead of head is tagged Player or ally.
    /// </summary>
    public void Updater()
    {
        nav.SetDestination(player.transform.position);
        // Ray starts at head but runs along this object's forward, so aiming follows the body
        // rotation set by RotateTowards.
        if (Physics.Raycast(head.transform.position, transform.forward, out hit, sightrange))
        {
            if (hit.collider.tag == "Player" || hit.collider.tag == "ally")
            {
                fireit = true;
            }
        }
    }

    public void Updater2()
    {
        // Clears fireit when the ray hits nothing or hits a collider tagged neither Player nor
        // ally; combined with Updater, firing follows line of sight at the two timer rates.
        if((!Physics.Raycast(head.transform.position, transform.forward, out hit, sightrange) || (Physics.Raycast(head.transform.position, transform.forward, out hit, sightrange)) && (hit.collider.tag != "Player" && hit.collider.tag != "ally")))
        {
            fireit = false;
        }
    }

    void RotateTowards(Transform target)
    {
        Vector3 direction = (target.position - transform.position).normalized;
        // Y is zeroed so the body only yaws, and Slerp turns it a fraction deltaTime*rotationSpeed
        // per frame.
        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
    }

    public void HuntPlayer()
    {

    }

    public void Patrol()
    {

    }

    public void ShootPlayer()
    {

    }

    public void GrenadePlayer()
    {

    }

    public void Suicide()
    {

    }

    public void OnTriggerEnter(Collider col)
    {
        if (!(col.gameObject.tag == "Player"))
        {
            if (col.gameObject.tag == "ally")
            {
                
            }
        }
    }
}
