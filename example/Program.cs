// The host's part that Unity would do: it builds each scene's objects, runs the frames and turns
// the player's typed commands into the calls Unity would make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Game seconds per frame; wait turns its seconds into a count of frames of this length, so 1 s
	/// is 50 frames.
	/// </summary>
	const float FrameLength = 0.02f;
	const string Usage = "commands: click METHOD | key Escape | wait SECONDS | swipe X1 Y1 X2 Y2 | hit | wall | out";

	// What the player can see and press in the scene: panels, buttons and the swipe area.
	static readonly List<GameObject> ui = new List<GameObject> ();
	/// <summary>
	/// The keys are the button objects themselves, so buttons with the same name, such as a level's
	/// three btnMenu, stay separate entries; each value is the object whose scripts get the call
	/// and the method name. Build clears it on every scene load.
	/// </summary>
	static readonly Dictionary<GameObject, (GameObject to, string method)> buttons = new Dictionary<GameObject, (GameObject, string)> ();
	/// <summary>
	/// The level's text fields, which Show prints in the order they were made.
	/// </summary>
	static readonly List<Text> texts = new List<Text> ();
	/// <summary>
	/// Only BuildLevel sets these and every Build resets them, so they are null outside a level;
	/// thrown is the ball picked after the last swipe.
	/// </summary>
	static GameObject player, target, wall, thrown;

	static void Main ()
	{
		Boot ();
		Run (Console.In);
	}

	/// <summary>
	/// The width and the BuildScene hook are set before Start because Start's first load already
	/// calls the hook; a scene that LoadScene asks for at once loads in the same call, so Show
	/// prints that scene.
	/// </summary>
	public static void Boot ()
	{
		Screen.width = 800;
		Engine.BuildScene = Build;
		Engine.Start ("LoadScene");
		Show ();
	}

	/// <summary>Plays the commands, one a line, until the input ends or the game quits.</summary>
	public static void Run (TextReader input)
	{
		string line;
		// Quit is checked before each read, so once a command quits the game, the remaining lines
		// are never read.
		while (!Engine.Quit && (line = input.ReadLine ()) != null) {
			// Command returns true only when it ran a frame; a rejected command prints just its
			// message, and no view is printed after a quit.
			if (Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) && !Engine.Quit)
				Show ();
		}
	}

	static bool Command (string[] words)
	{
		// Every word after the first as a number, with NaN for a word that is not one, so n keeps
		// one entry per argument for the cases to check; e.g. "wait x" gives n = {NaN}, matches
		// wait/1 and is rejected there.
		float[] n = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray ();
		// Picks the case by name and argument count: "swipe 1 2 3 4" becomes "swipe/4", and an
		// empty line has a null first word, so it gives "/0" and falls to default.
		switch (words.FirstOrDefault () + "/" + n.Length) {
		case "click/1":
			// activeInHierarchy also checks the parent panel, so a button under a hidden panel is
			// skipped in favour of the one shown.
			var button = buttons.Keys.FirstOrDefault (b => buttons[b].method == words[1] && b.activeInHierarchy);
			if (button == null) {
				// Tells a button that exists but is hidden apart from a method that no button
				// calls.
				Console.WriteLine (buttons.Values.Any (b => b.method == words[1]) ? words[1] + " is hidden" : "no button calls " + words[1]);
				return false;
			}
			// SendMessage calls the method on every script of the receiving object, not only on
			// the script given to Button.
			buttons[button].to.SendMessage (words[1]);
			break;
		case "key/1":
			if (!Enum.TryParse (words[1], out KeyCode key))
				goto default;
			// Held only for the frame at the end of this command; Engine.Frame clears the set when
			// that frame ends.
			Input.keysDown.Add (key);
			break;
		case "wait/1":
			// Written as a negation so that NaN, which fails every comparison, is rejected along
			// with negative numbers.
			if (!(n[0] >= 0))
				goto default;
			// Runs one frame fewer than the rounded count because the frame at the end of Command
			// is the last one: wait 2 gives 100, so 99 here plus 1, and wait 0 runs just that one
			// frame.
			for (int i = (int)Math.Round (n[0] / FrameLength); i > 1; i--)
				Engine.Frame (FrameLength);
			break;
		case "swipe/4":
			if (n.Any (float.IsNaN))
				goto default;
			// Needs a level and a shown swipe area; player is null outside a level, and it is
			// tested first so GetComponent is never called on null.
			if (player == null || !player.GetComponent<BallThrowerScript> ().SwipeDetector.activeInHierarchy) {
				Console.WriteLine ("nothing takes a swipe");
				return false;
			}
			// The pointer is moved before each message, so BeginSwipe reads the start point and
			// EndSwipe reads the end point.
			Input.mousePosition = new Vector3 (n[0], n[1], 0);
			player.SendMessage ("BeginSwipe");
			Input.mousePosition = new Vector3 (n[2], n[3], 0);
			player.SendMessage ("EndSwipe");
			// The throw clip's events.
			player.SendMessage ("ReleaseBall");
			// After a clear, the celebration has removed the ball in hand.
			thrown = GameObject.FindGameObjectsWithTag ("Ball").LastOrDefault ();
			// The ball was taken above, before ResetPlayer, so nothing the reset creates is
			// picked; FindGameObjectsWithTag lists live objects in the order they were made.
			player.SendMessage ("ResetPlayer");
			Console.WriteLine (thrown == null ? "no ball in hand" : "ball thrown at " + thrown.GetComponent<Rigidbody> ().velocity);
			break;
		case "hit/0":
		case "wall/0":
		case "out/0":
			// The reference outlives the ball, so the live list is checked as well: after a
			// delayed destroy or an out, the command is refused.
			if (thrown == null || !Engine.Objects.Contains (thrown)) {
				Console.WriteLine ("no ball in flight");
				return false;
			}
			// Physics and rendering are not rebuilt: these stand in for them.
			if (words[0] == "hit")
				target.SendMessage ("OnTriggerEnter", thrown.GetComponent<Collider> ());
			else if (words[0] == "wall")
				thrown.SendMessage ("OnCollisionEnter", new Collision (wall));
			else
				thrown.SendMessage ("OnBecameInvisible");
			break;
		default:
			Console.WriteLine (Usage);
			return false;
		}
		// Every accepted command ends with one frame, so Update sees the keys, coroutines move on
		// and a requested scene loads before the view is printed.
		Engine.Frame (FrameLength);
		return true;
	}

	/// <summary>Prints the scene, the panels and buttons shown, and in a level its texts.</summary>
	static void Show ()
	{
		// Active UI in the order it was made; a button whose method differs from its name prints
		// as name(method), e.g. btnMusicOn(MusicOff).
		string shown = string.Join (" ", ui.Where (o => o.activeInHierarchy).Select (o => buttons.TryGetValue (o, out var b) && b.method != o.name ? o.name + "(" + b.method + ")" : o.name));
		// Each level text as a name=value pair led by a space; empty outside a level because Build
		// clears the list.
		string values = string.Concat (texts.Select (t => " " + t.gameObject.name + "=" + t.text));
		if (target != null)
			values += " imgTimer=" + target.GetComponent<TargetScript> ().imgTimer.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
		// The values and their bar are left out when there are none, as in the menus; the tests
		// find these lines by the leading bracket.
		Console.WriteLine ("[" + Application.loadedLevelName + "] " + shown + (values == "" ? "" : " |" + values));
	}

	/// <summary>
	/// The engine calls this for each scene it loads, after dropping every object that is not kept;
	/// the host's lists and references are cleared first so they hold only the new scene's parts.
	/// </summary>
	static void Build (string scene)
	{
		ui.Clear ();
		buttons.Clear ();
		texts.Clear ();
		player = target = wall = thrown = null;
		switch (scene) {
		case "LoadScene":
			Script<LoadScript> ();
			Script<BillingScript> ();
			Script<AdsScript> ();
			break;
		case "MenuScene":
			var music = Script<MusicScript> ("Music");
			music.gameObject.tag = "Music";
			// Played on awake, so the scene load plays it after the scripts have had Awake.
			music.gameObject.AddComponent<AudioSource> ().playOnAwake = true;
			var menu = Script<ButtonScript> ();
			menu.audTap = Sound ("audTap");
			Button ("btnPlay", menu);
			Button ("btnRP", menu);
			var settings = Script<MusicSetScript> ();
			settings.audTap = Sound ("audTap");
			// Each music button calls the opposite method: btnMusicOn, shown while the music
			// plays, calls MusicOff.
			settings.btnMusicOn = Button ("btnMusicOn", settings, "MusicOff");
			settings.btnMusicOff = Button ("btnMusicOff", settings, "MusicOn");
			Button ("btnHelp", settings);
			settings.pnlHelp = Panel ("pnlHelp");
			// Parented to the panel, so it can be seen and clicked only while the panel is shown.
			Button ("btnHelpBack", settings, null, settings.pnlHelp);
			var quit = Script<GameQuitScript> ();
			quit.audTap = Sound ("audTap");
			quit.pnlQuit = Panel ("pnlQuit");
			Button ("btnYes", quit, null, quit.pnlQuit);
			Button ("btnNo", quit, null, quit.pnlQuit);
			break;
		case "LevelSelectScene":
			var select = Script<ButtonScript> ();
			select.audTap = Sound ("audTap");
			Button ("btnLvl1", select);
			Button ("btnMenu", select);
			var locks = Script<LvlLockUnLockScript> ();
			// Levels 2 to 5 are at indexes 0 to 3; each locked placeholder starts shown and each
			// unlocked button starts hidden.
			locks.lockedBtn = new GameObject[4];
			locks.unlockedBtn = new GameObject[4];
			for (int level = 2; level <= 5; level++) {
				locks.lockedBtn[level - 2] = Shown (new GameObject ("lockedBtn" + level));
				locks.unlockedBtn[level - 2] = Button ("btnLvl" + level, select);
				locks.unlockedBtn[level - 2].SetActive (false);
			}
			break;
		default:
			// Any other scene name, such as HandballLvl1, builds a level.
			BuildLevel ();
			break;
		}
	}

	static void BuildLevel ()
	{
		var thrower = Script<BallThrowerScript> ("player");
		player = thrower.gameObject;
		thrower.Ball = new GameObject ("Ball") { tag = "Ball" };
		Engine.Objects.Remove (thrower.Ball); // a prefab: an asset, not a live object of the scene
		thrower.Ball.AddComponent<Rigidbody> ();
		thrower.Ball.AddComponent<Collider> ();
		thrower.Ball.AddComponent<AudioSource> ();
		thrower.Ball.AddComponent<BallSoundScript> ();
		thrower.LBone = new GameObject ("LBone");
		thrower.RBone = new GameObject ("RBone");
		thrower.anim = player.AddComponent<Animator> ();
		thrower.audWhoosh = Sound ("audWhoosh");
		// Added to the UI and shown, so it heads a level's view and swipes are accepted.
		thrower.SwipeDetector = Shown (new GameObject ("SwipeDetector"));

		var buttonScript = Script<ButtonScript> ();
		buttonScript.audTap = Sound ("audTap");
		var round = Script<TargetScript> ("target");
		target = round.gameObject;
		round.imgTimer = new GameObject ("imgTimer").AddComponent<Image> ();
		round.txtTimer = Text ("txtTimer");
		round.txtHit = Text ("txtHit");
		round.txtScore = Text ("txtScore");
		round.txtBestScore = Text ("txtBestScore");
		round.audHit = Sound ("audHit");
		round.audTimesup = Sound ("audTimesup");
		round.anim = target.AddComponent<Animator> ();
		round.pnlPause = Panel ("pnlPause");
		Button ("btnResume", round, null, round.pnlPause);
		// A btnMenu is made for each panel; click picks whichever one sits under the panel that is
		// shown.
		Button ("btnMenu", buttonScript, null, round.pnlPause);
		round.pnlGameOver = Panel ("pnlGameOver");
		Button ("btnReplay", buttonScript, null, round.pnlGameOver);
		Button ("btnMenu", buttonScript, null, round.pnlGameOver);
		Button ("btnIAP", buttonScript, null, round.pnlGameOver);
		round.pnlLvlCleared = Panel ("pnlLvlCleared");
		Button ("btnNextLvl", buttonScript, null, round.pnlLvlCleared);
		Button ("btnReplay", buttonScript, null, round.pnlLvlCleared);
		Button ("btnMenu", buttonScript, null, round.pnlLvlCleared);
		// Not UI; it is only the object that a wall collision reports.
		wall = new GameObject ("wall") { tag = "Wall" };
	}

	static T Script<T> (string name = null) where T : MonoBehaviour, new()
	{
		// The object takes the script type's name unless given one, e.g. BillingScript, which the
		// tests look up by that name.
		return new GameObject (name ?? typeof(T).Name).AddComponent<T> ();
	}

	static AudioSource Sound (string name)
	{
		return new GameObject (name).AddComponent<AudioSource> ();
	}

	static Text Text (string name)
	{
		var text = new GameObject (name).AddComponent<Text> ();
		// Added to the list so Show prints it.
		texts.Add (text);
		return text;
	}

	static GameObject Shown (GameObject part)
	{
		ui.Add (part);
		return part;
	}

	static GameObject Panel (string name)
	{
		var panel = Shown (new GameObject (name));
		// Panels start hidden, and their buttons are hidden with them through the parent.
		panel.SetActive (false);
		return panel;
	}

	/// <summary>A button that calls one script method, its own name unless another is given.</summary>
	static GameObject Button (string name, MonoBehaviour script, string method = null, GameObject panel = null)
	{
		var button = Shown (new GameObject (name));
		// Without a panel the button has no parent; with one, its activeInHierarchy follows the
		// panel.
		button.transform.parent = panel?.transform;
		// Keyed by the new object, so a button with the same name adds an entry rather than
		// replacing one.
		buttons[button] = (script.gameObject, method ?? name);
		return button;
	}
}
