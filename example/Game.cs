// The start: it does the engine player's part for the scripts in src/ on the stand-in engine in
// stubs/UnityEngine. It registers the assets and the two scenes, loads the menu, then runs frames from
// lines on standard input, "N [KEY ...] [click X Y]", and prints what a player would see after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// All state is static and lasts for the whole process: Setup fills the asset registry and the
/// scene table once, while Start, Step and Report can be called again and again from Main or from
/// another host.
/// </summary>
public static class Game {
	/// <summary>
	/// ready makes Setup register assets and scenes only once; quit is set by the
	/// Application.quitting handler and ends both the input loop in Main and the frame loop in
	/// Step.
	/// </summary>
	static bool ready, quit;
	/// <summary>
	/// The patrol marker prefab, taken out of the scene and reachable only through the enemy's
	/// MoveTo field.
	/// </summary>
	static GameObject marker;
	/// <summary>
	/// Plain 1x1 textures named Red and Grey, handed to EnemySound and Inventory when the world is
	/// built.
	/// </summary>
	static Texture2D red, grey;

	/// <summary>
	/// Prints the menu's first frame, then a report after every line that runs frames; a line that
	/// fails to parse prints a usage hint, and the loop goes on with the next line.
	/// </summary>
	public static void Main () {
		Start();
		Console.Write(Report());
		string line;
		// The quit check comes first, so once a script quits no further line is read.
		while (!quit && (line = Console.ReadLine()) != null) {
			try {
				if (Step(line))
					Console.Write(Report());
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				// FormatException comes from a bad number, ArgumentException from an unknown key
				// name, and IndexOutOfRangeException from "click" without both coordinates.
				Console.WriteLine("? a line is: N [KEY ...] [click X Y], keys W A S D LeftShift LeftControl C E Escape");
			}
		}
	}

	// Loads the menu and shows its first frame, as the player does at launch.
	public static void Start () {
		// Setup must come before Boot, since Boot loads scene 0 from the builders that Setup
		// registered.
		Setup();
		// Cleared so that a later Start, after a quit, runs frames again.
		quit = false;
		Engine.Boot(0);
		// One empty frame runs the menu's Start, Update and OnGUI, so the first report already
		// lists the menu's GUI.
		Engine.RunFrame(new KeyCode[0], null);
	}

	// Runs N frames holding the keys; "click X Y" presses and releases the left mouse button on the
	// first frame at pixel X,Y from the top left. False for a blank line or a comment.
	public static bool Step (string line) {
		// Everything after '#' is dropped and runs of spaces collapse, so "3 W click 100 50 #
		// walk" gives the words 3, W, click, 100, 50, and "# note" gives none.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return false;
		// A count of zero or less runs no frame but still returns true, so the unchanged state is
		// reported again.
		int frames = int.Parse(words[0]);
		var keys = new List<KeyCode>();
		Vector3? click = null;
		for (int i = 1; i < words.Length; i++) {
			if (words[i] == "click") {
				// Input rows count down from the top, while the engine's mouse y counts up from
				// the bottom, so "click 100 50" becomes (100, Screen.height - 50, 0).
				click = new Vector3(float.Parse(words[i + 1]), Screen.height - float.Parse(words[i + 2]), 0);
				// Skips the two coordinates just read.
				i += 2;
			} else {
				// Enum.Parse<KeyCode> is case-sensitive here, so "w" fails where "W" works.
				keys.Add(Enum.Parse<KeyCode>(words[i]));
			}
		}
		// The same keys are held on every frame, but only the first frame gets the click, which
		// gives a single press and release; a quit partway through stops the remaining frames.
		for (int f = 0; f < frames && !quit; f++)
			Engine.RunFrame(keys, f == 0 ? click : null);
		return true;
	}

	public static string Report () {
		// Time.time is shown with two decimals; because Setup sets the invariant culture, the
		// decimal point prints as '.'.
		var text = new StringBuilder($"time {Time.time:0.00} s, scene {Engine.sceneIndex}, timeScale {Time.timeScale}\n");
		// GUI.drawn holds only what OnGUI drew on the last frame, since RunFrame clears it just
		// before calling OnGUI.
		foreach (string drawn in GUI.drawn)
			text.Append("  gui ").AppendLine(drawn);
		// Objects with the same name share one line, in order of first appearance, and only the
		// first of them is described; three objects named Fire(Clone) print as "Fire(Clone) x3"
		// followed by the first one's state.
		foreach (var same in Engine.objects.GroupBy(o => o.name))
			text.Append(same.Count() > 1 ? $"{same.Key} x{same.Count()} " : same.Key + " ").AppendLine(Describe(same.First()));
		return text.ToString();
	}

