using UnityEngine;

public class changesize : MonoBehaviour {

    public RectTransform rt;

	// Use this for initialization
	void Start () {

        // On iPad models the rect is fixed at 1125 by 200.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            rt.sizeDelta = new Vector2(1125f, 200f);
        }


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
