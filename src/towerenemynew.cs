/*
 * Controls an attacking unit that walks toward the object tagged target and reacts to defenders on
 * layer 8 depending on enemybehavior. Updater runs on a repeating invoke (first after intime, then
 * every gotime), finds the closest defender within radius and applies one of three modes: 1
 * ignores defenders, 2 walks up and stops within threshhold, 3 runs in and, when enemyselect is 1,
 * explodes and damages nearby playerhealth objects. Update handles death, animator values and
 * facing the closest defender while inrange. Reaching within basethresh of target sets died and
 * destroys the unit, and OnDestroy turns that into lost lives or, after a health kill, a kill
 * count.
 */
using UnityEngine;
using UnityEngine.AI;

public class towerenemynew : MonoBehaviour {

	public NavMeshAgent navagent;
	public GameObject triggerbox;
	public float intime;
	public float gotime;
	public float radius;
    public float radiusz;
	public float threshhold;
	public float rotationSpeed;
	public float blowupthreshold;
    public float blowupthresholdplayer;
    public int enemybehavior; //Dumb - 1, Med - 2, Aggro - 3

	public Transform target;
	public Transform closestenemy;
	public Transform[] enemies;
	public GameObject center;
	public Rigidbody rb;
	public bool inrange;
	public Animator anim;
	public float navvel;
	public float navvellow;
	public float navvelhigh;

	public float distance;
	public float basethresh;

	public health health;
	public ParticleSystem explosion;
	public GameObject blood;

	public int enemyselect;
	public int diedamage;
	public bool died;

	/// <summary>
	/// Bit mask for layer 8 only, used by every overlap and raycast here.
	/// </summary>
	private int LayerMask = 1 << 8;

	public float minSqrDistancez;

    public AudioSource boom;

    public GameObject control;
    public int lowlive1;
    public int lowlive2;
    public int lowlive3;
    public int midlive1;
    public int midlive2;
    public int midlive3;
    public int highlive1;
    public int highlive2;
    public int highlive3;

    /// <summary>
    /// Components and the target lookup are set here because Start reads target and navagent.
    /// </summary>
    public void Awake()
	{
        control = GameObject.FindGameObjectWithTag("control");
		anim = GetComponent<Animator> ();
		rb = GetComponent<Rigidbody> ();
		navagent = GetComponent<NavMeshAgent> ();
		target = GameObject.FindGameObjectWithTag ("target").transform;
		health = GetComponent<health> ();
	}

	void Start () {
        InvokeRepeating ("Updater", intime, gotime);
		center = gameObject;
		inrange = false;
		// Each unit gets a random speed between navvellow and navvelhigh, kept in navvel so modes
		// 2 and 3 can restore it after stopping.
		navagent.speed = Random.Range (navvellow, navvelhigh);
		navvel = navagent.speed;
		navagent.SetDestination (target.position);
		died = false;
		blood.SetActive (false);
        // triggerbox sits on layer 13 while alive and is moved to layer 20 once health runs out.
        triggerbox.layer = 13;
	}

