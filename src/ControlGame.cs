using UnityEngine;

public class ControlGame : MonoBehaviour {

    // Use this for initialization

    public GameObject ingame;
    public GameObject outgame;


    void Start () {


       
    }
	
	// Update is called once per frame
	void Update () {


       
    }

    /// <summary>
    /// Both handlers are empty, so calling them has no effect.
    /// </summary>
    public void g2outgame()
    {
        

        
    }

    public void g2ingame()
    {

        
    }



}
