using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the player with 500 coins and adds currentIncrease every addtime seconds.
/// </summary>
public class StrategyMoneyManager : MonoBehaviour 
{
	public int currentmoney;
	public int currentIncrease;
	public float addtime;
	public Text currentmoneyshow;

	// Use this for initialization
	void Start () 
	{
		currentmoney = 500;
		// addtime must be above zero, since InvokeRepeating needs a positive repeat interval.
		InvokeRepeating("Addcoin",addtime,addtime);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The label is rewritten every frame, so changes from any caller show up without an extra
		// call.
		currentmoneyshow.text = ""+currentmoney;
	}

	public void Addcoin()
	{
		currentmoney += currentIncrease;
	}
}