	public void Update()
	{
		// This branch repeats every frame during the 2 s before removal.
		if (health.currenthealth <= 0) {
			navagent.speed = 0;
			navagent.enabled = false;
			// A dead enemy no longer searches, walks or explodes.
			CancelInvoke ("Updater");
			Destroy (gameObject, 2f);
            triggerbox.layer = 20;
		}

		// Animator values come from the agent's set speed, not its actual velocity, so a stopped
		// mode-2 unit reads 0.
		if (navagent.speed > 0) {
			anim.SetFloat ("Body_Vertical_f", .3f);
		} else if (navagent.speed <= 0) {
			anim.SetFloat ("Body_Vertical_f", 0f);
		} 

		anim.SetFloat ("Speed_f", navagent.speed);

		// Facing is only applied once mode 2 has stopped next to a defender.
		if (inrange && closestenemy != null) {
			Vector3 direction = (closestenemy.position - transform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation (new Vector3 (direction.x, 0, direction.z));
			transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
		} 
		else if(!inrange) 
		{
		}
	}

	void Updater()
	{
        // The sphere search runs for every mode, though mode 1 never reads its result.
        Collider[] enemiesinrange = Physics.OverlapSphere(center.transform.position, radius, LayerMask);
        Collider closestenemycol = null;
        float minSqrDistance = Mathf.Infinity;

        // Behavior 1 never searches, so closestenemy keeps whatever it held before. The others
        // drop a defender that has left the radius.
        if (enemybehavior != 1)
        {
            closestenemy = null;
            for (int i = 0; i < enemiesinrange.Length; i++)
            {
                // Squared distances keep the same ordering as real distances without a square
                // root.
                Vector3 difference = center.transform.position - enemiesinrange[i].transform.position;
                float sqrDist = difference.sqrMagnitude;

                if (sqrDist < minSqrDistance)
                {
                    minSqrDistance = sqrDist;
                    closestenemycol = enemiesinrange[i];
                    closestenemy = closestenemycol.transform;
                }
            }
        }

        
		
		switch (enemybehavior) 
		{
			case 1:
				// Destination is re-sent only when it differs from the target's position.
				if (navagent.destination != target.position) {
					navagent.SetDestination (target.position);
				}
			if ((navagent.transform.position - target.position).magnitude < basethresh)
			{
				// Units with enemyselect 0 or 1 are removed on reaching the base and flagged died;
				// other values stay in place.
				if (enemyselect == 0)
				{
					died = true;
					Destroy(gameObject);
				}
				else if (enemyselect == 1)
				{
					died = true;
					Destroy(gameObject);
				}
			}
				break;
			case 2:
				if (closestenemy != null) {
					navagent.SetDestination (closestenemy.position);
					// With threshhold 3, a defender 5 units away keeps the unit walking at navvel,
					// while 2 units stops it and sets inrange for Update to face it.
					if ((navagent.transform.position - navagent.destination).magnitude >= threshhold) {
						navagent.speed = navvel;
						inrange = false;
					} else if ((navagent.transform.position - navagent.destination).magnitude < threshhold) {
						navagent.speed = 0f;
						inrange = true;
					}
				// A unit still counts as reaching the base while chasing a defender.
				if ((navagent.transform.position - target.position).magnitude < basethresh)
					{
					if (enemyselect == 0)
					{
						died = true;
						Destroy(gameObject);
					}
					else if (enemyselect == 1)
					{
						died = true;
						Destroy(gameObject);
					}
				}
			} else if (closestenemy == null) {
					// No defender nearby: speed is restored in case a previous stop set it to 0.
					navagent.speed = navvel;
					inrange = false;
					navagent.SetDestination (target.position);
					if ((navagent.transform.position - target.position).magnitude < basethresh)
					{
						if (enemyselect == 0)
						{
							died = true;
							Destroy(gameObject);
						}
						else if (enemyselect == 1)
						{
							died = true;
							Destroy(gameObject);
						}
					}
				}
				break;
			case 3:
				if (closestenemy != null) {
					navagent.SetDestination (closestenemy.position);
					if (enemyselect == 1) {
                    // Only enemyselect 1 explodes, once its destination (the defender) is within
                    // blowupthresholdplayer.
                    if ((navagent.transform.position - navagent.destination).magnitude <= blowupthresholdplayer)
                    {
                        Collider[] playercolis = Physics.OverlapSphere(center.transform.position, radiusz, LayerMask);
                        for (int i = 0; i < playercolis.Length; i++)
                        {
                            float sqrDist1 = (center.transform.position - playercolis[i].transform.position).sqrMagnitude;

                            // Every layer-8 collider within radiusz takes diedamage, however
                            // close; minSqrDistancez only decides the extra death call below.
                            playercolis[i].GetComponent<playerhealth>().TakeDamage(diedamage);

                            if (sqrDist1 < minSqrDistancez)
                            {
                                anim.SetBool("Death_b", true);
                                Destroy(gameObject, 1f);   
                            }
                        }
                        explosion.Play();
                        boom.Play();
                        anim.SetBool("Death_b", true);
                        // Removal is delayed 1 s so the explosion, sound and blood can play; died
                        // stays false, so a blast never costs lives.
                        Destroy(gameObject, 1f);
                        blood.SetActive(true);
                        // One blast: the enemy stops searching until it is removed.
                        CancelInvoke("Updater");
                    }
				}
			} else if (closestenemy == null) {
					navagent.SetDestination (target.position);
					navagent.speed = navvel;
					inrange = false;
					navagent.SetDestination (target.position);
				if ((navagent.transform.position - target.position).magnitude < basethresh)
					{
					if (enemyselect == 0)
					{
						died = true;
						Destroy(gameObject);
					}
					else if (enemyselect == 1)
					{
						died = true;
						Destroy(gameObject);
					}
				}
			}
				break;
			default:
				break;
		}

	}

    /// <summary>
    /// Only enemies that reached the base have died set, so only they cost lowlive1 lives. Enemies
    /// killed by health loss count one kill instead.
    /// </summary>
    public void OnDestroy()
    {
        if (died)
        {
            // Every base-reaching unit costs lowlive1 lives, whatever its mode.
            control.GetComponent<moneymanager>().loselife(lowlive1);
        }
        else if (health.currenthealth <= 0)
        {
            // Static counter read by trackPR to update the best kills record.
            trackPR.mostkills++;
        }
    }
}
