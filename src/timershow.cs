using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows wavespawner3.waveshow every frame; the timer field is not read.
/// </summary>
public class timershow : MonoBehaviour 
{
	public float timer;
	public Text timertext;
	// Use this for initialization
	public void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		timertext.text = ""+wavespawner3.waveshow;
	}
}
