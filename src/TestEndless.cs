using UnityEngine;

public class TestEndless : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Only declares variables of the navigation types; nothing runs.
		NavMesh m;
		NavMeshAgent n;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
