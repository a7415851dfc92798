/*
 * Sends a NavMesh agent to the object tagged "target2", and once it is within threshold of it,
 * adds moneyup to the shared money total and destroys itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class fueltruckbehavior : MonoBehaviour {
    public NavMeshAgent agent;
    public Transform target;
    public float threshold;
    public int moneyup;
    void Start () {
        target = GameObject.FindGameObjectWithTag("target2").transform;
        agent.SetDestination(target.position);
    }   
    void Update () {
        if ((agent.transform.position - target.position).magnitude <= threshold){
            moneymanager.currentmoney += moneyup;
            Destroy(gameObject);
        }
    }
}
