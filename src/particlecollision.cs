using UnityEngine;

public class particlecollision : MonoBehaviour
{
    ParticleCollisionEvent collisionEvents;
    // Start is called before the first frame update
    void Start()
    {
        // ParticleCollisionEvent is a struct, not a component, so this lookup does not return
        // collision data.
        collisionEvents = GetComponent<ParticleCollisionEvent>();
    }

    void OnParticleCollision(GameObject part){
        
        Debug.Log(part);
        // Only logs hits on objects tagged "player"; nothing else happens on contact.
        if(part.tag == "player"){
            Debug.Log("hit");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
