/*
 * Two repeating raycasts from the head along the forward direction drive fireit: Updater sets it
 * when a Player or ally tagged collider is within sightrange, and Updater2 clears it when nothing,
 * or anything else, is hit. While the weapon is 1, Update fires a pooled bullet from tip every
 * firetime seconds as long as rounds remain. When the magazine is empty, it holds the reload
 * animation for reloadthresh seconds and then refills to bulco. After firing stops, the shell
 * sound keeps playing for shellfall1 seconds.
 */
using UnityEngine;

public class terroristshoot : MonoBehaviour 
{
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
	public Animator anim;
	public float reloadthresh;
	public float reloadtime;
	public float updatetime;
	public float updatetime2;
	public int whichweapon;

	public RaycastHit hit;
	public Transform head;

	// Use this for initialization
	void Start () 
	{
		firewait = firetime;
		fireit = false;
		bulletcount = bulco;
		anim = GetComponentInChildren<Animator> ();
		reloadtime = reloadthresh;
		whichweapon = 1;
		InvokeRepeating ("Updater", 0, updatetime);
		InvokeRepeating ("Updater2", 0, updatetime2);
	}

	void Update()
	{
		if (whichweapon == 1) 
		{
			// While fireit is true with an empty magazine, firewait keeps falling below zero, so
			// the first shot after a refill goes off at once.
			firewait -= Time.deltaTime;
			if (bulletcount <= 0) 
			{
				reloadtime -= Time.deltaTime;
				// With reloadthresh 2, Reload_b stays true for about 2 seconds of empty magazine;
				// then the count refills.
				if (reloadtime >= 0) 
				{
					anim.SetBool ("Reload_b", true);
				}
				else if (reloadtime < 0)
				{
					anim.SetBool ("Reload_b", false);
					bulletcount = bulco;
				}
			} 
			else if (bulletcount > 0)
			{
				// This resets the timer on every frame with rounds left, so each empty magazine
				// gets the full reload time.
				reloadtime = reloadthresh;
			}

			if (fireit == true && bulletcount > 0) 
			{
				// Refreshing shellfall on each firing frame makes the shell tail last shellfall1
				// seconds from when firing stops.
				shellfall = shellfall1;
				if (firewait <= 0) 
				{
					if (!shell.isPlaying) 
					{
						shell.Play ();
					}
					cal.Play ();
					if (!muzzleflash.isPlaying) 
					{
						muzzleflash.Play ();
						anim.SetBool ("Shoot_b", true);
					}
					GameObject bullet = enemybulletpooler.current.GetPooledObject ();
					// An empty pool leaves Update before the count drops and before firewait
					// resets, so the shot is tried again next frame.
					if (bullet == null) return;
					bullet.transform.position = tip.position;
					bullet.transform.rotation = tip.rotation;
					bullet.SetActive (true);
					bulletcount -= 1;
					firewait = firetime;
				}
			} 
			else if (fireit == false) 
			{
				firewait = firetime;
				shellfall -= Time.deltaTime;
				if (shellfall > 0) 
				{
					if (!shell.isPlaying) 
					{
						shell.Play ();
					}
				} 
				else if (shellfall <= 0) 
				{
					shell.Stop ();
				}
			}
		}
	}


	public void fireup()
	{
		if (whichweapon == 1) 
		{
			fireit = true;
		}
	}

	public void fireend()
	{
		if (whichweapon == 1) 
		{
			fireit = false;
			anim.SetBool ("Shoot_b", false);
		}
	}

	public void Updater()
	{
		// Only a hit on a Player or ally tagged collider turns firing on; this method never turns
		// it off.
		if (Physics.Raycast (head.transform.position, transform.forward, out hit, sightrange)) 
		{
			if (hit.collider.tag == "Player" || hit.collider.tag == "ally") 
			{
				fireit = true;
			}
		}

	}

	public void Updater2()
	{
		if (!Physics.Raycast (head.transform.position, transform.forward, out hit, sightrange) || 
			Physics.Raycast(head.transform.position, transform.forward, out hit, sightrange) && (hit.collider.tag != "Player" && hit.collider.tag != "ally")) 
		{
			fireit = false;
		}
	}
}
