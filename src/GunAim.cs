using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class GunAim : MonoBehaviour
{

    public Animator anim;

    public float turn;
    public float up;

    public float turnnor;
    public float upnor;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();




    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The raw axes are read in FixedUpdate, so these values refresh at the physics rate rather
        // than every frame.
        turn = CrossPlatformInputManager.GetAxisRaw("hor");
        up = CrossPlatformInputManager.GetAxisRaw("ver");








    }
}
