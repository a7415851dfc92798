using UnityEngine;

public class cost : MonoBehaviour {
    public int pieceCost;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Both tag branches are empty, so Purchase has no effect.
    /// </summary>
    public void Purchase() {

        if(gameObject.tag == "grey")
        {
        }

        else if(gameObject.tag =="green")
        {
        }

    }


}
