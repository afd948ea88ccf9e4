// The host's part: builds the "game" scene as the editor's scene would hold it, and plays it from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// One frame lasts 0.05 s of game time before Time.timeScale scales it, so "wait 5" runs
	/// Math.Round(5 / 0.05) = 100 frames.
	/// </summary>
	public const float Step = 1 / 20f;
	const string Usage = "commands: wait S, stick X Y, key escape, click NAME, show";

	public static void Main(string[] args)
	{
		// The optional arguments give the maze's cells and diamonds, 20 and 5 when missing; a
		// non-number there throws from int.Parse before any scene is built.
		Start(args.Length > 0 ? int.Parse(args[0]) : 20, args.Length > 1 ? int.Parse(args[1]) : 5);
		Console.WriteLine(Drawn());
		string line;
		// Reading stops at the end of input, or once Engine.ended is set by a quit or by loading a
		// scene name that has no builder in Engine.scenes.
		while (Engine.ended == null && (line = Console.ReadLine()) != null)
		{
			// A command with a missing word, a bad number or an unknown key name prints the usage
			// and the loop goes on; any other exception ends the program.
			try
			{
				Console.WriteLine(Do(line));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
			}
		}
		if (Engine.ended != null)
			Console.WriteLine("the run ends: " + Engine.ended);
	}

	// Loads "game" with the maze's size and diamonds, and runs its first frame.
	public static void Start(int cells, int diamonds)
	{
		// The builder is stored as a closure, so a later load of "game" from a script rebuilds it
		// with the same size and diamonds.
		Engine.scenes["game"] = () => Build(cells, diamonds);
		// The stick and finger are let go first, so a hold from an earlier run doesn't move the
		// new player.
		EasyJoystick.finger = new Vector2(0, 0);
		Input.finger = false;
		Engine.Load("game");
		// One frame runs each script's Start and an OnGUI pass, so Drawn has a screen to show
		// straight away.
		Engine.Frame(Step);
	}

	/// <summary>
	/// Objects join GameObject.scene in the order made, which is the order Engine.Run sends them
	/// messages, so each frame the joystick's scripts run before the controller's and the player's.
	/// </summary>
	static void Build(int cells, int diamonds)
	{
		var joystick = new GameObject("Joystick");
		joystick.AddComponent<EasyJoystick>();
		new GameObject("EasyTouch").AddComponent<EasyTouch>();

		var controller = new GameObject("GameController") { tag = "gamecontroller" };
		controller.AddComponent<AudioSource>();
		var game = Add<Game_Controller>(controller, joystick);
		Add<Pause_Script>(controller, joystick);
		Add<Exit_Script>(controller);
		Add<Reload_Script>(controller);

		var music = new GameObject("SoundControl").AddComponent<AudioSource>();
		music.clip = new AudioClip("music");
		music.Play();
		var steps = new GameObject("MovingSounds");
		steps.AddComponent<AudioSource>();
		Add<Sound_Control>(steps);

		var player = new GameObject("Player1") { tag = "player" };
		player.AddComponent<AudioSource>();
		Add<PlayerControl>(player);
		player.AddComponent<Collider>();

		// Pickups sit one unit apart on z from 1 to cells - 1, beyond the 0.5 contact range, so a
		// player at a whole z touches just one; with 20 and 5, diamonds are at z 1..5 and coins at
		// z 6..19.
		for (int z = 1; z < cells; z++)
		{
			var pickup = new GameObject(z <= diamonds ? "Diamond" : "Coin") { tag = z <= diamonds ? "diamond" : "coin" };
			pickup.transform.position = new Vector3(0, 0, z);
			pickup.AddComponent<Collider>();
		}

		var wall = new GameObject("Wall");
		wall.AddComponent<Renderer>();
		Add<Wall_Control>(wall);
		var finish = new GameObject("Finish") { tag = "finish" };
		finish.AddComponent<Collider>();
		// Resources.Add takes these out of the scene, so they get no messages and Find misses
		// them; Instantiate copies each one's components, so wall clones keep Wall_Control and
		// finish clones keep their Collider.
		foreach (var prefab in new[] { wall, new GameObject("Floor"), new GameObject("CubeCollider2"), finish, new GameObject("Fireworks"), new GameObject("Fireworks2") })
			Resources.Add(prefab);

		// Build runs inside Engine.Load before Wake, so these values are set before any Awake or
		// Start.
		game.setMazeSize(cells);
		game.setTotalDiamond(diamonds);
	}

	// Adds a script with its inspector fields set: the joystick, or a blank asset named after the field.
	static T Add<T>(GameObject owner, GameObject joystick = null) where T : Component, new()
	{
		var script = owner.AddComponent<T>();
		// Each public field declared on T itself gets a value: GameObject fields the joystick
		// (null if none is passed), GUIStyle fields a style named after the field, and any other
		// type its one-string constructor given the field name, so Exit_Script's exitYes becomes a
		// Texture named exitYes and draws as "button exitYes".
		foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			field.SetValue(script, field.FieldType == typeof(GameObject) ? joystick
				: field.FieldType == typeof(GUIStyle) ? new GUIStyle { name = field.Name }
				: Activator.CreateInstance(field.FieldType, field.Name));
		return script;
	}

	public static string Do(string command)
	{
		// Runs of spaces are dropped; a blank line has no first word and falls through to the
		// usage.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "wait":
				// Frames stop early if the run ends; "wait 0.2" is 4 frames, and a zero or
				// negative wait runs none.
				for (int n = (int)Math.Round(Number(words[1]) / Step); n > 0 && Engine.ended == null; n--)
					Engine.Frame(Step);
				return Drawn();
			case "stick":
				EasyJoystick.finger = new Vector2(Number(words[1]), Number(words[2]));
				// Input.finger follows the stick, so mouse-button checks see a held finger only
				// while the stick is off centre.
				Input.finger = EasyJoystick.finger.x != 0 || EasyJoystick.finger.y != 0;
				return "stick at " + words[1] + " " + words[2];
			case "key":
				// Parsed ignoring case, so "escape" names KeyCode.Escape; the key is held for
				// exactly one frame.
				Input.held = Enum.Parse<KeyCode>(words[1], true);
				Engine.Frame(Step);
				Input.held = null;
				return Drawn();
			case "click":
				// A button is found by the texture it drew in the last frame; the tap goes at its
				// centre, and the next frame's extra OnGUI pass turns it into a press.
				int i = GUI.drawn.FindIndex(item => item.what == "button " + words[1]);
				if (i < 0)
					return "no button " + words[1] + "; buttons: " + string.Join(", ", GUI.drawn.Where(item => item.what.StartsWith("button ")).Select(item => item.what.Substring(7)));
				GUI.tap = GUI.drawn[i].rect.center;
				Engine.Frame(Step);
				return Drawn();
			case "show":
				// Prefabs held by Resources are out of the scene, so they are not listed.
				return string.Join("\n", GameObject.scene.Select(Describe));
		}
		return Usage;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// The screen: each item drawn in the last frame, once.
	public static string Drawn() =>
		string.Format(CultureInfo.InvariantCulture, "-- screen at {0:0.00} s\n", Time.timeSinceLevelLoad) + string.Join("\n", GUI.drawn.Select(item => item.what + " " + item.style + " " + item.color));

	/// <summary>
	/// One line per object: name, tag, position, yaw to whole degrees and active state, then
	/// material and audio state where those components exist.
	/// </summary>
	static string Describe(GameObject o)
	{
		var audio = o.GetComponent<AudioSource>();
		var renderer = o.GetComponent<Renderer>();
		return string.Format(CultureInfo.InvariantCulture, "{0} [{1}] at {2} yaw {3:0} {4}{5}{6}", o.name, o.tag, o.transform.position,
			o.transform.rotation.eulerAngles.y, o.activeSelf ? "active" : "inactive",
			renderer == null ? "" : " material " + renderer.material,
			audio == null ? "" : " volume " + audio.volume + " clip " + audio.clip + (audio.isPlaying ? " playing" : " stopped"));
	}
}
