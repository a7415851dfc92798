/*
 * Controls a player-placed unit that animates from its NavMeshAgent, turns toward the nearest
 * enemy, and on a repeating timer either fires or heals, depending on behavior and its rigidbody
 * mass. Each timed Updater call first scans for enemies to update closestenemy (behavior 9 also
 * fires during this scan), or for mass 4 heals nearby players. It then casts an aim ray from tip
 * and runs the weapon case for behavior on a hit, or stops the effects on a miss. turnoff,
 * scheduled with Invoke, ends each shot's visuals. The two upgrade methods spend
 * moneymanager.currentmoney to step through three fire-rate or damage tiers computed in Start, and
 * close touchspawn's sell and upgrade UI.
 */
using UnityEngine;
using UnityEngine.AI;


public class playergunselect : MonoBehaviour
{

    public int sniperdamage;
	public int sniperdamage2;
	public int sniperdamage3;
	public bool upgradedamagebool;
	public bool upgradefirebool;
	public bool upgradehealthbool;
	public Animator anim;
	public NavMeshAgent navagnet;
	public int behavior;
    public int healthboost;
    public int upgradecost1dam;
    public int upgradecost1fire;
    public int upgradecost2dam;
    public int upgradecost2fire;
	public int upgradcost3dam;
	public int upgradcost3fire;

	public Transform tip;
	/// <summary>
	/// These are plain int bit masks: layer 10 for the enemy scan and the second ray, layer 13 for
	/// the aim ray, and layer 8 for the heal scan.
	/// </summary>
	private int LayerMask = 1 << 10;
	private int LayerMask2 = 1 << 13;
	private int LayerMask3 = 1 << 8;
	/// <summary>
	/// Update reads this every frame for any behavior other than 9, so it must be assigned before
	/// Updater finds an enemy.
	/// </summary>
	public Transform closestenemy;
    public Transform acline;
	public RaycastHit laserhit;
	public float laserrange;
	public GameObject center;
	public float radius;
	public float rotationSpeed;
	public float repeattime;
	public float repeattimer;
	public float repeattimer2;
	public float repeattimer3;
	public LineRenderer gunline;
	public LineRenderer gunline2;
	public LineRenderer machinegunline;
	public float turnofftimer;
	 public GameObject tur ;
	 public bulletpooler bulletpooler;
	 public Rigidbody rb;
	 public ParticleSystem flamethrower;
     public ParticleSystem muzzleflash;
     public ParticleSystem rocketblow;
	 public ParticleSystem boom;
	 public float laserRangeLong;
	 public float laserRangeReg;
	 public float radiusLong;
	 public float radiusReg;
	 public float bonus;
	 public AudioSource gunshot;
	 public float minSqrDistancez;
	 public GameObject gamemanager;
	 public touchspawn touchspawn;
	 
	 
	 

 /// <summary>
 /// Awake runs before Start and needs an object tagged "control" carrying touchspawn; the upgrade
 /// methods use the cached reference.
 /// </summary>
 public void Awake(){
	 gamemanager = GameObject.FindGameObjectWithTag("control");
	 touchspawn = gamemanager.GetComponent<touchspawn>();
 }
    // Start is called before the first frame update
    void Start()
    {
		// The period is fixed when this is scheduled, which is why the fire-rate upgrade cancels
		// it and schedules it again.
		InvokeRepeating("Updater", repeattime, repeattimer);
		rb = GetComponent<Rigidbody>();

		laserRangeReg = laserrange;
		laserRangeLong = laserrange + bonus;
		radiusReg = radius;
		radiusLong = radius + bonus;
		gunshot = GetComponent<AudioSource>();

		// Each fire-rate tier is 1.5 times faster: a repeattimer of 1.5 gives tiers of 1.5, 1.0
		// and about 0.667 seconds.
		repeattimer2 = repeattimer / 1.5f;
		repeattimer3 = repeattimer2 / 1.5f;

		// Integer division rounds each damage tier down: 10 gives 15, then 15 + 7 = 22.
		sniperdamage2 = sniperdamage + (sniperdamage / 2);
		sniperdamage3 = sniperdamage2 + (sniperdamage2 / 2);
		// These hold the price of the next upgrade, starting at tier 1 and moved to tier 2 after
		// the first purchase.
		upgradcost3dam = upgradecost1dam;
		upgradcost3fire = upgradecost1fire;
    }

