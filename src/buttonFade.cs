/*
 * Shows a tower's cost on its shop button. Every frame it dims the button, coin icon and cost text
 * when moneymanager holds less money than that cost, and shows them in full white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonFade : MonoBehaviour {

    // Use this for initialization

   
    public int costofTower;
    public Image buttonColor;
    public Image coin;
    public Text coinCount;

    public moneymanager moneymanager;
    
    public bool tut;
	void Start () {
        buttonColor = GetComponent<Image>();
        coinCount.text = "" + costofTower;
	}
	
	// Update is called once per frame
	void Update () {

        // While tut is true the colours are left unchanged, so the button keeps the look it last
        // had.
        if (tut == false)
        {

            if (moneymanager.currentmoney >= costofTower)
            {
                buttonColor.color = new Color32(255, 255, 255, 255);
                coinCount.color = new Color32(255, 255, 255, 255);
                coin.color = new Color32(255, 255, 255, 255);
            }

            else if (moneymanager.currentmoney < costofTower)
            {
                // In the dimmed state these are grey at alpha 150 of 255, about 59 percent opaque.
                buttonColor.color = new Color32(100, 100, 100, 150);
                coinCount.color = new Color32(100, 100, 100, 150);
                coin.color = new Color32(100, 100, 100, 150);


            }

        }
	}
}
