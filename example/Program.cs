// The host's part of the engine stand-in, and the way to start and play the game: it builds the
// scenes that Unity's editor would hold from the game's own scripts, runs frames, and reads one
// command a line from standard input in place of the touchscreen, the keys and the physics.
// Art, sounds and animations are blank placeholders with names.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// One row per level, chosen in BuildLevel by Application.loadedLevel - 1, so level_1 (index 1
	/// in Engine.levels) takes row 0. The row holds the player's tag, the tag of the three ground
	/// pieces and the tag of the two level background strips.
	/// </summary>
	static readonly string[][] levelTags = {
		new[] { "OnGround", "path_g", "bg_ground" },
		new[] { "OnWater", "path_w", "bg_w_0" },
		new[] { "OnDesert", "path_d", "bg_desert" },
	};
	/// <summary>
	/// Next free element column. Build sets it back to 0 for each scene, and each Element call
	/// takes the next 80-pixel column, so no two elements of a scene overlap.
	/// </summary>
	static int slot;
	static AudioSource music;

	/// <summary>
	/// The scene list fixes the indices that Application.loadedLevel reports: main is 0 and level_n
	/// is n. One frame runs before the first screen so that every script has had Start and one
	/// Update. Reading stops at end of input or once the game quits, and no screen is printed after
	/// quitting.
	/// </summary>
	public static void Main() {
		Engine.levels = new[] { "main", "level_1", "level_2", "level_3" };
		Engine.build = Build;
		Engine.quit = false;
		Engine.Load("main");
		Frames(1);
		Show();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			if(!Engine.quit) Show();
		}
	}

	static void Run(string[] words) {
		// An empty or unknown command runs no frame, and the unchanged screen is printed again.
		switch(words.Length == 0 ? "" : words[0]){
			case "tap":
				GUITexture t = GameObject.Find(words[1])?.guiTexture;
				// Find returns null for a missing or inactive element, which tests false, so the
				// tap is skipped. The press lands on the centre of the rectangle: slot 2 spans x
				// 160 to 240 and y 360 to 480, so it is pressed at (200, 420).
				if(t) Press(new Vector2(t.x + t.width / 2, t.y + t.height / 2));
				break;
			case "jump":
				// Every element starts at y 360, so a press at y 60 misses all of them and reaches
				// the game as a touch on open screen.
				Press(new Vector2(400, 60));
				break;
			case "key":
				// Only the KeyCode enum's names parse. The key is down for one frame, then a
				// second frame runs with no key.
				Input.pressed = Enum.Parse<KeyCode>(words[1]);
				Frames(1);
				Input.pressed = null;
				Frames(1);
				break;
			case "hit":
				Hit(words[1]);
				break;
			case "move":
				GameObject body = GameObject.Find("player");
				if(body) body.transform.position = new Vector3(Number(words[1]), Number(words[2]), body.transform.position.z);
				Frames(1);
				break;
			case "wait":
				// Seconds become whole frames of 1/32 s. For example, wait 1.5 runs 48 frames, and
				// wait 0.2 rounds 6.4 down to 6.
				Frames((int)Math.Round(Number(words[1]) / Engine.frameTime));
				break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Frames(int count) {
		for(int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	// A finger down for one frame, lifted on the next, then a frame for the game to act on it.
	static void Press(Vector2 at) {
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = at } };
		Frames(1);
		Input.touches[0].phase = TouchPhase.Ended;
		Frames(1);
		Input.touches = new Touch[0];
		Frames(1);
	}

	// The player meets the first active object with the tag, as the physics would report it.
	static void Hit(string tag) {
		Collider2D other = GameObject.FindWithTag(tag)?.collider2D;
		GameObject body = GameObject.Find("player");
		// A disabled collider on either side, as on a dead player, means no message, but the frame
		// still runs.
		if(other && other.enabled && body.collider2D.enabled){
			if(tag == "ground") body.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other });
			else body.SendMessage("OnTriggerEnter2D", other);
		}
		Frames(1);
	}

	static void Show() {
		string screen = "screen " + Application.loadedLevelName + ":";
		// Engine.objects keeps creation order, so elements print in the order the builders made
		// them. Items of hidden menus are inactive in the hierarchy and are left out.
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)){
			if(o.guiTexture) screen += " " + o.name + "=" + o.guiTexture.texture.name;
			if(o.guiText) screen += " " + o.name + "=" + o.guiText.text;
		}
		Console.WriteLine(screen + " music=" + music.volume);
	}

	static void Build(string scene) {
		slot = 0;
		// Load sets Application.loadedLevel before calling this builder, so the index is already
		// that of the scene being built.
		if(scene == "main") BuildMain();
		else BuildLevel(levelTags[Application.loadedLevel - 1]);
	}

	static void BuildMain() {
		music = new GameObject("Camera").AddComponent<AudioSource>();
		stats s = Stats(9);
		// Arguments are built before Menu reparents them, so columns follow call order: _sound 0,
		// _music 1, the level buttons 2 to 4, and the four main buttons 5 to 8. Texts take no
		// column.
		Menu(s, 4, "setting", Button("_sound", "sound_"), Button("_music", "music_"));
		Menu(s, 5, "statistics", Text("Ccoin"), Text("Cscore"), Text("Bcoin"), Text("Bscore"));
		Menu(s, 6, "levels", LevelButton(1), LevelButton(2), LevelButton(3));
		// Menus 4 to 8 fill stats.menues and 0 to 3 stay null. Menu hides every menu, and only the
		// main one is switched back on.
		Menu(s, 7, "main", Button("_play"), Button("_stats"), Button("_setting"), Button("_help")).SetActive(true);
		Menu(s, 8, "help");
		new GameObject("Loading").AddComponent<loading>();
	}

	static void BuildLevel(string[] tags) {
		GameObject view = new GameObject("GameCamera");
		view.transform.position = new Vector3(0, 0, -10);
		music = view.AddComponent<AudioSource>();
		stats s = Stats(4);
		// Menus 1 to 3 are filled and 0 stays null. Columns run _run 0, _main 1, _resume 2,
		// _replay 3, _main 4, _replay 5, _main 6, and later _pause 7.
		Menu(s, 1, "run_again", Button("_run"), Button("_main"), Text("Tkey"), Text("Tcoin"), Text("Tscore"));
		Menu(s, 2, "pause_menu", Button("_resume"), Button("_replay"), Button("_main"));
		Menu(s, 3, "game_over", Button("_replay"), Button("_main"), Text("Ccoin"), Text("Cscore"), Text("Bcoin"), Text("Bscore"));
		s.parrotsAnimations = new[] { Named<RuntimeAnimatorController>("parrot_0"), Named<RuntimeAnimatorController>("parrot_1"), Named<RuntimeAnimatorController>("parrot_2") };
		new GameObject("Loading").AddComponent<loading>();
		Button("_pause");
		Text("hcoin");
		Text("hscore");
		Text("hkey");

		GameObject body = Child("player", null, tags[0]);
		view.AddComponent<camera>().FocusTarget1 = body.transform;
		player p = body.AddComponent<player>();
		body.AddComponent<Animator>();
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<Collider2D>();
		body.AddComponent<AudioSource>();
		p.jump = Named<RuntimeAnimatorController>("jump");
		p.run = Named<RuntimeAnimatorController>("run");
		p.die = Named<RuntimeAnimatorController>("die");
		p.idle = Named<RuntimeAnimatorController>("idle");
		p.leafs = Child("leafs", body);
		p.sounds = "coin chilli gift key die jump jump2 parrot".Split(' ').Select(Named<AudioClip>).ToArray();

		// Three ground pieces at x 0, 300 and 600. Each gets the transforms of the other two as
		// reposeAt.
		s.ControlBgAndPath = Enumerable.Range(0, 3).Select(i => Piece(tags[1], 300 * i)).ToArray();
		foreach(GameObject piece in s.ControlBgAndPath){
			(piece.GetComponent("path_chain") as path_chain).reposeAt = s.ControlBgAndPath.Where(o => o != piece).Select(o => o.transform).ToArray();
		}
		s.BgControl = new[] { Strip(tags[2], 0), Strip(tags[2], 320), Strip("bg_0", 0) };

		GameObject spawn = new GameObject("spawnPoint");
		s.spawningAt = Enumerable.Range(0, 3).Select(i => Child("anchor", spawn, "Untagged", 100 * i, 20).transform).ToArray();
		Parrot(spawn);
		s.myParrot = Parrot(null);
		// This second parrot and its child leave Engine.objects, so Find, FindWithTag, Show and
		// Frame skip them. They are not destroyed, so Instantiate can still copy them.
		Engine.Unlist(s.myParrot, false);
	}

	static T Named<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	static GameObject Child(string name, GameObject parent, string tag = "Untagged", float x = 0, float y = 0) {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static stats Stats(int menus) {
		GameObject g = new GameObject("stats");
		g.AddComponent<AudioSource>();
		stats s = g.AddComponent<stats>();
		s.menues = new GameObject[menus];
		return s;
	}

	static GameObject Menu(stats s, int index, string name, params GameObject[] items) {
		GameObject menu = new GameObject(name);
		foreach(GameObject item in items) item.transform.parent = menu.transform;
		menu.SetActive(false);
		return s.menues[index] = menu;
	}

	// Every element has its own slot in the top quarter of the 800 x 480 screen.
	static GameObject Element(string name, string texture) {
		GameObject g = new GameObject(name);
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = Named<Texture2D>(texture);
		// Slot n starts at x 80 times n. Slot 3 spans x 240 to 320, and ten columns fill the
		// 800-pixel width.
		t.x = 80 * slot++;
		t.y = 360;
		t.width = 80;
		t.height = 120;
		return g;
	}

	static GameObject Button(string name, string tag = "Untagged") {
		GameObject g = Element(name, "normal");
		g.tag = tag;
		btn b = g.AddComponent<btn>();
		b.normal = g.guiTexture.texture;
		b.press = Named<Texture2D>("press");
		b.btn_sound = Named<AudioClip>("click");
		return g;
	}

	static GameObject LevelButton(int level) {
		GameObject g = Element("Level_" + level, "locked");
		load_levels l = g.AddComponent<load_levels>();
		l.level = level;
		l.locked = g.guiTexture.texture;
		l.unlocked = Named<Texture2D>("unlocked");
		l.pressed = Named<Texture2D>("pressed");
		l.click_sound = Named<AudioClip>("click");
		return g;
	}

	static GameObject Text(string tag) {
		GameObject g = Child(tag, null, tag);
		g.AddComponent<GUIText>();
		return g;
	}

	// A ground piece with its ground collider and one of each item on it.
	static GameObject Piece(string tag, float x) {
		GameObject piece = Child("path", null, tag, x, -20);
		piece.AddComponent<path_chain>().moveSpeed = -35;
		foreach(string item in new[] { "ground", "coin", "key", "gift", "chilli", "Finish" }){
			// Each item is named and tagged after itself, one per piece, so Hit with an item's tag
			// reaches the first active one in creation order.
			Child(item, piece, item, x, -20).AddComponent<Collider2D>();
		}
		return piece;
	}

	static GameObject Strip(string tag, float x) {
		GameObject strip = Child(tag, null, tag, x);
		strip.AddComponent<sprite_chain>().Gspeed = -20;
		return strip;
	}

	static GameObject Parrot(GameObject parent) {
		GameObject parrot = Child("parrotObject", parent, "parrot", 0, 20);
		parrot.AddComponent<Animator>();
		parrot.AddComponent<Collider2D>();
		Child("mainParrot", parrot);
		return parrot;
	}
}