    // Update is called once per frame
    void Update()
    {
		anim.SetFloat ("Speed_f", navagnet.velocity.magnitude);

		if(navagnet.velocity.magnitude > 0){
			anim.SetFloat ("Body_Vertical_f", 0.3f);
		}else if(navagnet.velocity.magnitude <= 0){
			anim.SetFloat ("Body_Vertical_f", 0f);
		}
		
		// Ordinary units turn their whole body to face the target, using yaw only. A mass of 8
		// turns only the turret object tur. Behavior 9 never turns.
		if(behavior != 9 && rb.mass != 8){
			Vector3 direction = (closestenemy.position - this.transform.position).normalized;
      		Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
      		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
		}else if(behavior != 9 && rb.mass == 8){
			Vector3 direction = (closestenemy.position - tur.transform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
			tur.transform.rotation = Quaternion.Slerp(tur.transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
		}
    }

	public void Updater(){
		
		// distSq starts at infinity, and every collider closer than all the ones before it becomes
		// nearestcolli, so the last one to replace it is the nearest.
		Collider[] hitColliders = Physics.OverlapSphere (center.transform.position, radius, LayerMask);
		Collider nearestcolli = null;
		float distSq = Mathf.Infinity;
		if(rb.mass != 4){
		for (int i = 0; i < hitColliders.Length; i++) {

			float sqrDistancez = (center.transform.position - hitColliders [i].transform.position).sqrMagnitude;
			if (sqrDistancez < distSq) {
				distSq = sqrDistancez;
                // Behavior 9 fires during the scan at every "enemy" collider that beats the
                // running best. With colliders at distances 5 and then 3, both are hit in one
                // call.
                if (behavior == 9) {
                    if (hitColliders [i].tag == "enemy") {
						muzzleflash.Play ();
						gunshot.Play();
						gunline.enabled = true;
						Invoke ("turnoff", turnofftimer);
						gunline.SetPosition (0, tip.transform.position);
						gunline.SetPosition (1, acline.position);
						boom.Play();
						hitColliders [i].GetComponentInParent<health> ().TakeDamage (sniperdamage);
						Debug.Log ("here");
                    }
                }
				nearestcolli = hitColliders [i];
				// Health is read from the collider's own object here, while damage uses
				// GetComponentInParent. Enemies at zero health are not taken as the aim target.
				if (nearestcolli.GetComponent<health> ().currenthealth > 0) {
					closestenemy = nearestcolli.transform;
				}
			}
		}
		}else if(rb.mass == 4){
			// A mass 4 unit skips the enemy scan and heals instead: a negative TakeDamage amount
			// is a heal. Other mass 4 units are excluded, so healers do not heal one another.
			Collider[] others = Physics.OverlapSphere (center.transform.position, radius, LayerMask3);
			for (int i = 0; i < others.Length; i++) {
				if(others[i].tag == "Player" && others[i].GetComponent<Rigidbody>().mass != 4){
					others[i].GetComponent<playerhealth>().TakeDamage(-1 * healthboost);
				}
			}
	}

		// Ray normalizes its direction, so the range comes only from laserrange in the Raycast
		// below.
		Ray ray = new Ray (tip.transform.position, tip.transform.forward * laserrange);

		// Weapons fire only when the layer-13 ray hits a collider tagged "hitbox".
		if ((Physics.Raycast (ray, out laserhit, laserrange, LayerMask2)) && laserhit.collider.tag == "hitbox") {
			switch (behavior) {
			case 1:
				{
					// The isPlaying check keeps each timer tick from restarting the flame; it runs
					// until the miss branch stops it.
					if (!flamethrower.isPlaying) {
						flamethrower.Play ();
                        if(!gunshot.isPlaying){
                        gunshot.Play();
                        }
					}
					break;
				}
                // Draws a line from tip to the hit point, damages the health found in the target's
                // parents, and lets turnoff clear the visuals 0.05 seconds later.
                case 2: //normal
                    {
                        gunline.SetPosition(0, tip.transform.position);
                        anim.SetBool("Shoot_b", true);
                        muzzleflash.Play();
                        gunline.enabled = true;
						gunshot.Play();
                        gunline.SetPosition(1, laserhit.point);
                    
				        Invoke("turnoff", 0.05f);

                        laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
                    break;
                }
                 // The same as case 2, with a second line drawn from the same points.
                 case 3: //m2
                    {
                        gunline.SetPosition(0, tip.transform.position);
                        gunline2.SetPosition(0, tip.transform.position);
                        anim.SetBool("Shoot_b", true);
                        muzzleflash.Play();
                        gunline.enabled = true;
                        gunline2.enabled = true;
						gunshot.Play();
                        gunline.SetPosition(1, laserhit.point);
                        gunline2.SetPosition(1, laserhit.point);
                        Invoke("turnoff", 0.05f);
                        laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
                    break;
                }
                case 4: //machine gun
                    {
                    
                    // The pooled bullet carries the damage, so no health is changed here; an empty
                    // pool ends the call.
                    GameObject bullet = bulletpooler.current.GetPooledObject(); 
					if (bullet == null) return;
					anim.SetBool("Shoot_b", true);
                    muzzleflash.Play();
                    Invoke("turnoff", 0.05f);
					bullet.transform.position = tip.transform.position;
					bullet.transform.rotation = tip.transform.rotation;
					bullet.SetActive(true);

                    break;
                }
                case 5://rocket
                    {
                    
					anim.SetBool("Shoot_b", true);
                    rocketblow.Play();
					gunshot.Play();
                    muzzleflash.Play();
                   Invoke("turnoff", 0.05f);

                    laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
                    
                   // The impact effect is moved to the target only after Play has been called.
                   rocketblow.transform.position = laserhit.collider.transform.position;
                    break;

                }
                case 6: //shotgun
                    {
                        gunline.enabled = true;
                        anim.SetBool("Shoot_b", true);
                        gunline.SetPosition(0, tip.transform.position);
                        gunline.SetPosition(1, laserhit.point);
		    		    Invoke("turnoff", 0.05f);

                        
                        laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
                    
                    break;
                    
                }
                // Cases 7 to 10 do nothing on a hit; behavior 9 does its firing in the scan above.
                case 7: //tank
                    {
					break;
                }
                case 8: //suicide
                    {
                    break;
                }
                case 9: //missile
                    {
                    break;
                }
				case 10: //gun sniper
                    {
                    break;
                }
				case 11: //humvee
                    {
                        gunline.enabled = true;
						gunshot.Play();
                        anim.SetBool("Shoot_b", true);
                        gunline.SetPosition(0, tip.transform.position);
                        gunline.SetPosition(1, laserhit.point);
                        rocketblow.Play();
                        muzzleflash.Play();
		    		    Invoke("turnoff", 0.05f);
                        laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
						rocketblow.transform.position = laserhit.collider.transform.position;
                    
                    break;
                }
				case 12: //flame tank
                    {
                        gunline.enabled = true;
						gunshot.Play();
                        anim.SetBool("Shoot_b", true);
                        gunline.SetPosition(0, tip.transform.position);
                        gunline.SetPosition(1, laserhit.point);
                        rocketblow.Play();
                        muzzleflash.Play();
		    		    Invoke("turnoff", 0.05f);
                        laserhit.collider.GetComponentInParent<health>().TakeDamage(sniperdamage);
						rocketblow.transform.position = laserhit.collider.transform.position;
                    break;
                }
                    
				default:

					break;
				}

			}else if(!Physics.Raycast (ray, out laserhit, laserrange, LayerMask)){
				switch(behavior){
					case 1: //fire
						{
                            
							if (flamethrower.isPlaying) {
								flamethrower.Stop ();
								gunshot.Stop();
							}
							break;
						}
                    case 2: //normal
                        {
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            break;
                        }
                    
                     case 3: //m2
                        {
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            gunline2.enabled = false;
							gunshot.Stop();
                            break;
                        }
                    case 4: //machine gun
                        {
                            break;
                        }
                    case 5: //rocket
                        {

                            
							anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            rocketblow.Stop();
                            
                            break;

                        }
                    case 6: //shotgun
                        {
                            anim.SetBool("Shoot_b", false);
                            muzzleflash.Stop();
                            gunline.enabled = false;
                            break;
                    
                    }
					case 7:{
						break;

					}case 8:{
                        break;
					}case 9:{

						break;
					}case 10:{
                        break;
					}case 11:{
                        gunline.enabled = false;
						break;
					}case 12:{

						break;
					}
					default:
						break;
				}
			}

	}
	/// <summary>
	/// Behaviors 4 and 5 keep gunline as it is. Rocket and missile effects are stopped by their own
	/// checks.
	/// </summary>
	public void turnoff(){
		anim.SetBool("Shoot_b", false);
        muzzleflash.Stop();
        if(behavior != 4 && behavior != 5){
             gunline.enabled = false;
        }
        if(behavior == 3){
            gunline2.enabled = false;
        }
        if(behavior == 5){
            rocketblow.Stop();
        }
        if(behavior == 9){
            boom.Stop();
        }

	}

	public void UpgradeFireTime(){

		// The tier is found by comparing repeattimer with the tiers from Start. If the money is
		// short nothing changes, and past the third tier both branches fail.
		if(repeattimer > repeattimer2){
			
			if(moneymanager.currentmoney >= upgradecost1fire){
				repeattimer = repeattimer2;
				CancelInvoke("Updater");
				InvokeRepeating("Updater", repeattime, repeattimer);
				// A successful purchase closes the sell and upgrade panels and plays the
				// confirmation sound before taking the money.
				touchspawn.sellIsUp = false;
				touchspawn.sellit.Play();
				touchspawn.sellbutton.SetActive(false);
				touchspawn.cancelSell.SetActive(false);
                touchspawn.upgradeFire.SetActive(false);
                touchspawn.upgradeHealth.SetActive(false);
                touchspawn.UpgradeDamage.SetActive(false);
				moneymanager.currentmoney -= upgradecost1fire;
				upgradcost3fire = upgradecost2fire;
			}
		}else if(repeattimer <= repeattimer2 && repeattimer > repeattimer3){

			if(moneymanager.currentmoney >= upgradecost2fire){
			repeattimer = repeattimer3;
			CancelInvoke("Updater");
			InvokeRepeating("Updater", repeattime, repeattimer);
			touchspawn.sellIsUp = false;
				touchspawn.sellit.Play();
				touchspawn.sellbutton.SetActive(false);
				touchspawn.cancelSell.SetActive(false);
                touchspawn.upgradeFire.SetActive(false);
                touchspawn.upgradeHealth.SetActive(false);
                touchspawn.UpgradeDamage.SetActive(false);
				moneymanager.currentmoney -= upgradecost2fire;
				upgradefirebool = false;
			}
		}
	}

	public void UpgradeFireDamage(){

		// Behavior 1, the flamethrower, gets no damage upgrade; its case in Updater deals no
		// damage.
		if (behavior == 1) {
		
		
		}else if(behavior != 1){
			// The tier is found from the current sniperdamage: below tier 2 buys tier 2 for
			// upgradecost1dam, and below tier 3 buys tier 3 for upgradecost2dam.
			if (sniperdamage < sniperdamage2) {
				if(moneymanager.currentmoney >= upgradecost1dam){
					sniperdamage = sniperdamage2;
					touchspawn.sellIsUp = false;
				touchspawn.sellit.Play();
				touchspawn.sellbutton.SetActive(false);
				touchspawn.cancelSell.SetActive(false);
                touchspawn.upgradeFire.SetActive(false);
                touchspawn.upgradeHealth.SetActive(false);
                touchspawn.UpgradeDamage.SetActive(false);
				moneymanager.currentmoney -= upgradecost1dam;
				upgradcost3dam = upgradecost2dam;
				}
			} else if (sniperdamage < sniperdamage3) {
				if(moneymanager.currentmoney >= upgradecost2dam){
					sniperdamage = sniperdamage3;
					touchspawn.sellIsUp = false;
					touchspawn.sellit.Play();
					touchspawn.sellbutton.SetActive(false);
					touchspawn.cancelSell.SetActive(false);
					touchspawn.upgradeFire.SetActive(false);
					touchspawn.upgradeHealth.SetActive(false);
					touchspawn.UpgradeDamage.SetActive(false);
					moneymanager.currentmoney -= upgradecost2dam;
					upgradedamagebool = false;
				}
			}
		}
	}


}
