using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Joystick driven soldier: each physics step snaps the rigidbody velocity to one of a few fixed
/// speeds per axis and feeds speed and body pose to the animator.
/// </summary>
public class stickmover : MonoBehaviour
{
	public Rigidbody rb;

	public Transform soldier;

	public float xslow;
	public float xmedium;
	public float xfast;

	public float zslow;
	public float zmedium;
	public float zfast;

	public float slowthresh;
	public float mediumthresh;
	public float fastthresh;

	public float xinput;
	public float yinput;

	public float turnsideways;
	public float turnup;
	public float tempxinput;
	public float tempyinput;

	public float flip;
	public float negflip;

	public float normalizer;
	public float heightnorm;
	public float heightnorm2;
	public float velthresh1;

	public float suttlehomag;
	public float suttleupmag;

	public Animator anim;
	public float waitup;
	public float goup;
	public float turn;
	public float up;
	public float turnnorm;
	public float upnorm;
	float waitupthresh;

	// Use this for initialization
	void Start () 
	{
		// The animator is taken from a child object, so the model under this transform must carry
		// one.
		anim = GetComponentInChildren<Animator> ();
		rb = GetComponent<Rigidbody> ();
		// waitup starts at goup's inspector value and counts down while running before the body
		// shift is applied; waitupthresh keeps that value, as goup becomes the body offset.
		waitupthresh = goup;
		waitup = waitupthresh;
	}

