/*
 * Switches straight to the menu scene when this loader scene starts.
 */
using UnityEngine;

public class LoadScript : MonoBehaviour {

	void Start () {
	    Application.LoadLevel("MenuScene");
	}
	
	void Update () {
	
	}
}
