/*
 * Makes the animator throw grenades on a loop: the "throw" trigger fires from 2 seconds on, and a
 * grenade is spawned at hand 1.5 seconds after each trigger.
 */
using UnityEngine;

public class throwGrenade : MonoBehaviour 
{
	public Animator anim;
	public float throwtime;
	public float donetime;
	public float donetime2;
	public float moveback;
	public bool throwsome;
	public GameObject grenade;
	public Transform hand;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent <Animator > ();
		anim.SetInteger ("Animation_int", 0);
		InvokeRepeating ("throwGren", 2, throwtime);
		InvokeRepeating ("throwup", 3.5f, throwtime);
		// InvokeRepeating has already taken the interval, so this new value does not change the
		// repeat rate.
		throwtime = donetime;
		throwsome = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void throwGren()
	{
				anim.SetTrigger ("throw");
	}

	public void throwup()
	{
		Instantiate (grenade, hand.position, Quaternion.identity);
	}
}
