/*
 * Tracks a unit's hit points, shows them on a slider whose fill shifts from red to green, caps
 * them at startinghealth, and at zero plays the death animation and effects and destroys the
 * object after deathtime. TakeDamage is the entry point other scripts call; HealthBump spends
 * money to raise the cap in two steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerhealth : MonoBehaviour {

    public int currenthealth;
    public int startinghealth;

    public int health2;
    public int health3;

    public Animator anim;
    public Slider m_Slider;                 
    public Image m_FillImage;

    public int flamedamage;
    public int cost;
    public int upgradecost1;
    public int upgradecost2;
    public int upgradcost3;

    public bool person;
    public bool upgradethehealth;
    public bool onfire;
    public bool goboom;
    public float onfiretimer;
    public float onfirelength;
    public float deathtime;
    public float upit;

    public ParticleSystem boom;
    public AudioSource death;
    public playergunselect playergunstrag;





    public Color m_FullHealthColor = Color.green;           
    public Color m_ZeroHealthColor = Color.red;             

    // Use this for initialization
    void Awake () {
        playergunstrag = GetComponent<playergunselect>();
       
    }
	void Start () {
        currenthealth = startinghealth;
        goboom = false;

        transform.position = transform.position + new Vector3(0, upit, 0);

        SetHealthUI();
        // Each upgrade tier adds half the previous maximum with integer division: 100 gives 150
        // then 225, and 101 gives 151 then 226.
        health2 = startinghealth + (startinghealth / 2);
        health3 = health2 + (health2 / 2);

        upgradcost3 = upgradecost1;
    }
	
	// Update is called once per frame
	void Update () {

        // This block runs on every frame while health stays at or below zero, so the death sound
        // is checked each frame and restarted whenever it has stopped while boom still plays.
        if (currenthealth <= 0) {
            // A strategy unit has no playergunselect; its own script stops its agent.
            if (playergunstrag != null) {
                playergunstrag.navagnet.speed = 0f;
            }
            anim.SetBool("Death_b", true);
            if (!goboom) {
                Destroy(gameObject, deathtime);
                Debug.Log("hmm");
            }
            if (!person) {
                if (!boom.isPlaying) {
                    boom.Play();
                    death.Play();
                } else if (boom.isPlaying && !death.isPlaying) {
                    death.Play();
                }
            }
        }

        // Any excess above startinghealth is clipped on the next frame.
        if (currenthealth > startinghealth) {
            currenthealth = startinghealth;
        }


    }

    public void TakeDamage(int damage) {
        currenthealth -= damage;
        SetHealthUI();
    }

    public void OnParticleCollision(GameObject parts) {
        TakeDamage(flamedamage);
        onfire = true;
        

    }
    public void SetHealthUI() {
        m_Slider.value = currenthealth;
        // The colour fraction is health over maximum: 50 of 100 gives the colour halfway between
        // red and green. The float cast keeps integer division from rounding the fraction down to
        // 0.
        m_FillImage.color = Color.Lerp(m_ZeroHealthColor, m_FullHealthColor, (float)currenthealth / startinghealth);


    }

    /// <summary>
    /// The first purchase raises the cap to health2 for upgradecost1, the next to health3 for
    /// upgradecost2, each refilling health. Once startinghealth reaches health3 further calls do
    /// nothing, and nothing is deducted when money is short.
    /// </summary>
    public void HealthBump()
    {
        if (startinghealth < health2) {
            if (moneymanager.currentmoney >= upgradecost1) {
                startinghealth = health2;
                currenthealth = health2;
                moneymanager.currentmoney -= upgradecost1;
                upgradcost3 = upgradecost2;

            }
        }else if (startinghealth < health3) {
            if (moneymanager.currentmoney >= upgradecost2) {
                startinghealth = health3;
                currenthealth = health3;
                upgradethehealth = false;
                moneymanager.currentmoney -= upgradecost2;
            }
            
        }
        
        
        
    }

}
