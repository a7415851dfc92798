using UnityEngine;
using UnityEngine.Advertisements;

public class adcontrol : MonoBehaviour {

    public float timershow;
    public float timerwait;

	void Start () {

        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }


        Advertisement.Show();

	}

    // Update is called once per frame
    void Update () {
        timershow = Time.timeSinceLevelLoad;

        // Pausing only happens in the first second; after that, every frame without an ad resets
        // timeScale to 1, overriding any other pause.
        if (timershow < 1)
        {
            if (Advertisement.isShowing)
            {
                Time.timeScale = 0;
            }
        }

        else if (!Advertisement.isShowing && timershow > 1)
        {
            Time.timeScale = 1;
        }


    }
}
