using UnityEngine;

/// <summary>
/// Empty component; neither callback does anything.
/// </summary>
public class playheal : MonoBehaviour {
    // Use this for initialization
	void Start () {

        
        
	}
	
	// Update is called once per frame
	void Update () {
		

	}
}
