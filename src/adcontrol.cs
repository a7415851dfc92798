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

        // Pausing only happens in the first second; every frame without an ad resets timeScale to
        // 1, overriding any other pause. (The paused level time stays under 1, so the resume can't
        // wait for it.)
        if (timershow < 1)
        {
            if (Advertisement.isShowing)
            {
                Time.timeScale = 0;
            }
        }

        if (!Advertisement.isShowing)
        {
            Time.timeScale = 1;
        }


    }
}
