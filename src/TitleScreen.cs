/*
 * While Jump is held, triggers the start animation, hides the prompt and starts a coroutine that
 * loads the Planetoid scene after 1.25 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {

    public Animator stargiAnimator;

    public GameObject pressSpace;

	// Update is called once per frame
	void Update () {
		if (Input.GetButton ("Jump")) {
            stargiAnimator.SetTrigger("start") ;
            pressSpace.SetActive(false);
            StartCoroutine(Load());
		}
	}

    IEnumerator Load() {
        yield return new WaitForSeconds(1.25f);
        SceneManager.LoadScene("Planetoid");
    }
}
