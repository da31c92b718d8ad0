/*
 * Moves the player by rotating the planet under it. Horizontal input spins the planet about the
 * player's up axis, and forward input rolls it about the player's right axis. ResetWorld restores
 * the planet's starting rotation.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public Transform planet;
	public float moveSpeed = 36f, jumpSpeed = 10.0f, turnSpeed = 120f;
	public Camera cam;

	bool grounded = false, atWall = false;

	Animator animator;

	Rigidbody mRigidbody;

	Quaternion originalRotation;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		mRigidbody = GetComponent<Rigidbody> ();
		// Saved so ResetWorld can undo all the turning and running applied to the planet.
		originalRotation = planet.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		planet.RotateAround(planet.position, transform.up, turnSpeed * -Input.GetAxis("Horizontal") * Time.deltaTime);
		if (Input.GetAxis ("Vertical") > 0) {
			transform.eulerAngles = new Vector3 (0, cam.transform.eulerAngles.y, 0);
		}
		RaycastHit hit;
		// Checks layer 9 only (mask 1 << 9); the ray starts 1 unit above the pivot and reaches 1
		// unit ahead, and a hit blocks forward running below.
		if (Physics.Raycast (new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), transform.forward, out hit, 1.0f, 1 << 9)) {
			atWall = true;
		} else {
			atWall = false;
		}

		if (Input.GetButton ("Jump") && grounded) {
			// Cleared at once so Jump adds force again only after a ground contact.
			grounded = false;
			mRigidbody.AddForce (Vector3.up * jumpSpeed);
			animator.SetTrigger ("jump");
			animator.ResetTrigger ("landed");
		}

		if (Input.GetAxis ("Vertical") > 0 && !atWall) {
			animator.ResetTrigger ("stop running");
			animator.SetTrigger ("start running");
			planet.RotateAround(planet.position, -transform.right, moveSpeed * Input.GetAxis ("Vertical") * Time.deltaTime);
		} else {
			animator.SetTrigger ("stop running");
			animator.ResetTrigger ("start running");
		}
	}

	void OnCollisionStay(Collision collision) {
		if (collision.gameObject.layer == 9) {
			// Only the first contact point is checked; it must lie less than 0.5 above the
			// player's position.
			if (collision.contacts[0].point.y < transform.position.y + 0.5) {
				grounded = true;
				animator.SetTrigger ("landed");
			}
		}
	}

	public void ResetWorld() {
		planet.rotation = originalRotation;
	}
}
