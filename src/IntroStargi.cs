/*
 * Plays a whoosh, silences its own audio source and forwards doorOpened to the intro camera.
 */
using UnityEngine;

public class IntroStargi : MonoBehaviour {

	public IntroCamera introCam;
	public AudioClip whoosh;
	
	public void doorOpened() {
		AudioSource.PlayClipAtPoint (whoosh, transform.position);
		GetComponent<AudioSource>().Stop ();
		introCam.doorOpened ();
	}
}
