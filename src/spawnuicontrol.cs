using UnityEngine;

public class spawnuicontrol : MonoBehaviour {

    public GameObject spawnbutton;
    public GameObject closebutton;
    public GameObject sellbutton;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
