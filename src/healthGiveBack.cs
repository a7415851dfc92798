using UnityEngine;

/// <summary>
/// Health pick-up (tag Player, Rigidbody mass 20). Tapping it calls Give, which gives lives back
/// through the control object's moneymanager and uses the pick-up up.
/// </summary>
public class healthGiveBack : MonoBehaviour {

    public int healthback; // lives given back
    public GameObject control;

    public void Awake() {
        control = GameObject.FindGameObjectWithTag("control");
    }

    public void Give() {
        // heal with negative damage, like the healer does
        control.GetComponent<moneymanager>().loselife(-1 * healthback);
        Destroy(gameObject);
    }
}
