using UnityEngine;

public class GameQuitScript : MonoBehaviour
{

	public GameObject pnlQuit;
	public AudioSource audTap;


	public GameQuitScript ()
	{

	}
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
			/** Check if back button has been pressed*/
			if (Input.GetKeyDown (KeyCode.Escape)) {
					// Show the quit panel
					pnlQuit.SetActive (true);

			}

	}

	/// <summary>
	/// Confirm button on the quit panel; Application.Quit does nothing in the editor.
	/// </summary>
	public void btnYes(){
		audTap.Play ();
		Application.Quit ();
	}
	/// <summary>
	/// Hides the panel; the Escape key shows it again.
	/// </summary>
	public void btnNo(){
		audTap.Play ();
		pnlQuit.SetActive (false);
	}
}
