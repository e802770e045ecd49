/*
 * Runs one throw. A ball is spawned and held on the right hand bone while swipe start and end
 * points are recorded. Which half of the screen the swipe ends in picks a right- or left-hand
 * throw animation. When ReleaseBall runs, the swipe vector becomes the ball's launch velocity.
 */
using UnityEngine;

public class BallThrowerScript : MonoBehaviour {

	public GameObject Ball;
	public GameObject LBone, RBone;
	public Animator anim;
	public AudioSource audWhoosh;
	public GameObject SwipeDetector;

	private GameObject ballClone;
	private Rigidbody rb;
	private Vector2 startPos, endPos, posDiff;
	private Vector3 ballVel, ballLPos, ballRPos;
	private float scrnCenter;

	public BallThrowerScript ()
	{

	}

	// Use this for initialization
	void Start () {
		ballRPos = new Vector3 (0.60003f, -2.165f, -8.0537f);
		ballLPos = new Vector3 (-0.48f, -2.196f, -8.045f);

		// Integer division of the pixel width; EndSwipe compares the swipe end x against this to
		// choose the throwing hand.
		scrnCenter = (Screen.width/2);
		ResetPlayer ();
	}

	public void BeginSwipe() {
				startPos = Input.mousePosition;
		}

	public void EndSwipe() {
		endPos = Input.mousePosition;
		if (endPos.x >= scrnCenter) {
			anim.Play ("RBallThrowAnim");
		} else if (endPos.x < scrnCenter) {
			// The ball is unparented first so its position is set in world space, then attached to
			// the left bone so it follows the left-hand animation.
			ballClone.transform.parent = null;
			ballClone.transform.position = ballLPos;
			ballClone.transform.parent = LBone.transform;
			anim.Play ("LBallThrowAnim");
		}

		// Hiding the detector blocks further swipes until ResetPlayer turns it back on.
		SwipeDetector.SetActive (false);
	}

	void ResetPlayer() {
		anim.Play ("BallThrowNoAnim");
		transform.eulerAngles = new Vector3 (0, 0, 0);
		transform.position = new Vector3 (0.0f, -2.785f, -8.079f);

		ballClone = (GameObject)Instantiate (Ball, ballRPos, Quaternion.identity);
			rb = ballClone.GetComponent<Rigidbody> ();
		ballClone.transform.parent = RBone.transform;
			// A held ball is kinematic with no gravity, so physics leaves it alone while it rides
			// the bone.
			rb.useGravity = false;
			rb.isKinematic = true;

		SwipeDetector.SetActive (true);
	}

	void ReleaseBall() {
		audWhoosh.PlayDelayed (0.25f);
		posDiff = endPos - startPos;
		// Pixel deltas are scaled by 1/100 with a fixed upward and forward push; a swipe 50 px
		// right and 200 px up gives (0.5, 4.7, 7).
		ballVel = new Vector3 (posDiff.x/100, posDiff.y/100 + 2.7f, 7.0f);
		rb.isKinematic = false;
		rb.useGravity = true;
		// Detaching stops the bone's animation from dragging the ball once it has velocity.
		ballClone.transform.parent = null;
		rb.velocity = ballVel;
	}
}
