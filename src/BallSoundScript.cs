using UnityEngine;

public class BallSoundScript : MonoBehaviour {

	public BallSoundScript ()
	{

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnBecameInvisible() {
		Destroy (gameObject);
	}

	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "Wall") {
			GetComponent<AudioSource>().Play();
			// The one-second delay lets the hit sound play before the ball is removed.
			Destroy(gameObject, 1.0f);
		}
	}
}
