using UnityEngine;

/// <summary>
/// Casts a ray from every current touch through the main camera, up to zlength, and checks for a
/// hit tagged ground.
/// </summary>
public class touchmanager : MonoBehaviour 
{
	public RaycastHit rayhit;
	public Ray ray;
	public float zlength;
	public Vector3 destination;
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < Input.touchCount; i++) 
		{
			// Camera.main must find a camera tagged MainCamera, or this line throws.
			ray = Camera.main.ScreenPointToRay (Input.GetTouch (i).position);
			if (Physics.Raycast (ray, out rayhit, zlength)) 
			{
				if (rayhit.collider.tag == "ground") 
				{
				}
				
			}
		}
	}
}
