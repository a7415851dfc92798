using UnityEngine;

public class playradar : MonoBehaviour {

    public AudioSource radar;
    public float repeat;

	// Use this for initialization
	void Start () {
        // Plays the radar sound every repeat seconds, first after one repeat.
        InvokeRepeating("playit", repeat, repeat);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void playit() {
        radar.Play();
    }
}
