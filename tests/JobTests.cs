/*
 * Each test rebuilds the game as at launch in its constructor, then types commands through
 * Program.Run and checks the printed lines, the engine's live objects and the saved ints. Play
 * clears the captured output before each batch, so what it returns is only what those commands
 * printed, and LastView picks the final scene view from it. The engine, the store events, the
 * music flag and the console are all static and shared, so the assembly turns off parallel test
 * runs. PaidUnlock raises the store's balance event by hand and then runs one frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, then the round's rules, each driving the example as the
/// player does and reading what it prints.
/// </summary>
public class JobTests
{
	/// <summary>
	/// x 400 is half the 800 width that Boot sets; J7 shows that this upward swipe plays
	/// RBallThrowAnim and throws at (0.0, 4.7, 7.0).
	/// </summary>
	const string Throw = "swipe 400 100 400 300";
	/// <summary>
	/// Takes every console line from the constructor on, so the lines printed at boot are still
	/// there for J1 and J14.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	// A fresh start: the engine's, the store's and the game's static state as at launch.
	public JobTests ()
	{
		// Order matters: static state is cleared, then output is redirected, then Boot runs, so
		// the launch's lines are captured.
		Engine.Reset ();
		// Every public static field of StoreEvents is nulled, so handlers added by an earlier
		// test's scripts are dropped.
		foreach (FieldInfo f in typeof (StoreEvents).GetFields ())
			f.SetValue (null, null);
		// The private static music flag goes back to true, its value at launch, so each test
		// starts with music on.
		typeof (MusicSetScript).GetField ("isPlaying", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, true);
		Console.SetOut (output);
		Program.Boot ();
	}

	string Play (params string[] commands)
	{
		// Cleared first, so the result holds only what these commands printed.
		output.GetStringBuilder ().Clear ();
		Program.Run (new StringReader (string.Join ("\n", commands)));
		return output.ToString ();
	}

	static string LastView (string printed)
	{
		// The last view line; Last throws when no line starts with a bracket, e.g. after only
		// rejected commands.
		return printed.Split ('\n').Last (l => l.StartsWith ("["));
	}

	static string[] Hits (int count)
	{
		// Hits(2) gives Throw, hit, Throw, hit.
		return Enumerable.Repeat (new[] { Throw, "hit" }, count).SelectMany (c => c).ToArray ();
	}

	static GameObject Live (string name)
	{
		// Single throws unless exactly one live object has that name, so it also catches a
		// duplicate.
		return Engine.Objects.Single (o => o.name == name);
	}

	static GameObject[] Balls ()
	{
		return GameObject.FindGameObjectsWithTag ("Ball");
	}

	// What the store would report after a paid unlock; only a test raises it.
	string PaidUnlock (VirtualGood good)
	{
		output.GetStringBuilder ().Clear ();
		// Raised directly with balance 1 and amount 1; the wait 0 after it runs one frame, so any
		// scene load it asks for happens and a view is printed.
		StoreEvents.OnGoodBalanceChanged (good, 1, 1);
		Program.Run (new StringReader ("wait 0"));
		return output.ToString ();
	}

	[Fact]
	public void J1_Boot ()
	{
		// LoadScene moves straight on to MenuScene, whose music plays on awake.
		Assert.EndsWith ("scene loaded: MenuScene\nsound: Music\n[MenuScene] btnPlay btnRP btnMusicOn(MusicOff) btnHelp\n", output.ToString ());
		GameObject billing = Live ("BillingScript");
		Play ("click btnPlay", "click btnLvl1", "key Escape", "click btnMenu");
		// The billing object outlives every scene load.
		Assert.Contains (billing, Engine.Objects);
		foreach (VirtualGood good in new IAPAssetsScript ().GetGoods ())
			StoreInventory.BuyItem (good.ItemId);
		// Buying every good asks the market five times in all.
		Assert.Equal (5, output.ToString ().Split ("the market is asked for").Length - 1);
	}

	[Fact]
	public void J2_Navigation ()
	{
		string printed = Play ("click btnPlay", "click btnMenu", "click btnPlay", "click btnLvl1");
		Assert.Equal (new[] { "LevelSelectScene", "MenuScene", "LevelSelectScene", "HandballLvl1" },
			printed.Split ('\n').Where (l => l.StartsWith ("scene loaded: ")).Select (l => l.Substring (14)));
		// Each of the four clicks plays one tap.
		Assert.Equal (4, printed.Split ("sound: audTap").Length - 1);
		Assert.StartsWith ("[HandballLvl1] SwipeDetector |", LastView (printed));
	}

	[Fact]
	public void J3_LevelLocks ()
	{
		Assert.EndsWith ("btnLvl1 btnMenu lockedBtn2 lockedBtn3 lockedBtn4 lockedBtn5\n", Play ("click btnPlay"));
		Assert.Equal ("btnLvl2 is hidden\n", Play ("click btnLvl2"));
		Play ("click btnLvl1");
		// Five hits clear level 1; wait 2 lets the cleared panel appear before btnMenu is clicked.
		Play (Hits (5));
		Play ("wait 2", "click btnMenu");
		Assert.EndsWith ("btnLvl1 btnMenu btnLvl2 lockedBtn3 lockedBtn4 lockedBtn5\n", Play ("click btnPlay"));
		Assert.Contains ("scene loaded: HandballLvl2", Play ("click btnLvl2"));
		// Clearing level 1 saves Level as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void J4_Music ()
	{
		GameObject music = GameObject.FindGameObjectWithTag ("Music");
		AudioSource source = music.GetComponent<AudioSource> ();
		Assert.True (source.isPlaying);
		Assert.Contains ("sound stopped: Music", Play ("click MusicOff"));
		string printed = Play ("click btnPlay", "click btnMenu");
		// The kept music object is not duplicated by the second menu load, and it stays off.
		Assert.Equal (new[] { music }, GameObject.FindGameObjectsWithTag ("Music"));
		Assert.False (source.isPlaying);
		Assert.EndsWith ("[MenuScene] btnPlay btnRP btnMusicOff(MusicOn) btnHelp\n", printed);
		Assert.EndsWith ("[MenuScene] btnPlay btnRP btnMusicOn(MusicOff) btnHelp\n", Play ("click MusicOn"));
		Assert.True (source.isPlaying);
	}

	[Fact]
	public void J5_Help ()
	{
		Assert.Equal ("sound: audTap\n[MenuScene] btnPlay btnRP btnMusicOn(MusicOff) btnHelp pnlHelp btnHelpBack\n", Play ("click btnHelp"));
		Assert.Equal ("sound: audTap\n[MenuScene] btnPlay btnRP btnMusicOn(MusicOff) btnHelp\n", Play ("click btnHelpBack"));
	}

	[Fact]
	public void J6_Quit ()
	{
		Assert.EndsWith ("btnHelp pnlQuit btnYes btnNo\n", Play ("key Escape"));
		Assert.EndsWith ("btnHelp\n", Play ("click btnNo"));
		// After btnYes quits, Run reads no more lines, so click btnPlay is never played and no
		// view follows.
		Assert.EndsWith ("sound: audTap\ngame quits\n", Play ("key Escape", "click btnYes", "click btnPlay"));
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void J7_Throw ()
	{
		Play ("click btnPlay", "click btnLvl1");
		Assert.Contains ("animation: player plays RBallThrowAnim\nsound: audWhoosh after 0.25 s\nanimation: player plays BallThrowNoAnim\nball thrown at (0.0, 4.7, 7.0)\n", Play (Throw));
		GameObject[] balls = Balls ();
		Assert.Null (balls[0].transform.parent);
		Assert.True (balls[0].GetComponent<Rigidbody> ().useGravity);
		Assert.False (balls[0].GetComponent<Rigidbody> ().isKinematic);
		Assert.Same (Live ("RBone").transform, balls[1].transform.parent);
		Assert.True (balls[1].GetComponent<Rigidbody> ().isKinematic);
		Assert.False (balls[1].GetComponent<Rigidbody> ().useGravity);

		// A swipe to the left plays the left-hand clip.
		Assert.Contains ("LBallThrowAnim", Play ("swipe 300 100 200 150"));
		Assert.Equal ("(-0.5, -2.2, -8.0)", Balls ()[1].transform.position.ToString ());

		// The pointer up hides the swipe area until the clip's reset.
		Live ("player").SendMessage ("EndSwipe");
		// With the swipe area hidden, the swipe is refused before any frame runs.
		Assert.Equal ("nothing takes a swipe\n", Play (Throw));
	}

	[Fact]
	public void J8_Ball ()
	{
		Play ("click btnPlay", "click btnLvl1", Throw);
		GameObject ball = Balls ()[0];
		// The wall plays the ball's sound; 0.92 s of game time later (one command frame plus 45)
		// the ball is still live, and by 1.12 s it has been removed.
		Assert.Contains ("sound: Ball(Clone)", Play ("wall", "wait 0.9"));
		Assert.Contains (ball, Engine.Objects);
		Play ("wait 0.2");
		Assert.DoesNotContain (ball, Engine.Objects);

		Play (Throw);
		ball = Balls ()[0];
		// A ball that goes out of view is removed within that command's frame.
		Play ("out");
		Assert.DoesNotContain (ball, Engine.Objects);
	}

	[Fact]
	public void J9_Round ()
	{
		// A new level: 120 s, 0 of 5 hits and a full timer image.
		Assert.EndsWith ("| txtTimer=120 txtHit=0/5 txtScore= txtBestScore= imgTimer=1.00\n", Play ("click btnPlay", "click btnLvl1"));
		Transform target = Live ("target").transform;
		Vector3 first = target.position;
		// wait 4.9 runs 245 frames: the timer reads 115 and the target has not moved yet, while
		// 0.2 s more moves it to a point inside the ranges below.
		Assert.EndsWith ("txtTimer=115 txtHit=0/5 txtScore= txtBestScore= imgTimer=0.96\n", Play ("wait 4.9"));
		Assert.Equal (first, target.position);
		Play ("wait 0.2");
		Assert.NotEqual (first, target.position);
		Assert.InRange (target.position.x, -2.3f, 2.7f);
		Assert.InRange (target.position.y, -2.25f, -0.4f);
		Assert.Equal (-0.75f, target.position.z);

		string printed = Play (Hits (4));
		Assert.Equal (4, printed.Split ("sound: audHit").Length - 1);
		Assert.Contains ("txtHit=4/5", LastView (printed));
		printed = Play (Throw, "hit");
		Assert.Contains ("animation: target plays CelebAnim", printed);
		// The fifth hit's celebration leaves no ball.
		Assert.Empty (Balls ());
		int secondsLeft = int.Parse (LastView (printed).Split ("txtTimer=")[1].Split (' ')[0]);
		// The cleared panel and the saved level come between 1.7 and 1.8 s after the fifth hit.
		Assert.DoesNotContain ("pnlLvlCleared", Play ("wait 1.7"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
		// The score is seconds left times five, e.g. 110 s left gives 550, and on a first clear it
		// is also the best.
		int score = secondsLeft * 5;
		Assert.Contains ("pnlLvlCleared btnNextLvl btnReplay btnMenu | txtTimer=" + secondsLeft + " txtHit=5/5 txtScore=" + score + " txtBestScore=" + score, Play ("wait 0.1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (score, PlayerPrefs.GetInt ("HScore"));
	}

	[Fact]
	public void Round_GameOverStopsTime ()
	{
		Play ("click btnPlay", "click btnLvl1", "swipe 400 100 400 300", "hit");
		// Game over comes between 119.8 and 120 s into the wait; after it the timer reads 0 and
		// time stops.
		Assert.DoesNotContain ("pnlGameOver", Play ("wait 119.8"));
		string printed = Play ("wait 0.2");
		Assert.Contains ("sound: audTimesup\n[HandballLvl1] SwipeDetector pnlGameOver btnReplay btnMenu btnIAP | txtTimer=0 txtHit=1/5", printed);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void Round_EachLevelsHitsDelayAndUnlockGood ()
	{
		// A paid unlock of level 5 opens every level for the loop.
		PaidUnlock (IAPAssetsScript.ULVL5_LTVG);
		string[] goods = { "unlock_level_two", "unlock_level_three", "unlock_level_four", "unlock_level_five" };
		// The delay before the target's first move in each level, 0.5 s shorter per level; waiting
		// 0.1 s less and then 0.2 s more brackets it.
		float[] delays = { 5, 4.5f, 4, 3.5f, 3 };
		for (int level = 1; level <= 5; level++) {
			// Level n needs 5 × n hits.
			Assert.Contains ("txtHit=0/" + 5 * level, Play ("click btnPlay", "click btnLvl" + level));
			Vector3 first = Live ("target").transform.position;
			Play ("wait " + (delays[level - 1] - 0.1f));
			Assert.Equal (first, Live ("target").transform.position);
			Play ("wait 0.2");
			Assert.NotEqual (first, Live ("target").transform.position);
			// 120 s more ends the round in game over.
			Play ("wait 120");
			string bought = Play ("click btnIAP");
			// btnIAP buys the next level's unlock; level 5 has none, so the click only prints the
			// view.
			if (level < 5)
				Assert.Contains ("store: buying " + goods[level - 1] + ":", bought);
			else
				Assert.StartsWith ("[HandballLvl5] SwipeDetector pnlGameOver", bought);
			Play ("click btnMenu");
		}
	}

	[Fact]
	public void J10_Pause ()
	{
		Play ("click btnPlay", "click btnLvl1");
		string paused = LastView (Play ("key Escape"));
		Assert.Contains ("SwipeDetector pnlPause btnResume btnMenu |", paused);
		Vector3 position = Live ("target").transform.position;
		// While paused, 10 s of waiting changes neither the view nor the target, and timeScale
		// stays 0.
		Assert.Equal (paused, LastView (Play ("wait 10")));
		Assert.Equal (position, Live ("target").transform.position);
		Assert.Equal (0, Time.timeScale);
		// A second Escape resumes, as btnResume does.
		Assert.DoesNotContain ("pnlPause", Play ("key Escape"));
		Assert.Equal (1, Time.timeScale);
		Play ("key Escape");
		Assert.DoesNotContain ("pnlPause", Play ("click btnResume"));
		Assert.Contains ("txtTimer=117", Play ("wait 2"));
	}

	[Fact]
	public void J11_ReplayAndNext ()
	{
		Play ("click btnPlay", "click btnLvl1");
		Play (Hits (5));
		Play ("wait 2");
		int best = PlayerPrefs.GetInt ("HScore");
		// Replay reloads the level: the thrower's clip, the timer and the hit count start over.
		Assert.EndsWith ("scene loaded: HandballLvl1\nanimation: player plays BallThrowNoAnim\n[HandballLvl1] SwipeDetector | txtTimer=120 txtHit=0/5 txtScore= txtBestScore= imgTimer=1.00\n", Play ("click btnReplay"));
		// A slower round scores less, and the best score stays.
		Play ("wait 10");
		Play (Hits (5));
		string cleared = LastView (Play ("wait 2"));
		Assert.Contains ("txtBestScore=" + best, cleared);
		Assert.DoesNotContain ("txtScore=" + best, cleared);
		Assert.Equal (best, PlayerPrefs.GetInt ("HScore"));
		Assert.Contains ("scene loaded: HandballLvl2", Play ("click btnNextLvl"));

		PaidUnlock (IAPAssetsScript.ULVL5_LTVG);
		Play ("click btnPlay", "click btnLvl5");
		Play (Hits (25));
		Play ("wait 2");
		// Level 5 has no next level, so btnNextLvl returns to level select.
		Assert.Contains ("scene loaded: LevelSelectScene", Play ("click btnNextLvl"));
	}

	[Fact]
	public void J12_BuyAnUnlock ()
	{
		// 121 s is enough to reach game over.
		Play ("click btnPlay", "click btnLvl1", "wait 121");
		// An unpaid answer changes nothing: no level is saved and the scene stays the same.
		Assert.Equal ("store: buying unlock_level_two: the market is asked for com.gallanor.handball.unlock_level_two and answers unpaid\n", Play ("click btnIAP").Split ('[')[0]);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("HandballLvl1", Application.loadedLevelName);

		// Paying for level 3 logs it, saves Level as 2 and returns to the menu.
		Assert.Contains ("log: Lvl3 Unlocked\nscene loaded: MenuScene", PaidUnlock (IAPAssetsScript.ULVL3_LTVG));
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.EndsWith ("btnLvl2 btnLvl3 lockedBtn4 lockedBtn5\n", Play ("click btnPlay"));
	}

	[Fact]
	public void J13_Restore ()
	{
		// With nothing to restore, nothing is saved and no scene loads.
		Assert.Equal ("store: restoring purchases: the market has none\n[MenuScene] btnPlay btnRP btnMusicOn(MusicOff) btnHelp\n", Play ("click btnRP"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void J14_Banner ()
	{
		// The banner is loaded during boot.
		Assert.Contains ("banner: 320x50 at Bottom for ad unit ca-app-pub-0000000000000000/0000000000\n", output.ToString ());
	}
}
