/*
 * Tints whichever collider tagged Node lies under a held finger: each frame, while the first touch
 * is neither starting nor ending, a ray from the main camera is cast against layer 14 only, within
 * maxdistance.
 */
using UnityEngine;

public class Node : MonoBehaviour {

	[Header("Optional")]
	public GameObject turret;

	public bool no;
	public bool hover;
	int LayerMask= 1 << 14;
	
	public Camera cam;

	public Renderer rend;
	public bool flasher;
	public bool timetogo;
	public bool flashin;
	public Color greencol;
	public Color redcol;

	public RaycastHit raycastHit;
	public float maxdistance;
	public Color highlightcolor;

	// Use this for initialization
	void Start () {
		no = true;
		hover = false;
		rend = GetComponent<Renderer> ();
		flasher = false;
		timetogo = false;
		flashin = false;
		}
		
		// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0) { 
			
			// Excluding Began and Ended means a quick tap never highlights; the touch must persist
			// past its first frame.
			if (Input.GetTouch (0).phase != TouchPhase.Ended && Input.GetTouch (0).phase != TouchPhase.Began) { 
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				
				if (Physics.Raycast (ray, out raycastHit, maxdistance, LayerMask) && raycastHit.collider.CompareTag ("Node")) {
					raycastHit.collider.GetComponent<Renderer>().material.color = highlightcolor;
					Debug.Log ("promptbuy");
				}
			}
			
		}
		
	}


}
