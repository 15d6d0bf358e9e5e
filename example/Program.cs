// The host: does the engine's part for the game's scripts. It builds the scenes in code, as the scene
// files would (blank placeholder textures stand for the art), runs frames of 1/60 s and takes the
// player's input as typed commands, one a line.
using System;
using System.Globalization;
using pumpkin.display;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Title sets this before it calls Camera, and Camera gives it to each buttonAndroid. Game
	/// builds no prefab of its own, so it works only after Title has run.
	/// </summary>
	static GameObject popupQuitPrefab;

	/// <summary>
	/// Each call makes a new 64 by 64 texture. Two calls with the same name therefore give two
	/// distinct objects, which is why Toggles keeps the "on" texture in a variable and uses it for
	/// both the starting texture and textureCaseOn.
	/// </summary>
	static Texture Tex(string name) => new Texture(name, 64, 64);

	static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		var g = new GameObject(name);
		// The parent is set before localPosition. Setting parent keeps the world position, and
		// localPosition then overwrites it, so x and y end up measured from the parent.
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	// A GUI element: position and size are viewport fractions.
	static GameObject Gui(string name, float x, float y, float w, float h, GameObject parent = null, Texture texture = null)
	{
		var g = Make(name, x, y, parent);
		// localScale carries the element's width and height. HitTest reads it as a rect centred on
		// the position, so zone_play at (0.5, 0.15) with size 0.2 by 0.08 covers x 0.4 to 0.6 and
		// y 0.11 to 0.19.
		g.transform.localScale = new Vector3(w, h, 1);
		g.AddComponent<GUITexture>().texture = texture ?? Tex(name);
		return g;
	}

	static void Camera(bool overlay)
	{
		var cam = new GameObject("Main Camera");
		cam.AddComponent<UnityEngine.Camera>();
		cam.AddComponent<buttonAndroid>().popquit = popupQuitPrefab;
		cam.AddComponent<switchScriptsCamera>();
		if (overlay)
			cam.AddComponent<MovieClipOverlayCameraBehaviour>();
	}

	static void Toggles(GameObject musicPrefab)
	{
		// Two toggles at x 0.05 and 0.15, both at y 0.92. Each switchSound gets matching on and
		// off textures and the same music prefab.
		foreach (var (name, x) in new[] { ("zone_music", 0.05f), ("zone_sfx", 0.15f) })
		{
			var on = Tex(name + "_on");
			var toggle = Gui(name, x, 0.92f, 0.08f, 0.08f, null, on).AddComponent<switchSound>();
			toggle.textureCaseOn = on;
			toggle.textureCaseOff = Tex(name + "_off");
			toggle.music = musicPrefab;
		}
	}

	static GameObject Music(string name)
	{
		var music = new GameObject(name);
		music.AddComponent<AudioSource>();
		music.AddComponent<scriptMusic>();
		return music;
	}

	public static void Title()
	{
		// Prefabs, outside the scene.
		popupQuitPrefab = Engine.Prefab(new GameObject("popupQuit"));
		popupQuitPrefab.AddComponent<popupQuit>();
		Gui("OUI", -0.1f, -0.1f, 0.08f, 0.08f, popupQuitPrefab);
		Gui("NON", 0.1f, -0.1f, 0.08f, 0.08f, popupQuitPrefab);
		Make("text_titre", 0, 0.1f, popupQuitPrefab).AddComponent<GUIText>();
		var musicPrefab = Engine.Prefab(Music("music"));
		var fb = Engine.Prefab(new GameObject("facebook_manager"));
		fb.AddComponent<facebook_manager>();
		// Registering it here is what lets Resources.Load("facebook_manager") return this prefab.
		Resources.prefabs["facebook_manager"] = fb;
		var tutoriel = Engine.Prefab(new GameObject("tutoriel"));
		var tuto = tutoriel.AddComponent<tuto>();
		tuto.imgTotal = new[] { Tex("page1"), Tex("page2"), Tex("page3") };
		tuto.img = Gui("img", 0, 0.1f, 0.4f, 0.3f, tutoriel, tuto.imgTotal[0]).guiTexture;
		tuto.btNext = Gui("next", 0.25f, -0.2f, 0.08f, 0.08f, tutoriel).guiTexture;
		tuto.btPrev = Gui("prev", -0.25f, -0.2f, 0.08f, 0.08f, tutoriel).guiTexture;
		tuto.btClose = Gui("close", 0.25f, 0.3f, 0.08f, 0.08f, tutoriel).guiTexture;
		var scores = Engine.Prefab(new GameObject("scores"));
		var share = Gui("btShare", 0, -0.1f, 0.1f, 0.08f, scores).AddComponent<postToFacebook>();
		share.btOn = Tex("share_on");
		share.btOff = Tex("share_off");
		var splash = Engine.Prefab(new GameObject("splash"));
		var chargement = Engine.Prefab(Gui("chargement", 0, 0, 0.2f, 0.1f));
		// Registers Game as the builder for level "game". After
		// Application.LoadLevelAsync("game"), the next Engine.Step destroys every root not kept
		// with DontDestroyOnLoad and then calls Game.
		Engine.levels["game"] = Game;

		// The title scene.
		Camera(true);
		var masque = Gui("masque", 0.5f, 0.5f, 1, 1);
		var bkg = Make("bkg", 0, 0);
		bkg.transform.localScale = new Vector3(10, 10, 1);
		var titre = Gui("titre", 0.5f, 0.8f, 0.3f, 0.2f, null, new Texture("titre", 400, 100));
		titre.AddComponent<guiAutoSize>();
		var robot = Make("robot", 0, 0);
		Make("reacteur", -0.5f, 0, robot).AddComponent<animReacteur>();
		var requin = Make("requin", -8, -2);
		// Places wp1 to wp14 with x = i - 7.5, running from -6.5 to 6.5. The y value cycles
		// through -0.5, 0.5, 1.5 and -1.5: i = 4 gives 4 % 4 - 1.5 = -1.5.
		for (int i = 1; i <= 14; i++)
			Make("wp" + i, i - 7.5f, i % 4 - 1.5f);
		Make("wpEnd", 0, -4);
		// The order here matches scenes below: zone_play loads "game", btScore gets "scores" and
		// btClose gets "close". btClose lives under the scores prefab, so only its clones run.
		// Instantiate remaps references that point inside the cloned hierarchy, so in a clone
		// scorePop points at that clone rather than at the prefab.
		var wired = new[] { Gui("zone_play", 0.5f, 0.15f, 0.2f, 0.08f), Gui("btScore", 0.8f, 0.15f, 0.12f, 0.08f),
			Gui("btClose", 0.3f, 0.3f, 0.08f, 0.08f, scores) };
		var btFB = Gui("btFB", 0.95f, 0.92f, 0.08f, 0.08f);
		var connect = btFB.AddComponent<btConnectFB>();
		connect.btOn = Tex("fb_on");
		connect.btOff = Tex("fb_off");
		var btTuto = Gui("btTuto", 0.2f, 0.15f, 0.1f, 0.08f);
		var btplay = Gui("btplay", 0.5f, 0.3f, 0.2f, 0.08f).guiTexture;
		var btmusic = Gui("btmusic", 0.05f, 0.78f, 0.08f, 0.08f).guiTexture;
		var btsfx = Gui("btsfx", 0.15f, 0.78f, 0.08f, 0.08f).guiTexture;
		var offer = Gui("offer", 0.3f, 0.92f, 0.1f, 0.08f).guiTexture;
		var scenes = new[] { "game", "scores", "close" };
		for (int i = 0; i < 3; i++)
		{
			var g = wired[i].AddComponent<gotoScene>();
			g.sceneToLoad = scenes[i];
			g.scorePop = scores;
			g.titre = titre.guiTexture;
			g.btplay = btplay;
			g.btmusic = btmusic;
			g.btsfx = btsfx;
			g.offer = offer;
			g.bkg = bkg;
			g.robot = robot;
			g.requin = requin;
			g.masque = masque.guiTexture;
			g.splash = splash;
			g.btScore = wired[1];
			g.btFB = btFB;
			g.tutoriel = tutoriel;
			g.btTuto = btTuto;
			g.chargement = chargement;
		}
		Toggles(musicPrefab);
		// This music object lives in the scene and is separate from musicPrefab, which the toggles
		// hold.
		Music("music");
		new GameObject("gameCenter").AddComponent<gameCenterManager>();
		var bubbles = new GameObject("bubbles");
		// The three particles are emitted before bulles is added, so they already exist when its
		// Awake and Start run on the first frame.
		bubbles.AddComponent<ParticleSystem>().Emit(3);
		bubbles.AddComponent<bulles>();
		new GameObject("swfButton").AddComponent<simpleButton>();
		var panel = Make("credits_panel", 0, 0, new GameObject("credits"));
		Gui("btCloseCredits", 0.95f, 0.05f, 0.08f, 0.08f, panel).AddComponent<closeCredits>();
		Make("msg1", 0.5f, 0.05f, panel).AddComponent<GUIText>();
	}

	public static void Game()
	{
		Camera(false);
		var hero = new GameObject("heros");
		hero.AddComponent<AudioSource>();
		var heros = hero.AddComponent<heros>();
		heros.force = new Vector3(50, 20, 0);
		heros.sfx = Make("heros_sfx", 0, 0, hero).AddComponent<AudioSource>();
		var robot = Make("robot", 0, 0);
		robot.AddComponent<Collider>();
		robot.AddComponent<collisionRobot>();
		Make("obstacle", 3, 0).AddComponent<Collider>();
		Make("explosion", 10, 5).AddComponent<deplace_explode>();
		Music("music2");
		// Game's toggles get a fresh music prefab, since the title's musicPrefab is a local of
		// Title.
		Toggles(Engine.Prefab(Music("music")));
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// The first argument names a RuntimePlatform, such as "Android". An unknown name throws
		// here, before any scene is built and outside the loop's try.
		if (args.Length > 0)
			Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
		Scenes.Title();
		// One frame runs Awake and Start on the title scene before the first command is read.
		Engine.Step();
		// The loop ends at end of input, or once Application.Quit has set Engine.quit.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A command that throws, for example one missing its argument or with a number
				// that does not parse, prints its message, and the next line is still read.
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs two frames. In the first, the key is held, so GetKeyDown and GetMouseButtonDown are
	/// true. In the second it is released, so GetMouseButtonUp is true.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.held.Add(key);
		Engine.Step();
		Input.held.Remove(key);
		Engine.Step();
	}

	/// <summary>
	/// "true" becomes a bool, and "0.5" or "1" becomes a float. Anything else stays a string, so a
	/// numeric word never reaches a method as a string.
	/// </summary>
	static object Arg(string word) =>
		bool.TryParse(word, out var b) ? b : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : word;

	public static void Run(string line)
	{
		Console.WriteLine("> " + line);
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// GameObject.Find sees only active objects. The "when target" guards use Object's bool
		// conversion, so an unknown, inactive or destroyed name falls to default.
		var target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w[0])
		{
			case "click" when target:
				var centre = target.transform.position;
				// The world position is a viewport fraction and is scaled to pixels. On the 1280
				// by 720 screen, zone_play at (0.5, 0.15) is clicked at (640, 108).
				Input.mousePosition = new Vector3(centre.x * Screen.width, centre.y * Screen.height, 0);
				Press(KeyCode.Mouse0);
				break;
			case "key":
				Press(Enum.Parse<KeyCode>(w[1]));
				break;
			case "wait":
				// Seconds become frames at 60 per second, so "wait 0.5" runs 30 steps. The loop
				// stops early if the game quits.
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--)
					Engine.Step();
				break;
			case "send" when target:
				target.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
				break;
			case "hit" when target:
				// The third word names the object whose Collider is passed, looked up by its type
				// name "Collider".
				target.SendMessage("OnTriggerEnter", GameObject.Find(w[2]).GetComponent("Collider"));
				break;
			case "background":
			case "foreground":
				// "background" sends true and "foreground" sends false to every active script.
				Engine.Broadcast("OnApplicationPause", w[0] == "background");
				break;
			case "net":
				Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "show":
				// Engine.Find also returns inactive objects, unlike the lookup of target above.
				var g = Engine.Find(w[1]);
				if (g == null)
					Console.WriteLine(w[1] + ": none");
				else
					Console.WriteLine($"{g.name}: active {g.activeSelf}, position {g.transform.position}, scale {g.transform.localScale}, texture {g.guiTexture?.texture?.name ?? "-"}, alpha {g.guiTexture?.color.a ?? g.guiText?.color.a ?? (object)"-"}, text {g.guiText?.text?.Replace("\n", "\\n") ?? "-"}, mute {g.audio?.mute.ToString() ?? "-"}");
				break;
			case "pref" when w.Length > 2:
				// Text that parses as an integer is stored as an int, and anything else as a
				// string.
				if (int.TryParse(w[2], out var n))
					PlayerPrefs.SetInt(w[1], n);
				else
					PlayerPrefs.SetString(w[1], w[2]);
				break;
			case "pref":
				var text = PlayerPrefs.GetString(w[1]);
				// A key set with an int gives "" from GetString, so its int is shown. A missing
				// key shows "(none)".
				Console.WriteLine(w[1] + " = " + (!PlayerPrefs.HasKey(w[1]) ? "(none)" : text != "" ? text : PlayerPrefs.GetInt(w[1])));
				break;
			default:
				Console.WriteLine("? unknown command or object: " + line);
				break;
		}
	}
}
