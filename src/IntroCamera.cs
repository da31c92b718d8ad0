/*
 * Turns this object toward target each frame; doorOpened shows the shell object and makes it the
 * new target.
 */
using UnityEngine;

public class IntroCamera : MonoBehaviour {

	public Transform target;
	public Animator stargi;

	public Animator oobleeShell;

	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
	}

	public void doorOpened() {
		oobleeShell.gameObject.SetActive (true);
		target = oobleeShell.gameObject.transform;
	}
}
