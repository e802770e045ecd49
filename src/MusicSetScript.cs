/*
 * Drives the menu's music toggle and help panel, and each button plays a tap sound first. Start
 * finds the background music source by its tag and shows the toggle button that matches the stored
 * state.
 */
using UnityEngine;

public class MusicSetScript : MonoBehaviour {

	private AudioSource BgMusic;
	public GameObject btnMusicOn;
	public GameObject btnMusicOff;
	public GameObject pnlHelp;
	public AudioSource audTap;

	/// <summary>
	/// Static, so the choice survives scene reloads; it starts true.
	/// </summary>
	private static bool isPlaying = true;

	// Use this for initialization
	void Start () { 
		BgMusic = GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioSource> ();

		if (isPlaying == true) {
			btnMusicOn.SetActive (true);
			btnMusicOff.SetActive (false);
		} else {
			btnMusicOn.SetActive (false);
			btnMusicOff.SetActive (true);
		}
	}

	void Update () {
	}

	public void MusicOn () {
		audTap.Play ();
		BgMusic.Play ();
		btnMusicOn.SetActive (true);
		btnMusicOff.SetActive (false);
		isPlaying = true;
	}
	
	public void MusicOff () {
		audTap.Play ();
		BgMusic.Stop ();
		btnMusicOn.SetActive (false);
		btnMusicOff.SetActive (true);
		isPlaying = false;
	}

	public void btnHelp () {	
		audTap.Play();
		pnlHelp.SetActive (true);
	}
	public void btnHelpBack () {	
		audTap.Play();
		pnlHelp.SetActive (false);
	}

}
