/*
 * Runs one handball level with this object as the target, which jumps to a random spot every few
 * seconds while balls entering its trigger are counted. Start picks the time limit, move delay and
 * hit goal by scene name and then starts two coroutines. Both stop once time runs out or the goal
 * is met. Timer then decides the outcome.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TargetScript : MonoBehaviour {

	public Image imgTimer;
	public Text txtTimer;
	public Text txtScore;
	public Text txtBestScore;
	public Text txtHit;
	public GameObject pnlPause;
	public GameObject pnlGameOver;
	public GameObject pnlLvlCleared;
	public AudioSource audHit;
	public AudioSource audTimesup;
	public Animator anim;

	private float stime;
	private float ctime;
	private int timer;
	private int hits;
	private int score;
	private int hscore;
	private float gameTime;
	private float delay;
	private int targetHit;
	private bool paused;

	// Use this for initialization
	void Start () { 
		// Time scale is global and may still be 0 from a previous game over or pause, which would
		// stall both coroutines.
		Time.timeScale = 1;
		hits = 0;
		    
		// Every level allows 120 s; later levels move the target sooner and need more hits.
		switch (Application.loadedLevelName) { 
		case "HandballLvl1": 
			gameTime = 120f;
			delay = 5;  
			targetHit = 5;
			break;
		case "HandballLvl2": 
			gameTime = 120f;
			delay = 4.5f;
			targetHit = 10;
			break;		
		case "HandballLvl3": 
			gameTime = 120f;
			delay = 4;
			targetHit = 15;
			break;		
		case "HandballLvl4": 
			gameTime = 120f;
			delay = 3.5f;
			targetHit = 20;
			break;		
		case "HandballLvl5": 
			gameTime = 120f;
			delay = 3;
			targetHit = 25;
			break;		
		}
		
		// Baseline for elapsed time; timeSinceLevelLoad is scaled time, so a pause does not use up
		// the clock.
		stime = Time.timeSinceLevelLoad;
		
		StartCoroutine (Timer());
		StartCoroutine (PlaceTarget());
		
		hscore = PlayerPrefs.GetInt("HScore");
		txtHit.text = hits.ToString()+"/"+targetHit;

	}
	
	// Update is called once per frame
	void Update () {

		// Setting timeScale to 0 freezes WaitForSeconds and timeSinceLevelLoad, so the countdown
		// and the target moves stop.
		if (Input.GetKeyDown(KeyCode.Escape)&& paused == false) {
			Time.timeScale=0;
			pnlPause.SetActive(true);
			paused=true;

		} else if (Input.GetKeyDown(KeyCode.Escape)&& paused ==true) {
			Time.timeScale=1;
			pnlPause.SetActive(false);
			paused=false;
		}
		
	}
	
	IEnumerator PlaceTarget () {

		// do-while places the target at once and then once every delay; the exit check runs only
		// after each wait.
		do {
			transform.position = new Vector3(Random.Range(-2.3f,2.7f),Random.Range(-2.25f,-0.4f),-0.75f);
			yield return new WaitForSeconds(delay);
		} while(Time.timeSinceLevelLoad-stime < gameTime && hits!=targetHit);

	}
	
	IEnumerator Timer () {
		
		while(Time.timeSinceLevelLoad-stime < gameTime && hits!=targetHit) {
			// Example: with 30.6 s left of 120, the text shows 30 and the fill is 0.255.
			ctime = gameTime-(Time.timeSinceLevelLoad-stime);
			timer = (int)ctime;
			txtTimer.text = timer+"";
			imgTimer.fillAmount = ctime/gameTime;
			
			yield return null;
		}

		// LEVEL CLEARED
		if(hits == targetHit) {
			// Removes balls still in flight before the celebration plays.
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Ball")) Destroy(g);
			anim.Play("CelebAnim");
		
			audTimesup.PlayDelayed(0.2f);
			// Gives the animation and sound time before the results panel appears.
			yield return new WaitForSeconds(1.75f);
			switch (Application.loadedLevelName) { 
				case "HandballLvl1": 
					PlayerPrefs.SetInt ("Level", 1);            
					break;
				case "HandballLvl2":
					PlayerPrefs.SetInt ("Level", 2);            
					break;
				case "HandballLvl3":
					PlayerPrefs.SetInt ("Level", 3);            
					break;
				case "HandballLvl4":
					PlayerPrefs.SetInt ("Level", 4);            
					break;
				case "HandballLvl5":
					PlayerPrefs.SetInt ("Level", 4);            
					break;
				}


			// timer holds the last whole seconds shown, so 10 hits with 47 s left scores 470.
			score = timer * hits;
			if(score > hscore) {
				PlayerPrefs.SetInt("HScore",score);
				hscore = score;
			}
			
			txtScore.text = score+"";
			txtBestScore.text = hscore+"";
			
			pnlLvlCleared.SetActive(true);
			
		} 
		// GAME OVER
		else if(hits < targetHit) {
			audTimesup.PlayDelayed(0f);
			pnlGameOver.SetActive(true);
			// Freezing time stops scaled coroutines and physics until Start or a resume resets the
			// scale.
			Time.timeScale = 0;
		}

	}
	
	void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Ball") {
			// Counts one hit for each time a ball enters the trigger.
			hits++;
			txtHit.text = hits.ToString()+"/"+targetHit;
			audHit.Play();
		}
	}

	/// <summary>
	/// Follows the same unpause steps as Escape so the paused flag stays in step.
	/// </summary>
	public void btnResume () {
		Time.timeScale=1;
		pnlPause.SetActive(false);
		paused=false;
	}
}
