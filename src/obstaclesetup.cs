using UnityEngine;

public class obstaclesetup : MonoBehaviour {

	public GameObject[] obstacles;
	public Vector3 spawnValues;
	public int hazardCount;
	public GameObject[] obstaclehold;


	// Use this for initialization
	void Start () {

		// The array length is fixed by hazardCount at start. ReArrange fills one slot per index.
		obstaclehold = new GameObject[hazardCount];

		ReArrange ();
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	public void ReArrange()
	{
		for (int i = 0; i < hazardCount; i++) {
			
			GameObject obstacleToSpawn = obstacles[Random.Range(0,obstacles.Length)];
			
			Vector3 spawnPosition = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, Random.Range (-spawnValues.z, spawnValues.z));
			Quaternion spawnRotation = Quaternion.identity;
			GameObject hold = Instantiate (obstacleToSpawn, spawnPosition, spawnRotation);
			// Overlap checks run against every slot already filled, so on the first call from
			// Start each obstacle is kept off those placed before it.
			if (obstaclehold [i] != null || i > 0) {
				for (int j = 0; j < obstaclehold.Length; j++) {
					while (obstaclehold[j] != null && (hold.GetComponent<BoxCollider> ().bounds).Intersects (obstaclehold[j].GetComponent<BoxCollider>().bounds)) {
						hold.transform.position = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, Random.Range (-spawnValues.z, spawnValues.z));
						Debug.Log ("yep");
					}
				}
			}
			obstaclehold [i] = hold;
		}
	}
}
