using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour: both methods are empty.
/// </summary>
public class tutorno : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
