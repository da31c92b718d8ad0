// The game's start: it does the engine's part for the scripts in src/. It builds the two scenes in
// code, makes each line of standard input a frame (the keys held: w, a, s, d, space, esc; close,
// quit and reset click the pause panel's buttons), fires the intro clips' animation events, and
// prints what the screen shows after each frame.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Game.Start();
Console.WriteLine(SceneManager.activeScene);
for (string line; !Application.quitting && (line = Console.ReadLine()) != null;) Console.WriteLine(Game.Frame(line));

public static class Game {
	static Transform planet;
	static Player ooblee;
	static GameManager manager;
	static IntroStargi introStargi;
	static IntroOoblee shell;
	static int sceneFrames;

	public static void Start() {
		SceneManager.builders["Title"] = Title;
		SceneManager.builders["Planetoid"] = Planetoid;
		SceneManager.LoadScene("Title");
	}

	public static string Frame(string line) {
		var keys = line.Split(' ');
		if (manager?.pausePanel.activeInHierarchy == true) {
			if (keys.Contains("close")) manager.CloseMenu();
			if (keys.Contains("quit")) manager.Quit();
			if (keys.Contains("reset")) ooblee.ResetWorld();
		}
		Input.SetKeys(keys);
		sceneFrames++;
		Engine.Frame();
		// The intro clips reach their events on the scene's first two frames.
		if (SceneManager.activeScene == "Planetoid" && sceneFrames == 1) introStargi.doorOpened();
		if (SceneManager.activeScene == "Planetoid" && sceneFrames == 2) shell.switchToGame();
		if (manager?.boneCounter.text == null || !manager.gameObject.activeInHierarchy) return SceneManager.activeScene;
		return $"{SceneManager.activeScene} | bones {manager.boneCounter.text}, corgis {manager.corgCounter.text} | pause menu {(manager.pausePanel.activeSelf ? "up" : "down")} | planet {planet.eulerAngles}"
			+ $" | force on Ooblee {ooblee.GetComponent<Rigidbody>().force} | Ooblee's triggers: {string.Join(", ", ooblee.GetComponent<Animator>().triggers)}";
	}

	static GameObject Make(string name, GameObject parent = null, Vector3 position = default, float radius = 0, bool isTrigger = false) {
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.transform.position = position;
		if (radius > 0) {
			var sphere = made.AddComponent<Collider>();
			(sphere.radius, sphere.isTrigger) = (radius, isTrigger);
		}
		return made;
	}

	// Placed as at design time: degrees ahead of Ooblee on the planet, then snapped to a unit above it.
	static T OnPlanet<T>(string name, float degrees, float radius) where T : Component, new() {
		var made = Make(name, planet.gameObject, Quaternion.AngleAxis(degrees, Vector3.right) * new Vector3(0, 13, 0), radius, true);
		var pointer = made.AddComponent<PointAtPlanet>();
		(pointer.planet, pointer.height) = (planet, 1);
		pointer.snapLook();
		return made.AddComponent<T>();
	}

	static void Title() {
		var title = Make("Title Screen").AddComponent<TitleScreen>();
		title.stargiAnimator = Make("Stargi").AddComponent<Animator>();
		title.pressSpace = Make("press space");
	}

	static void Planetoid() {
		sceneFrames = 0;
		var intro = Make("Intro");
		var introCamera = Make("Intro Camera", intro, new(0, 32, -5)).AddComponent<IntroCamera>();
		introCamera.gameObject.AddComponent<Camera>();
		introStargi = Make("Intro Stargi", intro, new(0, 30, 5)).AddComponent<IntroStargi>();
		introStargi.gameObject.AddComponent<AudioSource>();
		(introStargi.whoosh, introStargi.introCam, introCamera.target) = (new AudioClip("whoosh"), introCamera, introStargi.transform);
		introCamera.stargi = introStargi.gameObject.AddComponent<Animator>();
		shell = Make("Ooblee's Shell", intro, new(2, 30, 5)).AddComponent<IntroOoblee>();
		introCamera.oobleeShell = shell.gameObject.AddComponent<Animator>();
		shell.gameObject.SetActive(false);

		planet = Make("Planet", null, default, 10).transform;
		Make("Wall", planet.gameObject, Quaternion.AngleAxis(55, Vector3.right) * new Vector3(0, 11, 0), 2).layer = planet.gameObject.layer = 9;
		OnPlanet<Treat>("Treat", 10, 0.5f).crunch = new AudioClip("crunch");
		var corgi = OnPlanet<Corgi>("Corgi", 20, 1);
		(corgi.bark, corgi.sparkle) = (new AudioClip("bark"), new AudioClip("sparkle"));
		corgi.canvas = Make("Label", corgi.gameObject, corgi.transform.position * 1.2f).AddComponent<Canvas>();
		corgi.canvas.gameObject.AddComponent<CorgiCanvas>();
		corgi.canvas.gameObject.SetActive(false);
		Make("Gravity Well", planet.gameObject, new(3, 11, 0)).AddComponent<GravityWell>();

		var stargi = Make("Stargi", null, new(3, 11, -3));
		stargi.AddComponent<Animator>();
		ooblee = Make("Ooblee", null, new(0, 11, 0), 1).AddComponent<Player>();
		ooblee.gameObject.AddComponent<Rigidbody>();
		ooblee.gameObject.AddComponent<Animator>();
		var controls = Make("Controls");
		(ooblee.planet, ooblee.cam) = (planet, Make("Camera", controls, new(0, 15, -10)).AddComponent<Camera>());
		ooblee.cam.transform.LookAt(ooblee.transform);
		manager = Make("Game Manager", controls).AddComponent<GameManager>();
		(manager.boneCounter, manager.corgCounter) = (Make("Bones", controls).AddComponent<Text>(), Make("Corgis", controls).AddComponent<Text>());
		manager.pausePanel = Make("Pause Panel", controls);
		(shell.realStargi, shell.realOoblee, shell.controls, shell.introStuff) = (stargi, ooblee.gameObject, controls, intro);
		foreach (var off in new[] { stargi, ooblee.gameObject, controls, manager.pausePanel }) off.SetActive(false);
	}
}
