using UnityEngine;

public class basehealth : MonoBehaviour {

    public int startinghealth;
    public int currenthealth;

	// Use this for initialization
	void Start () {
        currenthealth = startinghealth;
	}

    // Update is called once per frame
    void Update() {
        

    }

    /// <summary>
    /// There is no lower bound, so health can drop below zero.
    /// </summary>
    public void TakeDamage (int damage)
    {
        currenthealth -= damage;
    }




}
