/*
 * Copies the static bone and corgi counts, which other scripts raise, into UI text each frame and
 * toggles the pause panel on Cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static int dogBones = 0, corgies = 0;

	public Text boneCounter, corgCounter;
    public GameObject pausePanel;

    public bool paused = false;

	// Update is called once per frame
	void Update () {
		boneCounter.text = "" + dogBones;
		corgCounter.text = "" + corgies;

        if (Input.GetButtonDown("Cancel"))
        {
            paused = !paused;
            pausePanel.SetActive(paused);
        }
	}

    public void Quit()
    {
        Application.Quit();
    }

    public void CloseMenu()
    {
        // Clearing paused keeps the next Cancel press opening the panel.
        paused = false;
        pausePanel.SetActive(false);
    }
}
