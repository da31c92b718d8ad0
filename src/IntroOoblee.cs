/*
 * switchToGame ends the intro by activating the playable objects and controls, then destroying the
 * intro objects.
 */
using UnityEngine;

public class IntroOoblee : MonoBehaviour {

	public GameObject realStargi;
	public GameObject realOoblee;
	public GameObject introStuff;
	public GameObject controls;

	public void switchToGame() {
		realStargi.SetActive (true);
		realOoblee.SetActive (true);
		controls.SetActive (true);
		Destroy (introStuff);
	}	
}
