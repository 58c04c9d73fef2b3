/*
 * The player: does the engine's part for the game's scripts and no more. It builds the scenes
 * "splash" and "gamescreen" in code, runs the frame loop as the engine does (Awake on load, Start
 * before an object's first Update, then Update and OnGUI for active objects, 1/60 s a frame) and takes
 * typed commands on standard input, one a line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player
{
	public string level;
	public bool quit;
	/// <summary>
	/// Holds the scripts that have had Start since the last LoadLevel. A script gets Start in the
	/// first frame it is active, and never again while the scene lasts.
	/// </summary>
	HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	/// <summary>
	/// Holds the touches for the frame after the current one. A touch command's Began phase
	/// therefore lasts one frame and its Ended phase the next.
	/// </summary>
	Touch[] nextTouches = new Touch[0];
	/// <summary>
	/// Set only by BuildGameScreen. In every frame it is passed as the collision to each active
	/// charaScript.
	/// </summary>
	GameObject ground;

	/// <summary>
	/// An exception from one command prints its message, and the loop goes on to the next line. The
	/// loop ends on quit or at the end of input.
	/// </summary>
	public static void Main() {
		Player player = new Player();
		player.LoadLevel("splash");
		string line;
		while (!player.quit && (line = Console.ReadLine()) != null) {
			try { player.Do(line); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
	}

	/// <summary>
	/// Awake runs only after the whole scene is built, so each script can reach every object.
	/// Scripts that are inactive here get no Awake at all, since Frame only calls Start. Any name
	/// other than splash builds the game screen.
	/// </summary>
	public void LoadLevel(string name) {
		Console.WriteLine("Loading level " + name);
		level = name;
		GameObject.all.Clear();
		started.Clear();
		if (name == "splash") BuildSplash();
		else BuildGameScreen();
		foreach (MonoBehaviour script in Scripts()) if (script.active) Call(script, "Awake");
	}

	void BuildSplash() {
		GameObject logo = new GameObject("logo");
		logo.AddComponent<Renderer>().isVisible = true;
		GameObject light = new GameObject("light");
		light.AddComponent<Light>();
		light.AddComponent<SplashScript>().logo = logo;
	}

	void BuildGameScreen() {
		GameObject camera = Make("Main Camera", null, new Vector3(0, 5, -20), "MainCamera");
		camera.AddComponent<Camera>();
		cameraScript game = camera.AddComponent<cameraScript>();
		camera.AddComponent<MainScript>();
		game.bgm_sound = camera.AddComponent<AudioSource>();
		game.whistle_sound = camera.AddComponent<AudioSource>();
		game.applause_sound = camera.AddComponent<AudioSource>();
		// With side -1 the striker stands at x -3 and the back at -8; side 1 gives 3 and 8.
		game.group_1 = MakeTeam("group_1", "player 1", -1);
		game.group_2 = MakeTeam("group_2", "player 2", 1);
		GameObject ball = Make("ball", null, new Vector3(0, 5, 0), "ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<ballScript>();
		game.ball = ball.transform;
		Make("goal_home", null, new Vector3(-12, 2, 0)).AddComponent<triggerScript>();
		Make("goal_away", null, new Vector3(12, 2, 0)).AddComponent<triggerScript>().isAway = true;
		ground = Make("ground", null, Vector3.zero);
	}

	// side -1 plays on the left facing right, 1 on the right turned to face left.
	GameObject MakeTeam(string name, string tag, int side) {
		GameObject group = Make(name, null, Vector3.zero);
		teamController team = group.AddComponent<teamController>();
		team.striker = MakePlayer("striker", group.transform, tag, side * 3);
		team.back = MakePlayer("back", group.transform, tag, side * 8);
		return group;
	}

	GameObject MakePlayer(string name, Transform group, string tag, float x) {
		GameObject player = Make(name, group, new Vector3(x, 1, 0), tag);
		player.transform.localEulerAngles = new Vector3(0, x < 0 ? 0 : 180, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		Make("head", player.transform, new Vector3(0, 1, 0)).layer = 8;
		Make("body", player.transform, Vector3.zero);
		Make("left_arm", player.transform, new Vector3(-0.4f, 0, 0));
		Make("right_arm", player.transform, new Vector3(0.4f, 0, 0));
		Make("left_leg", player.transform, new Vector3(-0.2f, -0.6f, 0), "leg");
		// The right leg has its own rigidbody and a lower part also named right_leg. The path
		// right_leg reaches the upper part, and right_leg/right_leg the lower one.
		GameObject leg = Make("right_leg", player.transform, new Vector3(0.2f, -0.6f, 0), "leg");
		leg.AddComponent<Rigidbody>();
		Make("right_leg", leg.transform, new Vector3(0, -0.4f, 0), "leg");
		Make("checker", player.transform, Vector3.zero);
		player.AddComponent<charaScript>();
		return player;
	}

	/// <summary>
	/// Every made object gets a Renderer, so its renderer is never null. The parent is set before
	/// localPosition, so the position is taken relative to that parent.
	/// </summary>
	GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged") {
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.AddComponent<Renderer>();
		if (parent != null) made.transform.parent = parent;
		made.transform.localPosition = position;
		return made;
	}

	/// <summary>
	/// The script list is taken once, so objects made during the frame first run in the next one.
	/// The order is Start, ground contact, Update, OnGUI, then clearing the one-frame input, moving
	/// in the next touches, loading a requested level and latching quit.
	/// </summary>
	public void Frame() {
		Time.time += Time.deltaTime;
		List<MonoBehaviour> scripts = Scripts();
		foreach (MonoBehaviour script in scripts) if (script.active && started.Add(script)) Call(script, "Start");
		foreach (MonoBehaviour player in scripts.OfType<charaScript>())
			if (player.active) Call(player, "OnCollisionStay", new Collision { gameObject = ground });
		foreach (MonoBehaviour script in scripts) if (script.active) Call(script, "Update");
		// Cleared just before OnGUI, so after a frame the list holds only that frame's drawing,
		// which the screen command prints.
		GUI.drawn.Clear();
		foreach (MonoBehaviour script in scripts) if (script.active) Call(script, "OnGUI");

		Input.keyDown = Input.keyUp = null;
		Input.mouseDown = false;
		GUI.click = null;
		Input.touches = nextTouches;
		nextTouches = new Touch[0];
		// The level loads only after the frame ends, so the old scene finishes its frame first.
		// The new scene's Awake calls run at once, and its Start calls run in the next frame.
		if (Application.levelToLoad != null) {
			LoadLevel(Application.levelToLoad);
			Application.levelToLoad = null;
		}
		quit |= Application.quitting;
	}

	public void Do(string line) {
		// Words are split on single spaces. Extra words are ignored, and a missing one throws, so
		// Main prints the message. An empty or unknown command prints the help.
		string[] word = line.Trim().Split(' ');
		switch (word[0]) {
			case "frames":
				for (int i = int.Parse(word[1]); i > 0 && !quit; i--) Frame();
				break;
			case "key":
				// Takes two frames, one with the key down and one with it up. Only Space and
				// Escape parse, and the case must match.
				KeyCode key = Enum.Parse<KeyCode>(word[1]);
				Input.keyDown = key;
				Frame();
				Input.keyUp = key;
				Frame();
				break;
			case "click":
				GUI.click = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
				Input.mouseDown = true;
				Frame();
				break;
			case "touch":
				Vector2 point = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
				Input.touches = new[] { new Touch { position = point, phase = TouchPhase.Began } };
				nextTouches = new[] { new Touch { position = point, phase = TouchPhase.Ended } };
				Frame();
				break;
			case "goal":
				// Delivers OnTriggerEnter, with the ball's Collider, to every script on the named
				// goal, outside any frame.
				Send(Find("goal_" + word[1]), "OnTriggerEnter", Find("ball").GetComponent(typeof(Collider)));
				break;
			case "hit":
				// Each side gets OnCollisionEnter and then OnCollisionStay naming the other, also
				// without running a frame.
				Hit(Find(word[1]), Find(word[2]));
				Hit(Find(word[2]), Find(word[1]));
				break;
			case "screen":
				foreach (string drawn in GUI.drawn) Console.WriteLine(drawn);
				foreach (AudioSource source in GameObject.all.SelectMany(o => o.GetComponents(typeof(AudioSource))))
					if (source.isPlaying) Console.WriteLine($"playing {source.clip.name} on {source.gameObject.name}");
				break;
			case "quit":
				quit = true;
				break;
			default:
				Console.WriteLine("Commands: frames N, key Escape|Space, click X Y, touch X Y, goal home|away, hit A B, screen, quit");
				break;
		}
	}

	void Hit(GameObject a, GameObject b) {
		Send(a, "OnCollisionEnter", new Collision { gameObject = b });
		Send(a, "OnCollisionStay", new Collision { gameObject = b });
	}

	/// <summary>An object by its path of names from the scene's top, such as group_1/striker/right_leg.</summary>
	public GameObject Find(string path) {
		string[] names = path.Split('/');
		// Takes the first top-level object with that name. An unknown name at any step ends in a
		// NullReferenceException.
		Transform found = GameObject.all.Find(o => o.name == names[0] && o.transform.parent == null).transform;
		foreach (string name in names.Skip(1)) found = found.Find(name);
		return found.gameObject;
	}

	List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(o => o.GetComponents(typeof(MonoBehaviour))).Cast<MonoBehaviour>().ToList();

	void Send(GameObject target, string message, params object[] args) {
		foreach (MonoBehaviour script in target.GetComponents(typeof(MonoBehaviour))) Call(script, message, args);
	}

	/// <summary>
	/// GetMethod with a name finds only public methods, and a script without the method is skipped.
	/// An exception thrown inside the method arrives wrapped in a TargetInvocationException.
	/// </summary>
	static void Call(MonoBehaviour script, string message, params object[] args) =>
		script.GetType().GetMethod(message)?.Invoke(script, args);
}
