using UnityEngine;

public class truckshoot : MonoBehaviour {

	public float firewait;
	public float firetime;
	public float rotationSpeed;

	public Transform tip;
	public Transform tip2;
	public Transform closestenemy;
	public AudioSource cal;
	public AudioSource shell;
	public ParticleSystem muzzleflash;
	public LineRenderer gunline;
	public float laserrange;

	public float radius;

	public RaycastHit laserhit;
	public GameObject center;

	public int enemydamage;
	public int enemygun;


	private int LayerMask = 1 << 8;

	void Start () {
		firewait = firetime;
		gunline.SetPosition (0, tip.transform.position);
		// First shot fires after one firetime, then every firetime seconds.
		InvokeRepeating ("Updater", firewait, firetime);
		gunline.enabled = false;

	}

	public void Update () {

		Collider[] enemiesinrange = Physics.OverlapSphere(center.transform.position, radius, LayerMask);
		Collider closestenemycol = null;
		float minSqrDistance = Mathf.Infinity;

		// Nearest layer-8 collider by squared distance; closestenemy is only replaced when a
		// collider is found.
		for (int i = 0; i < enemiesinrange.Length; i++)
		{
			Vector3 difference = center.transform.position - enemiesinrange[i].transform.position;
			float sqrDist = difference.sqrMagnitude;

			if (sqrDist < minSqrDistance)
			{
				minSqrDistance = sqrDist;
				closestenemycol = enemiesinrange[i];
				closestenemy = closestenemycol.transform;
			}
		}

		if (closestenemy == null)
		{
			return;
		}

		Vector3 direction = (closestenemy.position - transform.position).normalized;
		// Both horizontal components are negated, so the object turns its back toward the enemy
		// and only yaws.
		Quaternion lookRotation = Quaternion.LookRotation (new Vector3 ((-1f)*direction.x, 0, (-1f)*direction.z));
		transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
	}

	void Updater()
	{
		gunline.SetPosition (0, tip.transform.position);
		// Unity normalizes a Ray's direction, so the range factor has no effect on it; the reach
		// comes from laserrange in Raycast.
		Ray ray = new Ray(tip.position, tip.transform.right * laserrange);
		if(Physics.Raycast(ray, out laserhit, laserrange, LayerMask))
		{
			muzzleflash.Play();
			gunline.enabled = true;
			shell.Play ();
			gunline.SetPosition (1, laserhit.point);
			// Line and flash stay visible for 0.05 s per hit.
			Invoke ("turnoff", .05f);
            laserhit.collider.GetComponent<playerhealth>().TakeDamage(enemydamage);
        }
		else
		{
			muzzleflash.Stop();
		}
		
	}

	public void turnoff()
	{
		muzzleflash.Stop ();
		gunline.enabled = false;
	}

}
