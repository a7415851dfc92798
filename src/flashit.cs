/*
 * Makes a UI Image blink by switching its alpha in an endless coroutine that Start launches;
 * StopBlinking ends it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class flashit : MonoBehaviour
{
	private Image image;

	void Start ()
	{
		image = GetComponent<Image> ();
		StartBlinking ();
	}

	IEnumerator Blink ()
	{
		while (true) {
            // Alpha flips between 0 and 1 every 0.5 seconds, a one-second cycle. Any other alpha
            // starts at 1.
            switch (image.color.a.ToString()){
                case "0":
                default:
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
                    yield return new WaitForSeconds (0.5f);
                    break;

                case "1":
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                    yield return new WaitForSeconds (0.5f);
                    break;
            }
		}
	}

	void StartBlinking ()
	{
		// Stopping first keeps a single Blink loop running if this is called again, since two
		// loops would fight over the alpha.
		StopAllCoroutines ();
		StartCoroutine ("Blink");
	}

	void StopBlinking ()
	{
		// This also stops any other coroutine running on this component.
		StopAllCoroutines ();
	}
}
