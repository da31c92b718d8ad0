using UnityEngine;

/// <summary>
/// Pulls any rigidbody within radius toward this point each frame.
/// </summary>
public class GravityWell : MonoBehaviour {

	public float radius = 5.0f;
	public float gravityStrength = 5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Collider[] affectedPlayers = Physics.OverlapSphere (transform.position, radius);
		foreach (Collider affected in affectedPlayers) {
			
			Rigidbody rb = affected.GetComponent<Rigidbody>();
			
			if(rb != null) {
				// A negative explosion force pulls inward, and it falls off with distance out to
				// radius.
				rb.AddExplosionForce(-gravityStrength, transform.position, radius, 0.0f);
			}
		}
	}
}
