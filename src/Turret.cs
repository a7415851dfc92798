/*
 * Drives a defensive turret that picks the nearest tagged enemy within range, swings a part toward
 * it and either fires pooled bullets or draws a laser. UpdateTarget runs four times a second on a
 * repeating invoke and writes target, which Update reads each frame. Update turns toward that
 * target through LockOnTarget, then branches to Laser or to a countdown that calls Shoot. Laser
 * mode turns its line, particles and light on when a target exists and off again when there is
 * none.
 */
using UnityEngine;
using UnityEngine.AI;

public class Turret : MonoBehaviour {

	private Transform target;
	public Transform gunend;

	[Header("General")]
	public float range = 15f;
	public GameObject muzzleflash;

	[Header("Use Bullets (default)")]
	public float fireRate = 1f;
	public float fireRate1 = 1f;
	/// <summary>
	/// Seconds left before the next bullet; it starts at 0, so the first shot goes out on the first
	/// frame with a target.
	/// </summary>
	private float fireCountdown;
    private float fireCountdown1;


	public int damageOverTime =30;
	public float slowAmount = .5f;

	[Header("Use Laser")]
	public bool useLaser = false;
	public LineRenderer lineRenderer;
	public ParticleSystem impactEffect;
	public Light impactLight;

	[Header("Unity Setup Fields")]
	public string enemyTag = "Enemy";

	public float turnSpeed = 10f;

	public Transform partToRotate;

	public Transform firePoint;

    public UnityEngine.AI.NavMeshAgent nav;
    public Rigidbody rb;
    public float velo;

    public Transform[] points;
    private int destPoint = 0;
    public bool attackdefen;

	// Use this for initialization
	void Start () {
		// First call is immediate and then every 0.25 s, so target can lag enemy movement by up to
		// a quarter second.
		InvokeRepeating("UpdateTarget", 0f, .25f);
		nav.autoBraking = false;
        attackdefen = false;
        muzzleflash.SetActive(false);
        // Rigidbody is fetched here and read in Update to decide whether bullets are fired.
        rb = GetComponent<UnityEngine.Rigidbody>();
    }
	
	void UpdateTarget()
	{
		// Scans every object with this tag and keeps the one with the smallest distance; it
		// becomes target only if that distance is within range (inclusive).
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		float shortestDistance = Mathf.Infinity;
		GameObject nearestEnemy = null;
		foreach (GameObject enemy in enemies)
		{
			float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
			if (distanceToEnemy < shortestDistance )
			{
				shortestDistance = distanceToEnemy;
				nearestEnemy = enemy;
			}
		}

		if (nearestEnemy != null && shortestDistance <= range)
		{
			target = nearestEnemy.transform;
		}

		if (target != null) {
		} else {
			target = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Without a target the laser visuals are shut down once, since the enabled check stops
		// them being stopped again every frame.
		if (target == null)
		{
			if (useLaser)
			{
				if (lineRenderer.enabled)
				{
					lineRenderer.enabled = false;
					impactEffect.Stop();
					impactLight.enabled = false;
				}
			}
			return;
		}

		LockOnTarget();

		if (useLaser) 
		{
			Laser ();
		} else if (rb.mass == 2 || rb.mass == 4)
		{
			if(fireCountdown <= 0f)
			{
				Shoot();
				// Countdown is reset to the shot interval, for example fireRate 2 gives 0.5 s
				// between shots and fireRate 1 gives 1 s.
				fireCountdown = 1f / fireRate;
			}	
			fireCountdown -= Time.deltaTime;
		}
				
	}

	void LockOnTarget()
	{
		Vector3 dir = target.position - transform.position;
		Quaternion lookrotation = Quaternion.LookRotation(dir);
		// Lerp moves a fraction deltaTime*turnSpeed of the remaining angle each frame, for example
		// 0.02 s * 10 = 20%, then only the yaw is kept so the part never tilts.
		Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, lookrotation, Time.deltaTime * turnSpeed).eulerAngles;
		partToRotate.rotation = Quaternion.Euler (0f, rotation.y, 0f);
	}

	void Laser()
	{
		// Visuals are switched on only on the first laser frame, not every frame.
		if (lineRenderer.enabled == false) {
			lineRenderer.enabled = true;
			impactEffect.Play ();
			impactLight.enabled = true;
		}

		lineRenderer.SetPosition (0, firePoint.position);
		lineRenderer.SetPosition (1, target.position);

		// Vector points from target back to the fire point, so the impact effect sits one unit in
		// front of the target and faces the turret.
		Vector3 dir = firePoint.position - target.position;
		impactEffect.transform.position = target.position + dir.normalized;

		impactEffect.transform.rotation = Quaternion.LookRotation (dir);
	}

	void Shoot()
	{
        var bullet = bulletpooler.current.GetPooledObject();
        // An empty pool skips the shot, but the countdown has already been reset in Update, so the
        // next try waits a full interval.
        if (bullet == null)
        {
            return;
        }
        bullet.transform.position = gunend.position;
        bullet.transform.rotation = gunend.rotation;
        bullet.SetActive(true);
        muzzleflash.SetActive(true);

    }

	/// <summary>
	/// Shows range as a red wire sphere in the editor when the turret is selected.
	/// </summary>
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, range);
	}
}
