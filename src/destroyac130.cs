using UnityEngine;

public class destroyac130 : MonoBehaviour
{

    public float timer;
    public float timer2;

    // Start is called before the first frame update
    void Start()
    {
        // The countdown starts from timer2. The object removes itself once the countdown drops
        // below zero.
        timer = timer2;
    }

    // Update is called once per frame
    void Update()
    {

        timer -= Time.deltaTime;

        if (timer < 0)
        {
            Destroy(gameObject);
        }
    }
}
