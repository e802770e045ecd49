using UnityEngine;

public class MusicScript : MonoBehaviour {
	private GameObject[] musicObjects;
	
	// Use this for initialization
	void Awake () {

	
		// The music object lives on across scene loads; when its scene is loaded again, a second
		// "Music" copy appears and is removed.
		DontDestroyOnLoad (gameObject);
		
		
		
		musicObjects = GameObject.FindGameObjectsWithTag ("Music");
		
		if (musicObjects.Length > 1) {
			Destroy (gameObject);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
