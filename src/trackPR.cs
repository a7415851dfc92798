/*
 * Keeps best wave and best kill count in PlayerPrefs, raising each stored value whenever the
 * current run beats it and showing both on screen every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class trackPR : MonoBehaviour {

    public int bestwave;
    public static int mostkills;
    public Text bestwavete;
    public Text bestkillste;

	void Start () {
        bestwave = 1;
        // Resetting the static counter makes mostkills count only the current session.
        mostkills = 0;
	}
	
	void Update () {
        // GetInt returns 0 for a key that has never been saved, so the first wave always sets a
        // record.
        if (PlayerPrefs.GetInt("BestWave") < wavespawner3.waveshow)
        {
            PlayerPrefs.SetInt("BestWave", wavespawner3.waveshow);
        }

        if (PlayerPrefs.GetInt("BestKills") < mostkills)
        {
            PlayerPrefs.SetInt("BestKills", mostkills);
        }

        bestwavete.text = "" + PlayerPrefs.GetInt("BestWave");
        bestkillste.text = "" + PlayerPrefs.GetInt("BestKills");
    }
}
