using UnityEngine;

/// <summary>
/// The player's money and lives in tower defense, on the control object beside touchspawn.
/// </summary>
public class moneymanager : MonoBehaviour {

    public static int currentmoney; // money in game, shared by every script that buys, sells or pays
    public int lives; // lives left, taken by enemies that reach the base

	// Use this for initialization
	void Start () {
        currentmoney = 500;
	}

    /// <summary>
    /// An enemy reached the base. A negative amount gives lives back.
    /// </summary>
    public void loselife(int amount) {
        lives -= amount;
    }
}