	static string Describe (GameObject go) {
		// Position comes first; each later entry is added only when it has something to show.
		var seen = new List<string> { go.transform.position.ToString() };
		Vector3 f = go.transform.forward;
		// Yaw is shown only when the rotation differs from identity and forward is not near
		// vertical (its horizontal part squared is above 0.01); Atan2(x, z) measures from +z
		// toward +x, so a forward of (1, 0, 0) prints yaw 90 and (0, 0, -1) prints yaw 180.
		if (go.transform.rotation.w < 0.99999f && f.x * f.x + f.z * f.z > 0.01f)
			seen.Add($"yaw {Math.Atan2(f.x, f.z) * 180 / Math.PI:0}");
		// spotAngle prints with at most one decimal, so 30 prints as 30 and 22.5 as 22.5.
		if (go.GetComponent<Light>() is Light light)
			seen.Add($"light {light.spotAngle:0.#} " + (light.enabled ? "on" : "off"));
		// Renderers and colliders are mentioned only when switched off, and sound only while it is
		// playing.
		if (go.GetComponent<Renderer>() is Renderer r && !r.enabled)
			seen.Add("renderer off");
		if (go.GetComponent<Collider>() is Collider c && !c.enabled)
			seen.Add("collider off");
		if (go.GetComponent<AudioSource>() is AudioSource sound && sound.isPlaying)
			seen.Add("sound playing");
		if (go.GetComponent<MoveTo>() is MoveTo move)
			seen.Add("state " + move.StateName);
		// A null or empty Loudness is left out.
		if (go.GetComponent<MakePing>() is MakePing ping && !string.IsNullOrEmpty(ping.Loudness))
			seen.Add("Loudness " + ping.Loudness);
		if (go.GetComponent<Animator>() is Animator animator)
			seen.Add("Move " + animator.GetBool("Move"));
		// Each item prints as its Name and Amount, comma-separated, in inventory order.
		if (go.GetComponent<Inventory>() is Inventory inventory)
			seen.Add(string.Join(", ", inventory.inv.Select(item => item.Name + " " + item.Amount)));
		return string.Join(" ", seen);
	}

