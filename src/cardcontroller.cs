using UnityEngine;

/// <summary>
/// Holds five deck references and defines no behaviour of its own.
/// </summary>
public class cardcontroller : MonoBehaviour {

    public GameObject deck1;
    public GameObject deck2;
    public GameObject deck3;

    public GameObject deck4;

    public GameObject deck5;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
