using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class tutloader : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Ads are initialized at scene start so they can be shown later.
        Advertisement.Initialize("YOUR_GAME_ID");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Loadit()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }
}