	// Registers the assets, once, and the two scenes.
	static void Setup () {
		// Set on every call, before the once-only check, so float.Parse of click coordinates and
		// the report's numbers use '.' whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Everything below runs once; a second pass would subscribe the quitting handler again and
		// build every prefab again.
		if (ready)
			return;
		ready = true;
		Application.quitting += () => quit = true;
		// Each icon is a 1x1 texture named after its item, registered under paths such as
		// "Icons/Stick".
		foreach (string icon in new[] { "Stick", "Vine", "Rock", "Log", "Grass", "Fire", "Bridge", "Slingshot" })
			Resources.Register("Icons/" + icon, new Texture2D(1, 1) { name = icon });
		red = new Texture2D(1, 1) { name = "Red" };
		grey = new Texture2D(1, 1) { name = "Grey" };
		// Registering a GameObject takes it out of the scene, so prefabs never update and are seen
		// only through Resources.Load.
		Resources.Register("Prefab/Fire", new GameObject("Fire"));
		// Each size gets its own set of prefabs: a Pulse, four coloured lights and an enemy
		// trigger, under paths such as "Prefab/Medium/Pulse", "Prefab/Medium/Red" and
		// "Prefab/Medium/Trigger_Medium_Enemy".
		foreach (string size in new[] { "Small", "Medium", "Large" }) {
			GameObject pulse = new GameObject("Pulse");
			// Tick sets, through reflection, the field named by the size in lower case (small,
			// medium or large); on a script without that field, GetField gives null and the
			// SetValue call throws.
			Tick(pulse.AddComponent<PulseLife>(), size);
			// The Ring child must be attached before the Pulse is registered, because Engine.Asset
			// takes out only the children the object has at that moment.
			Make("Ring", pulse.transform, 0, 0, 0).AddComponent<Renderer>();
			Resources.Register("Prefab/" + size + "/Pulse", pulse);
			foreach (string color in new[] { "Red", "Yellow", "Blue", "Green" }) {
				GameObject fade = new GameObject(color);
				fade.AddComponent<Light>();
				Tick(fade.AddComponent<FadeLight>(), size);
				Resources.Register("Prefab/" + size + "/" + color, fade);
			}
			// Because the name repeats the size, the path does too, e.g.
			// "Prefab/Small/Trigger_Small_Enemy"; Ping ticks the size, and E is set on the script
			// it returns.
			GameObject enemyPing = new GameObject("Trigger_" + size + "_Enemy");
			Ping(enemyPing, size, 1).E = true;
			Resources.Register("Prefab/" + size + "/" + enemyPing.name, enemyPing);
		}
		GameObject playerPing = new GameObject("Trigger_Large_PlayerPing");
		// The tag is set before registration and travels with each copy, since Instantiate copies
		// tag and layer.
		playerPing.tag = "Mark";
		// There is only a Large player ping, and its sound lasts two seconds.
		Ping(playerPing, "Large", 2).P = true;
		Resources.Register("Prefab/Large/Trigger_Large_PlayerPing", playerPing);
		// The marker is taken out of the scene without a Resources path, so scripts reach it only
		// through MoveTo.markerPrefab.
		marker = Engine.Asset(new GameObject("Marker"));

		// Scene builders run after the old scene's objects are removed, and the engine then calls
		// Awake on each new root and its children; scene 0 holds only the menu, with three empty
		// styles.
		Engine.RegisterScene(0, () => {
			Menu menu = new GameObject("Menu").AddComponent<Menu>();
			menu.bg = new GUIStyle();
			menu.but1 = new GUIStyle();
			menu.but2 = new GUIStyle();
		});
		// World runs afresh on each load of scene 1, so every object and field below starts over.
		Engine.RegisterScene(1, World);
	}

