using UnityEngine;

public class CorgiCanvas : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        // Points the label's forward axis away from the camera, so its text reads correctly.
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
    }
}
