using UnityEngine;

public class MusicScript : MonoBehaviour {
	private GameObject[] gm;
	
	// Use this for initialization
	void Awake () {

	
		// The music object lives on across scene loads; when its scene is loaded again, a second
		// "Music" copy appears and is removed.
		DontDestroyOnLoad (gameObject);
		
		
		
		gm = GameObject.FindGameObjectsWithTag ("Music");
		
		if (gm.Length > 1) {
			Destroy (gameObject);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
