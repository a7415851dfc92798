/*
 * change shows the one panel picked by choose (1 infantry, 2 vehicle, 3 powerup) and hides the
 * other two.
 */
using UnityEngine;

public class togglepanel : MonoBehaviour 
{
	public GameObject infantry;
	public GameObject vehicle;
	public GameObject powerup;
	public int choose;
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Any other value of choose leaves all three panels unchanged.
	/// </summary>
	public void change()
	{
		if (choose == 1) 
		{
			infantry.SetActive (true);
			vehicle.SetActive (false);
			powerup.SetActive (false);
		} 
		else if (choose == 2) 
		{
			vehicle.SetActive (true);
			infantry.SetActive (false);
			powerup.SetActive (false);
		} 
		else if (choose == 3) 
		{
			powerup.SetActive (true);
			infantry.SetActive (false);
			vehicle.SetActive (false);
		}
	}
}
