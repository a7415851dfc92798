/*
 * Runs an enemy unit on a NavMesh that patrols, chases and fires at objects tagged "player" or
 * "ally". Start schedules huntdownplayer and Shoot with InvokeRepeating, so aiming, chasing and
 * firing run on fixed timers, while Update handles the sight timeout, the reload countdown and
 * death every frame. The trigger callbacks set attackdestination and the sighted flag; after the
 * target leaves the trigger it is kept for sight seconds. huntdownplayer sets attackhim, and Shoot
 * fires pooled bullets only while it is true. Collisions with "playerbullet" objects lower
 * currenthealth until Update kills the unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class newenemyai : MonoBehaviour
{
    public bool inarea;
    public int patrolpoint;
    public bool sighted;
    public bool suicidebomber;
    public int searchOrBase;
    public bool attackhim;
    public GameObject attackdestination;
    public GameObject head;
    public GameObject blowupblood;
    public Transform tip;
    public ParticleSystem muzzleflash;
    public GameObject blowup;
    public int bulletcount;
    public int bulletcount1;
    public AudioSource shoot;
    public NavMeshAgent nav;
    public RaycastHit hit;
    private IEnumerator shootroutine;
    public float attackrange;
	public float attackrange2;
    public float inattackrange;
    public float sightrange;
    public float movespeed;
    public float rotationSpeed;
    public float repeater;
    public float waitrate;
    public float sighttime;
    public float sightlost;
    public float sight;
    public float waitshoot;
    public float reloadtime;
    public float shoottime;
    public Animator anim;
    public bool dead;
    public float deathtime;
    public AudioSource die;
    private IEnumerator coroutine;
    public Rigidbody rb;
    public int currenthealth;
    public int startinghealth;
    public int bulletdamage;
    public int shotgundamage;
    public int sniperdamage;
    public int rpgdamage;
    public int humveedamage;
    public int tankdamage;
    public int heavytankdamage;
    
    // Start is called before the first frame update
    void Start()
    {
        die = GetComponent<AudioSource>();
        blowup.SetActive(false);
        blowupblood.SetActive(false);
        inarea = false;
        sighted = false;
        anim = GetComponent<Animator>();
        // waitrate is read here, before it is overwritten with reloadtime below, so the first hunt
        // waits for the inspector value of waitrate.
        InvokeRepeating("huntdownplayer", waitrate, repeater);
        // Fire rate comes from shoottime and not from the frame rate: one Shoot call per shoottime
        // seconds.
        InvokeRepeating("Shoot", shoottime,shoottime);
        attackhim = false;
        if(searchOrBase != 2){
            // patrolpoint must index bulletpooler's shared spawnpoints; a mode 2 unit gets no
            // destination here.
            nav.SetDestination(bulletpooler.spawnpoints[patrolpoint].position);
        }else if(searchOrBase == 2){
            
        }
        currenthealth = startinghealth;
        waitrate = reloadtime;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // This uses the agent's speed setting rather than its velocity, so the walk animation
        // reads 0 once huntdownplayer sets speed to 0 to fire.
        anim.SetFloat("Speed_f", nav.speed);
        // While sighted (the target has left the trigger), sighttime counts down; at zero the
        // target is dropped and huntdownplayer goes back to patrolling. With sight = 3 the target
        // is forgotten 3 seconds after leaving, unless it re-enters first.
        if(sighted){
            sighttime -= Time.deltaTime;
            if(sighttime <= 0){
                attackdestination = null;
                sighted = false;
            }
        }else if(!sighted){
            sighttime = sight;
        }
        // An empty magazine counts waitrate down; once it goes below zero the magazine is refilled
        // to bulletcount1. The next frame takes the branch below and resets waitrate to
        // reloadtime, so each reload lasts about reloadtime seconds.
        if(bulletcount <= 0){
            waitrate -= Time.deltaTime;
            anim.SetBool("Shoot_b", false);
            anim.SetBool("Reload_b", true);
            if(waitrate < 0){
                bulletcount = bulletcount1;
            }
        }else if(bulletcount > 0){
            waitrate = reloadtime;
            if(attackhim){
                anim.SetBool("Shoot_b", true);
            }
            
            anim.SetBool("Reload_b", false);
        }
        // The dead flag makes the death steps run only once, even though health stays at or below
        // zero.
        if(currenthealth <= 0 && !dead){
            die.Play();
            dead = true;
            nav.enabled = false;
            // A dead unit stops hunting and shooting.
            CancelInvoke();
            anim.SetBool("Death_b", true);
            // Removal waits deathtime seconds, so the death animation and sound can play.
            Destroy(gameObject, deathtime);
        }
    }
    public void OnTriggerEnter(Collider col){
        // Entering resets sighted and the timer, so a target inside the trigger is held for as
        // long as it stays there.
        if(col.gameObject.tag == "player" || col.gameObject.tag == "ally"){
            inarea = true;
            sighted = false;
            attackdestination = col.gameObject;
            sighttime = sight;
            
        }
    }
    public void OnTriggerExit(Collider col){
        // The target is kept on exit; only the countdown in Update starts.
        if(col.gameObject.tag == "player" || col.gameObject.tag == "ally"){
            inarea = false;
            sighted = true;
            
        }
    }
    public void huntdownplayer(){
        if(attackdestination != null){
            // The unit chases whenever the target is beyond attackrange or the head ray along the
            // unit's facing hits nothing or hits something other than "player"/"ally". Line of
            // sight therefore also needs the unit to be facing the target.
            if((attackdestination.transform.position - this.transform.position).magnitude > attackrange || !Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit) || (Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit) && hit.collider.tag != "player" && hit.collider.tag != "ally")){
                nav.speed = movespeed;
                nav.destination = attackdestination.transform.position;
                attackhim = false;
            }else if((attackdestination.transform.position - this.transform.position).magnitude <= attackrange && Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit)){
                if(hit.collider.tag == "player"  || hit.collider.tag == "ally"){
                    // Within inattackrange the unit stops, turns toward the target on the
                    // horizontal plane and sets attackhim, which lets Shoot fire.
                    if((attackdestination.transform.position - transform.position).magnitude <= inattackrange){
                        nav.speed = 0;
                        Vector3 direction = (attackdestination.transform.position - this.transform.position).normalized;
                        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
                        attackhim = true;
                    }else if((attackdestination.transform.position - transform.position).magnitude > inattackrange){
                        nav.speed = movespeed;
                        Vector3 direction = (attackdestination.transform.position - this.transform.position).normalized;
                        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
                        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
                        attackhim = false;
                    }
                }
            }
        }else if(attackdestination == null){
            // With no target it patrols until the head ray meets a "player" or "ally"; that object
            // becomes the target and is handled on the next call.
            if(!Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit) || (Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit) && (hit.collider.tag != "player" && hit.collider.tag != "ally"))){
                
                if(nav.speed != movespeed){
                    nav.speed = movespeed;
                }
                GotoNextPoint();
                attackhim = false;
            }else if(Physics.Raycast(head.transform.position, this.transform.forward * (sightrange), out hit)){
                if(hit.collider.tag == "player" || hit.collider.tag == "ally"){
                    attackdestination = hit.collider.gameObject;
                }
            }
        }

       
    }

    void GotoNextPoint() {
       // Patrol units pick a new point once they are within 5 of their current destination. The
       // point they go to is the one rolled on the previous call, because patrolpoint is rerolled
       // at the end of each call.
       if(searchOrBase != 2 && nav.remainingDistance <= 5){
       
            nav.Resume();
            nav.speed = movespeed;
            nav.destination = bulletpooler.spawnpoints[patrolpoint].position;
        }else if(searchOrBase == 2 && nav.remainingDistance < attackrange2){
			nav.Stop();
            nav.speed = 0;
            
            if(suicidebomber){
                blowupblood.SetActive(true);
                blowup.SetActive(true);
            }
        }
        // The integer overload excludes the maximum, so this gives 0 to 26 and spawnpoints needs
        // at least 27 entries.
        patrolpoint = Random.Range(0,27);
    }

    public void Shoot(){
            if(attackhim){
                // Only a rigidbody mass of exactly 1 spawns a bullet. If the pool has none free,
                // the call returns without spending ammo.
                if(bulletcount > 0){
                    anim.SetBool("Shoot_b", true);
                    if(rb.mass == 1f){
                            GameObject bullet = enemybulletpooler.current.GetPooledObject(); 
							if (bullet == null) return;
							bullet.transform.position = tip.transform.position;
							bullet.transform.rotation = tip.transform.rotation;
							bullet.SetActive(true);
                            muzzleflash.Play();
                            shoot.Play();
                            bulletcount = bulletcount - 1;
     
                    }else if(rb.mass == 1.2f){
                        }
                    }else if(bulletcount <= 0){
                        anim.SetBool("Shoot_b", false); 
                        anim.SetBool("Reload_b", true);
                        return;  
                    }
            }else if(!attackhim){
                if(bulletcount <= 0){
                    anim.SetBool("Reload_b", true);
                    anim.SetBool("Reload_b", false);
                }else if(bulletcount > 0){
                anim.SetBool("Shoot_b", false); 
                    return;
                }
            }
    }
	public void OnCollisionEnter(Collision col)
    {
            // Each hit subtracts bulletdamage. The death check runs in the next Update.
            if(col.gameObject.tag == "playerbullet")
            {
                currenthealth = currenthealth - bulletdamage;
            }
    }
}
