/*
 * Once Switche is called, counts a timer down and steps through tutorial messages in three-second
 * windows. When the timer passes -18, it hides the display button and shows the start button.
 */
using UnityEngine;
using UnityEngine.UI;

public class controlTut : MonoBehaviour {

    // Use this for initialization

    public Text displayText;
    public bool switchit;
    public float timer;

    public GameObject startbuttton;
    public GameObject displaybut;

    

	void Start () {

        switchit = false;
        
	}
	
	// Update is called once per frame
	void Update () {


        if(switchit)
        {

            // timer counts down from its inspector value and keeps going below zero.
            timer -= Time.deltaTime;
            
            // No branch covers timer between 0 and -3, so the text from this window stays up.
            // Starting from 3, it shows for six seconds before the second message at -3.
            if (timer <= 3 && timer >= 0)
            {
                displayText.text = "Think about tower placements.  Some towers have short attack range and need to be protected from enemies.";
            }
            else if (timer < -3 && timer >= -6)
            {
                displayText.text = "Second row towers are vehicles and third row towers are aides.";


            }
            else if (timer < -6 && timer >= -9)
            {
                displayText.text = "The radar increases nearby tower range.  The oil well generates money.";
            }

            else if (timer < -9 && timer >= -12)
            {
                displayText.text = "You can spawn walls and sandbags to give your towers cover.";
            }

            else if (timer < -12 && timer >= -15)
            {
                displayText.text = "You can upgrade spawned towers by clicking on them.";
            }
            else if (timer < -15 && timer >= -18)
            {
                displayText.text = "Explore and have fun! Good Luck!";
            }

            else if(timer < -18)
            {
                // Past -18 this runs every frame and sets the same active states again.
                displaybut.SetActive(false);
                startbuttton.SetActive(true);
            }
           
        }

	}

    /// <summary>
    /// Starts the countdown. Repeated calls change nothing, because the flag is only ever set and
    /// never reset.
    /// </summary>
    public void Switche()
    {
        switchit = true;
    }
}