	// The game: floor at y = 0, x to the right and z up the screen.
	static void World () {
		// Starts at y = 1 so that a controller of height 2 stands with its feet on the floor at y
		// = 0, the lowest height Move allows.
		GameObject player = Make("Player", null, 0, 1, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		// The texture is in place before Awake runs, since Load calls Awake only after the whole
		// builder returns.
		player.AddComponent<Inventory>().grey = grey;
		player.AddComponent<Movement>();
		// The Animator sits on the Monk child, so its Move bool is printed on the Monk's line.
		Make("Monk", player.transform, 0, 1, 0).AddComponent<Animator>();
		// The player's noise maker is a child with a one-second sound and a light child,
		// PlayerLight, which the script also holds in mp.PlayerLight.
		GameObject noise = Make("MakePing", player.transform, 0, 1, 0);
		MakePing mp = noise.AddComponent<MakePing>();
		mp.MP = mp.medium = true;
		noise.AddComponent<AudioSource>().clip = Clip(1);
		mp.PlayerLight = Make("PlayerLight", noise.transform, 0, 1, 0);
		mp.PlayerLight.AddComponent<Light>();
		Make("World", null, 0, 0, 0);

		// It looks straight down from y = 20; with orthographicSize 15, the screen's height spans
		// 30 units of z, from z = -15 at the bottom to 15 at the top, and the screen's centre maps
		// to (0, 0) on the floor.
		GameObject camera = Make("Camera", null, 0, 20, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 15;
		// 1 << 8 is 256, the mask for layer 8 alone, which is the floor's layer, so clicks land on
		// the floor.
		camera.AddComponent<MouseClick>().layer = 1 << 8;
		GameObject floor = Make("Floor", null, 0, -0.1f, 0);
		floor.layer = 8;
		// Centred at y = -0.1 with height 0.2, the box's top is at y = 0, so a click ray from y =
		// 20 hits it after 20 units; the 60 by 60 size covers x and z from -30 to 30.
		floor.AddComponent<BoxCollider>().size = new Vector3(60, 0.2f, 60);

		// Pile i sits at z = 3 + 2i on the line x = 0 and gets ID i: Sticks at z 3 with 6, Rocks
		// at z 7 with 10, Grass at z 11 with 1.
		string[] piles = { "Sticks", "Vines", "Rocks", "Logs", "Grass" };
		int[] amounts = { 6, 6, 10, 2, 1 };
		for (int i = 0; i < piles.Length; i++) {
			PickUps pile = Make(piles[i], null, 0, 0, 3 + 2 * i).AddComponent<PickUps>();
			pile.ID = i;
			pile.amount = amounts[i];
		}

		GameObject bridgeWall = Make("BridgeWall", null, -6, 1, 0);
		Bridge bridge = bridgeWall.AddComponent<Bridge>();
		bridge.bridgeParts = new[] { Make("Plank1", bridgeWall.transform, -6.5f, 0, 0), Make("Plank2", bridgeWall.transform, -5.5f, 0, 0) };
		foreach (GameObject part in bridge.bridgeParts)
			part.AddComponent<Renderer>().enabled = false;
		bridge.wall = new[] { Make("Wall", bridgeWall.transform, -6, 1, 0) };
		bridge.wall[0].AddComponent<BoxCollider>().size = new Vector3(1, 2, 4);

		GameObject enemy = Make("Enemy", null, 12, 1, 0);
		// In the stub engine, the agent walks straight toward its destination at 3.5 units per
		// second of scaled time, without a navmesh.
		enemy.AddComponent<NavMeshAgent>().speed = 3.5f;
		MoveTo moveTo = enemy.AddComponent<MoveTo>();
		moveTo.speed = 5;
		// Two waypoints 12 units apart on the line x = 12, at z = 6 and z = -6, both at the
		// enemy's height.
		moveTo.waypoints = new[] { Make("Waypoint1", null, 12, 1, 6).transform, Make("Waypoint2", null, 12, 1, -6).transform };
		moveTo.markerPrefab = marker;
		EnemySound hearing = enemy.AddComponent<EnemySound>();
		hearing.med = true;
		hearing.me = enemy;
		hearing.Red = red;
		enemy.AddComponent<AudioSource>().clip = Clip(1);
		// A trigger sphere of radius 1.5 at the enemy's centre; the player's controller, radius
		// 0.5, overlaps it once the horizontal distance between them is 2 or less at the same
		// height, and then the scripts on both objects get OnTriggerEnter.
		SphereCollider reach = enemy.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 1.5f;
		Ping(Make("Message", enemy.transform, 12, 1, 0), "Medium", 1).M = true;

		GameObject scroll = Make("Scroll", null, 0, 1, -12);
		// With a radius of 1, this trigger meets the player's controller once they are within 1.5
		// units of each other horizontally.
		scroll.AddComponent<Trigger>();
		scroll.AddComponent<AudioSource>().clip = Clip(1);
		SphereCollider touch = scroll.AddComponent<SphereCollider>();
		touch.isTrigger = true;
		touch.radius = 1;
		scroll.AddComponent<RotateScroll>().rotationSpeed = 90;
		// The Beacon stands alone at (6, 0, -6), with a Small ping and a one-second sound.
		Ping(Make("Beacon", null, 6, 0, -6), "Small", 1).W = true;
		Make("Halo", null, 0, 0, 0).AddComponent<Follow>().offY = -1;
		Make("Pause", null, 0, 0, 0).AddComponent<Pause>().but2 = new GUIStyle();
	}

	/// <summary>
	/// The position is set before the parent is attached; a null parent leaves the object at the
	/// root, where Load calls Awake on it.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent;
		return go;
	}

	// A MakePing with its size ticked, a sound of that many seconds and a light.
	static MakePing Ping (GameObject go, string size, int seconds) {
		MakePing ping = go.AddComponent<MakePing>();
		Tick(ping, size);
		go.AddComponent<AudioSource>().clip = Clip(seconds);
		go.AddComponent<Light>();
		// The caller sets the role flag on the script returned here, such as E, P, M or W.
		return ping;
	}

	/// <summary>
	/// The clip has 44100 samples for each second, so Clip(2) holds 88200 samples and its length
	/// comes out at 2 seconds.
	/// </summary>
	static AudioClip Clip (int seconds) => AudioClip.Create("Sound", 44100 * seconds, 1, 44100, false);

	// Ticks the small, medium or large flag of a script.
	static void Tick (object script, string size) => script.GetType().GetField(size.ToLower()).SetValue(script, true);
}
