using UnityEngine;
using UnityEngine.UI;

public class textchangers : MonoBehaviour 
{
	public Text texter;
	public float timer;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After timer seconds the label switches to the vehicle hint and is then rewritten every
		// frame.
		timer -= Time.deltaTime;
		if (timer <= 0) 
		{
			texter.text = "SCROLL DOWN TO VIEW AND SELECT VEHICLES";
		}
	}
}
