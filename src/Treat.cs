using UnityEngine;

public class Treat : MonoBehaviour {

	public AudioClip crunch;

	// Use this for initialization
	void Start () {
		// A random starting spin keeps treats from all facing the same way.
		transform.Rotate (0, 0, Random.Range (0, 360));
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0, 60 * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other) {
		if (other.name == "Ooblee") {
			GameManager.dogBones += 1;
			AudioSource.PlayClipAtPoint (crunch, Camera.main.transform.position);
			// Destroyed at once so a treat counts only once.
			Destroy (gameObject);
		}
	}
}
