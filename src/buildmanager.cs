/*
 * Turns single-finger taps on build spots into spawned units, and flags spots under a held or
 * dragged finger as hovered. Update casts each touch's ray from cam into the shared hit field,
 * which BuildTurretOn then reads, so building must follow a successful raycast. Only one instance
 * is kept, and a blueprint must be chosen through SelectTurretToBuild first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class buildmanager : MonoBehaviour {

    public static buildmanager instance;

    private turretBlueprint turretToBuild;

	public GameObject armourhum;

	public GameObject a10;
	public GameObject ac130;

	public GameObject obstacle;

	public GameObject artillery1;

	public GameObject artillery2;

	public GameObject artillery3;

	public GameObject autotturret;

	public GameObject bobcat;

	public GameObject bradley;

	public GameObject buggy;

	public GameObject bushmaster;

	public GameObject humsand;

	public GameObject landingvehicle;

	public GameObject largedrone;

	public GameObject lightarmour1;

	public GameObject lightarmour2;

	public GameObject m1a1;

	public GameObject m1a2;

	public GameObject mg;

	public GameObject predator;

	public GameObject railgunhum;

	public GameObject scouthum;

	public GameObject soldier;

	public GameObject smalldrone;

	public GameObject stryker;

	public GameObject towhum;

	RaycastHit hit;

    [Header("Optional")]
    public GameObject turret;

	public static bool no;

	public float distance;

    public Vector3 positionoffset;

	public Camera cam;

	public Ray ray;

    public Transform tent;

    void Awake ()
    {
        // A second instance logs an error and leaves instance pointing at the first.
        if (instance != null)
        {
            Debug.LogError("morethanonebuildmanagerinscene");
            return;
        }
        instance = this;
    }

    public bool CanBuild { get { return turretToBuild != null; } }

    public void SelectTurretToBuild (turretBlueprint turret)
    {
        turretToBuild = turret;
    }

	public void BuildTurretOn()
	{
			Debug.Log ("buildturreton");
			GameObject _turret = Instantiate (turretToBuild.prefab, tent.position, Quaternion.identity);
			// The tapped spot becomes the third entry of the unit's points, so the prefab needs
			// playerai with at least three points.
			_turret.GetComponent<playerai>().points [2] = hit.transform;
        
			hit.transform.GetComponent<Node>().turret = _turret;
			// Clearing no marks the spot as taken, so later taps on it stop at the alreadybuilt
			// check.
			hit.transform.GetComponent<Node>().no = false;
			hit.transform.GetComponent<Node>().hover = false;
	}

    void Update ()
	{
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Ending touches only count while a single finger is down.
                if (Input.GetTouch(i).phase == TouchPhase.Ended && Input.touchCount <= 1)
                {
                    ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
                    // Returning ends the whole Update, so later touches this frame are skipped.
                    if (EventSystem.current.IsPointerOverGameObject())
                {
                    Debug.Log("uihover");
                    return;
                    }
                    // Only layer 1 is hit, and only within distance.
                    if (Physics.Raycast(ray.origin, ray.direction, out hit, distance, 1 << 1))
                    {
						if (hit.transform.tag == "spot") {
							// The renderer is shown on every tapped spot, built or not.
							hit.transform.GetComponent<MeshRenderer>().enabled = true; 
						if (!hit.transform.GetComponent<Node>().no)
							{
								Debug.Log("alreadybuilt");
								return;
							}
							// Nothing is built before a blueprint is chosen.
							if (CanBuild) {
								BuildTurretOn();
							}
						}
                    }

                }
                if (Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
                    if (EventSystem.current.IsPointerOverGameObject())
                {
                        Debug.Log("uihover");
                        return;
                    }
                    if (Physics.Raycast(ray.origin, ray.direction, out hit, distance, 1 << 1))
                    {
						if (hit.transform.tag == "spot") {
							// In this class, only a build clears hover again.
							hit.transform.GetComponent<Node>().hover = true;
						}
                    }
                }
            }
    }
}
