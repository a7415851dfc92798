using UnityEngine;
using UnityEngine.AI;

public class playerai : MonoBehaviour
{
    public NavMeshAgent nav;
    public Rigidbody rb;
    public float velo;
    public Transform[] points;
    /// <summary>
    /// Patrol index into points, starting at the first point.
    /// </summary>
    private int destPoint = 0;
    public bool attackdefen;
    public NavMeshObstacle ob;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    
}
