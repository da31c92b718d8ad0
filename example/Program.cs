// The game's start, doing the engine's part: scenes, frames from input lines, and the screen.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Game.Start();
Console.WriteLine(SceneManager.activeScene);
// Stops at the end of input or once Application.quitting is set; each line is one frame and prints
// one status line.
for (string line; !Application.quitting && (line = Console.ReadLine()) != null;) Console.WriteLine(Game.Frame(line));

/// <summary>
/// Keeps the planetoid's key objects between frames so Frame can press the pause panel's buttons
/// and report the play state; Planetoid overwrites them on each build.
/// </summary>
public static class Game {
	static Transform planet;
	static Player ooblee;
	static GameManager manager;
	static IntroStargi introStargi;
	static IntroOoblee shell;
	static int sceneFrames;

	public static void Start() {
		(SceneManager.builders["Title"], SceneManager.builders["Planetoid"]) = (Title, Planetoid);
		SceneManager.LoadScene("Title");
	}

	// The keys held, or the pause panel's buttons (close, quit, reset).
	public static string Frame(string line) {
		var keys = line.Split(' ');
		if (keys.Contains("close")) manager?.CloseMenu();
		if (keys.Contains("quit")) manager?.Quit();
		if (keys.Contains("reset")) ooblee?.ResetWorld();
		// Set before Engine.Frame so Update reads these keys; the previous set is kept, so a
		// button is down only on its first held frame.
		Input.SetKeys(keys);
		// Counted before the engine steps: a planetoid built during Engine.Frame resets the count
		// to 0, so its intro events come on the next two calls.
		sceneFrames++;
		Engine.Frame();
		// The intro clips' events, on the planetoid's first two frames.
		if (sceneFrames == 1) introStargi.doorOpened();
		if (sceneFrames == 2) shell.switchToGame();
		// Also covers a null manager; while the Controls parent is inactive, or after a load has
		// destroyed the old manager, only the scene name is returned.
		if (manager?.gameObject.activeInHierarchy != true) return SceneManager.activeScene;
		return $"{SceneManager.activeScene} | bones {manager.boneCounter.text}, corgis {manager.corgCounter.text} | menu {(manager.pausePanel.activeSelf ? "up" : "down")}"
			+ $" | planet {planet.eulerAngles} | force {ooblee.GetComponent<Rigidbody>().force} | {string.Join(", ", ooblee.GetComponent<Animator>().triggers)}";
	}

	static GameObject Make(string name, GameObject parent = null, Vector3 position = default, float radius = 0) {
		var made = new GameObject(name);
		(made.transform.parent, made.transform.position) = (parent?.transform, position);
		if (radius > 0) made.AddComponent<Collider>().radius = radius;
		return made;
	}

	// Snapped a unit above the planet, as at design time.
	static GameObject OnPlanet(string name, float degrees, float radius) {
		// Turning (0, 13, 0) 10 degrees about x gives about (0, 12.80, 2.26), 13 from the planet's
		// centre at the origin.
		var made = Make(name, planet.gameObject, Quaternion.AngleAxis(degrees, new(1, 0, 0)) * new Vector3(0, 13, 0), radius);
		var pointer = made.AddComponent<PointAtPlanet>();
		(pointer.planet, pointer.height, made.GetComponent<Collider>().isTrigger) = (planet, 1, true);
		pointer.snapLook();
		return made;
	}

	static void Title() {
		// Past 2, so the intro checks in Frame, which would call null or leftover intro objects,
		// stay off on the title.
		sceneFrames = 2;
		var title = Make("Title Screen").AddComponent<TitleScreen>();
		(title.stargiAnimator, title.pressSpace) = (Make("Stargi").AddComponent<Animator>(), Make("press space"));
	}

	static void Planetoid() {
		sceneFrames = 0;
		var intro = Make("Intro");
		var camera = Make("Intro Camera", intro, new(0, 32, -5)).AddComponent<IntroCamera>();
		introStargi = Make("Intro Stargi", intro, new(0, 30, 5)).AddComponent<IntroStargi>();
		shell = Make("Ooblee's Shell", intro, new(2, 30, 5)).AddComponent<IntroOoblee>();
		(camera.target, camera.oobleeShell) = (introStargi.transform, shell.gameObject.AddComponent<Animator>());
		(introStargi.whoosh, introStargi.introCam) = (new AudioClip("whoosh"), camera);
		camera.gameObject.AddComponent<Camera>();
		introStargi.gameObject.AddComponent<AudioSource>();

		planet = Make("Planet", null, default, 10).transform;
		Make("Wall", planet.gameObject, new(0, 6.3f, 9), 2).layer = planet.gameObject.layer = 9;
		OnPlanet("Treat", 10, 0.5f).AddComponent<Treat>().crunch = new AudioClip("crunch");
		var corgi = OnPlanet("Corgi", 20, 1).AddComponent<Corgi>();
		var label = Make("Label", corgi.gameObject, corgi.transform.position * 1.2f);
		label.AddComponent<CorgiCanvas>();
		(corgi.bark, corgi.sparkle, corgi.canvas) = (new AudioClip("bark"), new AudioClip("sparkle"), label.AddComponent<Canvas>());
		Make("Gravity Well", planet.gameObject, new(3, 11, 0)).AddComponent<GravityWell>();

		var stargi = Make("Stargi", null, new(3, 11, -3));
		// Ooblee sits 11 from the planet's centre, exactly the sum of the radii 10 and 1, so the
		// two touch as colliders.
		ooblee = Make("Ooblee", null, new(0, 11, 0), 1).AddComponent<Player>();
		ooblee.gameObject.AddComponent<Rigidbody>();
		ooblee.gameObject.AddComponent<Animator>();
		var controls = Make("Controls");
		(ooblee.planet, ooblee.cam) = (planet, Make("Camera", controls, new(0, 15, -10)).AddComponent<Camera>());
		ooblee.cam.transform.LookAt(ooblee.transform);
		manager = Make("Game Manager", controls).AddComponent<GameManager>();
		(manager.boneCounter, manager.corgCounter, manager.pausePanel) = (Make("Bones", controls).AddComponent<Text>(), Make("Corgis", controls).AddComponent<Text>(), Make("Pause Panel", controls));
		(shell.realStargi, shell.realOoblee, shell.controls, shell.introStuff) = (stargi, ooblee.gameObject, controls, intro);
		// Engine.Frame leaves inactive objects and their children out of Start, Update and
		// contacts until something activates them.
		foreach (var off in new[] { shell.gameObject, label, stargi, ooblee.gameObject, controls, manager.pausePanel }) off.SetActive(false);
	}
}
