using UnityEngine;

/// <summary>
/// Empty component; neither callback does anything.
/// </summary>
public class rotatescript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
