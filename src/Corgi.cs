/*
 * Shows the canvas with a bark while an object named Ooblee is inside this trigger, and hides it
 * again when that object leaves.
 */
using UnityEngine;

public class Corgi : MonoBehaviour {

	public AudioClip bark;
	public AudioClip sparkle;
	public Canvas canvas;

	bool rescued = false;

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other) {
		if (other.name == "Ooblee") {
			AudioSource.PlayClipAtPoint (bark, Camera.main.transform.position);
			canvas.gameObject.SetActive (true);
			// The count and the sparkle happen once per corgi; later visits only bark.
			if (!rescued) {
				GameManager.corgies += 1;
				rescued = true;
				AudioSource.PlayClipAtPoint (sparkle, Camera.main.transform.position);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.name == "Ooblee") {
			canvas.gameObject.SetActive (false);
		}
	}
}