	/// <summary>
	/// Runs in FixedUpdate because it writes rb.velocity directly each physics step.
	/// </summary>
	void FixedUpdate()
	{
			//SET SPEED TO ANIMATOR
		anim.SetFloat ("Speed_f", (rb.velocity.magnitude)*normalizer);
			//INPUTS
		xinput = CrossPlatformInputManager.GetAxisRaw ("Horizontal");
		yinput = CrossPlatformInputManager.GetAxisRaw ("Vertical");
		// "hor" and "ver" are a second pair of input axes that only steer the upper body pose, not
		// movement.
		turn = CrossPlatformInputManager.GetAxisRaw ("hor");
		up = CrossPlatformInputManager.GetAxisRaw ("ver");

			//IF SHE IS RUNNING, KEEP THE CROUCH FALSE
		if (anim.GetFloat ("Speed_f") > 0 || rb.velocity.magnitude > 0) 
		{
			anim.SetBool ("Crouch_b", false);
		}
			//IF SHE GOES UP, MAKE HER BODY GO UP
		if (Mathf.Abs(up) > suttleupmag)
		{
			// Above the dead zone suttleupmag the body offset scales with the input; inside it the
			// offset drops to zero.
			goup = up * upnorm; 
		}
		else if (Mathf.Abs(up) <= suttleupmag) 
		{
			goup = 0;
		}
			//IF SHE GOES LEFT/RIGHT, MAKE HER BODY LOOK LEFT/RIGHT
		if (Mathf.Abs(turn) > suttlehomag) 
		{
			// 0.6 is the resting horizontal body value; with turnnorm 0.5 and full turn 1 the
			// value becomes 1.1.
			anim.SetFloat ("Body_Horizontal_f", 0.6f + turn * turnnorm);	
		}
		else if (Mathf.Abs(turn) <= suttlehomag) 
		{
			anim.SetFloat ("Body_Horizontal_f", 0.6f);
		}

			//ROTATE SOLDIER TO WHERE SHE SHOULD FACE
		soldier.LookAt (soldier.position 
				+ new Vector3 (rb.velocity.x, 0, rb.velocity.z));


			//IF SHE RUNS, MAKE HER BODY SHIFT
		if (rb.velocity.magnitude > velthresh1) 
		{	
			// The body shift only starts after running past velthresh1 for waitup seconds;
			// stopping resets the countdown.
			waitup -= Time.deltaTime;
			if (waitup <= 0) 
			{
				// With heightnorm2 0.2, full sideways input and goup 0 the value is 0.2 + 0.4 =
				// 0.6.
				anim.SetFloat ("Body_Vertical_f", heightnorm2 + Mathf.Abs (xinput) *0.4f + goup);
			}
		} 
		else if (rb.velocity.magnitude < velthresh1) 
		{
			// A velocity exactly equal to velthresh1 matches neither branch, so the pose keeps its
			// last value for that step.
			anim.SetFloat ("Body_Vertical_f", heightnorm-Mathf.Abs (xinput));		
			waitup = waitupthresh;
		}





			//FIRST IF X SPEED IS FAST

					//IF XFAST
		if (xinput >= fastthresh) 
		{
				//IF Z SPEED IS FAST
			if (yinput >= fastthresh) 
			{
				rb.velocity = new Vector3 (xfast, 0, zfast);
			} 
				//IF Z SPEED IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (xfast, 0, zmedium);
			}
				//IF Z SPEED IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (xfast, 0, zslow);
			}
				//IF Z SPEED NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				// Input between -slowthresh and slowthresh counts as zero on that axis, which
				// gives a dead zone around the stick centre.
				rb.velocity = new Vector3 (xfast, 0, 0f);
			} 
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (xfast, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (xfast, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (xfast, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (xfast, 0, zfast*-1);
			}
		} 
					//IF XMEDIUM
		else if (xinput >= mediumthresh && xinput < fastthresh) 
		{
				//IF Z SPEED IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (xmedium, 0, zfast);
			}
				//IF Z SPEED IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (xmedium, 0, zmedium);
			}
				//IF Z SPEED IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (xmedium, 0, zslow);
			}
				//IF Z SPEED IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (xmedium, 0, 0f);
			} 
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (xmedium, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (xmedium, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (xmedium, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (xmedium, 0, zfast*-1);
			}
		}
						//IF XSLOW
		else if (xinput >= slowthresh && xinput < mediumthresh)
		{
				//IF Z IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (xslow, 0, zfast);
			}
				//IF Z IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (xslow, 0, zmedium);
			}
				//IF Z IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (xslow, 0, zslow);
			}
				//IF Z IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (xslow, 0, 0f);
			}
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (xslow, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (xslow, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (xslow, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (xslow, 0, zfast*-1);
			}
		}
								//IF XZERO
		else if (xinput < slowthresh && xinput >= 0)
		{
				//IF Z IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (0, 0, zfast);
			}
				//IF Z IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (0, 0, zmedium);
			}
				//IF Z IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (0, 0, zslow);
			}
				//IF Z IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				// Both axes in the dead zone sets velocity to zero, so the soldier stops at once
				// with no coasting.
				rb.velocity = new Vector3 (0, 0, 0f);
			}
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (0, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (0, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (0, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (0, 0, zfast*-1);
			}
		}
										//IF XFAST NEGATIVE
		else if (xinput <= fastthresh * -1)
		{
				//IF Z SPEED IS FAST
			if (yinput >= fastthresh) 
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zfast);
			} 
				//IF Z SPEED IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zmedium);
			}
				//IF Z SPEED IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zslow);
			}
				//IF Z SPEED NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, 0f);
			} 
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (-1*xfast, 0, zfast*-1);
			}
		} 
					//IF XMEDIUM NEGATIVE
		else if (xinput <= -1*mediumthresh && xinput > -1*fastthresh)
		{
				//IF Z SPEED IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zfast);
			}
				//IF Z SPEED IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zmedium);
			}
				//IF Z SPEED IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zslow);
			}
				//IF Z SPEED IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, 0f);
			} 
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (-1*xmedium, 0, zfast*-1);
			}
		}
						//IF XSLOW NEGATIVE
		else if (xinput <= -1 * slowthresh && xinput > -1 * mediumthresh)
		{
				//IF Z IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zfast);
			}
				//IF Z IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zmedium);
			}
				//IF Z IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zslow);
			}
				//IF Z IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, 0f);
			}
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (-1*xslow, 0, zfast*-1);
			}
		}
								//IF XZERO
		else if (xinput < 0 && xinput > slowthresh*-1)
		{
				//IF Z IS FAST
			if (yinput >= fastthresh)
			{
				rb.velocity = new Vector3 (0, 0, zfast);
			}
				//IF Z IS MEDIUM
			else if (yinput >= mediumthresh && yinput < fastthresh)
			{
				rb.velocity = new Vector3 (0, 0, zmedium);
			}
				//IF Z IS SLOW
			else if (yinput >= slowthresh && yinput < mediumthresh)
			{
				rb.velocity = new Vector3 (0, 0, zslow);
			}
				//IF Z IS NEARLY 0
			else if (yinput < slowthresh && yinput >= 0)
			{
				rb.velocity = new Vector3 (0, 0, 0f);
			} 
			else if (yinput > slowthresh * -1 && yinput < 0)
			{
				rb.velocity = new Vector3 (0, 0, 0f);
			}
			else if (yinput > mediumthresh * -1 && yinput <= slowthresh * -1)
			{
				rb.velocity = new Vector3 (0, 0, zslow*-1);
			}
			else if (yinput > fastthresh * -1 && yinput <= mediumthresh * -1)
			{
				rb.velocity = new Vector3 (0, 0, zmedium*-1);
			}
			else if (yinput <= fastthresh*-1)
			{
				rb.velocity = new Vector3 (0, 0, zfast*-1);
			}
		}
	}

	/// <summary>
	/// Toggles crouch; FixedUpdate clears it again as soon as there is any speed.
	/// </summary>
	public void crouch()
	{
		if (anim.GetBool ("Crouch_b") ) 
		{
			anim.SetBool ("Crouch_b", false);
		} 
		else if (!anim.GetBool ("Crouch_b"))
		{
			anim.SetBool ("Crouch_b", true);
		}
	}

	/// <summary>
	/// jump and jumpend are called as a pair to raise and lower the animator flag.
	/// </summary>
	public void jump()
	{
		anim.SetBool ("Jump_b", true);
	}

	public void jumpend()
	{
		anim.SetBool ("Jump_b", false);
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
