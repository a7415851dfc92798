/*
 * Cooldown-gated spawner: spawnit instantiates the ac130 prefab at spot when ready, and Update
 * then counts timer down and greys buttoncolor until the timer drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class spawnac130 : MonoBehaviour {

    public float timer;
    public float timerit;
    public bool ready;
    public GameObject ac130;
    public Transform spot;
    public Image buttoncolor;
    // Use this for initialization
    void Start () {

        ready = true;
        timer = 0;

	}
	
	// Update is called once per frame
	void Update () {

        timer -= Time.deltaTime;
        if (timer < 0f)
        {
            ready = true;
        }

        if (ready)
        {
            buttoncolor.color = new Color32(255, 255, 255, 255);
        } else if (!ready)
        {
            buttoncolor.color = new Color32(100, 100, 100, 150);
        }
    }

    public void spawnit()
    {
        if (ready)
        {
            Instantiate(ac130, spot.position, spot.rotation);
            ready = false;
            // Example: timerit 20 keeps the button dimmed to Color32(100,100,100,150) for about 20
            // s.
            timer = timerit;
        }
    }
}
