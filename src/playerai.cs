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
        // The unit leaves the tent for its first point.
        nav.SetDestination(points[destPoint].position);
    }

    // Update is called once per frame
    void Update()
    {
        // Within 1 unit of the current point it takes the next one, and stays at the last (the spot).
        if (nav.remainingDistance <= 1 && destPoint < points.Length - 1)
        {
            destPoint++;
            nav.SetDestination(points[destPoint].position);
        }
    }
}
