/*
 * Plays the example game through Game.Frame, one input line per call, checking the status line it
 * returns, the console output and scene objects. The constructor captures the console, resets the
 * statics, rebuilds the title and then the planetoid, and steps three empty frames so the intro
 * events of the first two frames have fired. Tests then move objects by hand to make or end
 * contacts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test starts on the game's first frame.
public class GameTests {
	readonly StringWriter output = new();

	public GameTests() {
		Console.SetOut(output);
		(GameManager.dogBones, GameManager.corgies, Time.deltaTime) = (0, 0, 1 / 30f);
		Game.Start();
		SceneManager.LoadScene("Planetoid");
		Frames("", "", "");
	}

	static GameObject Find(string name) => GameObject.all.First(g => g.name == name);
	static Transform At(string name) => Find(name).transform;
	/// <summary>
	/// Force is cleared every frame, so this sees only the current frame's push.
	/// </summary>
	static bool Pushed => Find("Ooblee").GetComponent<Rigidbody>().force.y > 5;
	/// <summary>
	/// Returns the last frame's status, or null when no line is given.
	/// </summary>
	static string Frames(params string[] lines) => lines.Select(Game.Frame).ToList().LastOrDefault();
	/// <summary>
	/// The axis should be a unit vector; it must match the direction from from to at within 1e-3.
	/// </summary>
	static void Aims(Vector3 at, Transform from, Vector3 axis) => Assert.True(((at - from.position).normalized - axis).magnitude < 1e-3f);

	[Fact]
	public void SpaceOnTheTitleStartsStargiAndLoadsThePlanetoid() {
		Game.Start();
		var (stargi, pressSpace) = (Find("Stargi").GetComponent<Animator>(), Find("press space"));
		Assert.Equal("Planetoid", Game.Frame("space"));
		Assert.Contains("start", stargi.triggers);
		Assert.False(pressSpace.activeSelf);
	}

	[Fact]
	public void TheDoorWhooshesAndTheIntroCameraTurnsToTheShell() {
		// Stop prints its component's name, which is its object's name.
		Assert.EndsWith("sound: whoosh\nstopped: Intro Stargi\n", output.ToString());
		Assert.True(Find("Ooblee's Shell").activeSelf);
		Aims(At("Ooblee's Shell").position, At("Intro Camera"), At("Intro Camera").forward);
	}

	[Fact]
	public void SwitchToGameTurnsOnThePlayAndRemovesTheIntro() {
		Assert.True(Find("Stargi").activeSelf && Find("Ooblee").activeSelf && Find("Controls").activeSelf);
		Assert.False(Find("Ooblee's Shell").activeInHierarchy || Find("Intro Camera").activeInHierarchy);
		// Camera.main is the first camera on a live object, so the intro camera must be off.
		Assert.Same(Find("Camera").GetComponent<Camera>(), Camera.main);
	}

	[Fact]
	public void TurningTurnsThePlanetAndRunningRollsItUntilAWall() {
		At("Ooblee").eulerAngles = new(0, 90, 0);
		// 358.80 is -1.2 degrees about x, wrapped into 0 to 360 by the eulerAngles getter.
		Assert.EndsWith("(358.80, 0.00, 0.00) | force (2.00, 0.00, 0.00) | landed, start running", Game.Frame("w"));
		Assert.EndsWith("stop running", Game.Frame(""));
		At("Planet").rotation = Quaternion.identity;
		At("Wall").position = new(0, 12, 2.5f);
		Assert.Contains("planet (0.00, 4.00, 0.00)", Frames("w", "a w"));
	}

	[Fact]
	public void SpaceOnTheGroundJumpsOnceUntilTheNextGroundContact() {
		Assert.Matches(@"force \(2.00, 10.00, 0.00\) .*jump", Game.Frame("space"));
		// In the air, a wall's contact above Ooblee's middle.
		At("Ooblee").position += Vector3.up * 2;
		// About 2.94 apart, under the radii sum of 3, so the wall's contact counts; lifted 2,
		// Ooblee no longer touches the planet.
		At("Wall").position = At("Ooblee").position + new Vector3(0, 2.9f, 0.5f);
		Game.Frame("space");
		Assert.False(Pushed);
		At("Ooblee").position -= Vector3.up * 2;
		// Lowered back by the same 2, Ooblee touches the planet again.
		Assert.Contains("landed", Game.Frame(""));
		Game.Frame("space");
		Assert.True(Pushed);
	}

	[Fact]
	public void ResetPutsThePlanetBackAsItStarted() {
		Assert.Contains("planet (0.00, 0.00, 0.00)", Frames("w", "a", "esc", "reset"));
	}

	[Fact]
	public void AGravityWellPullsOobleeTowardIt() {
		Assert.Contains("force (2.00, 0.00, 0.00)", Game.Frame(""));
	}

	[Fact]
	public void ATreatSpinsAndCountsOnceWhenReached() {
		var up = At("Treat").up;
		Game.Frame("");
		Assert.NotEqual(up, At("Treat").up);
		Assert.Contains("bones 1", Frames("w", "w", "w", "w"));
		Assert.EndsWith("sound: crunch\n", output.ToString());
		Assert.False(Find("Treat").activeInHierarchy);
	}

	[Fact]
	public void ACorgiBarksAndShowsItsLabelEachTimeButIsRescuedOnce() {
		var away = At("Corgi").position;
		foreach (var sounds in new[] { "bark\nsound: sparkle\n", "bark\n" }) {
			At("Corgi").position = At("Ooblee").position;
			Assert.Contains("corgis 1", Game.Frame(""));
			Assert.EndsWith("\nsound: " + sounds, output.ToString());
			Assert.True(Find("Label").activeSelf);
			// Moving the corgi away ends the trigger contact, so the next frame sends
			// OnTriggerExit.
			At("Corgi").position = away;
			Game.Frame("");
			Assert.False(Find("Label").activeSelf);
		}
	}

	[Fact]
	public void TheCorgisLabelTurnsToReadFromTheCamera() {
		At("Corgi").position = At("Ooblee").position;
		Frames("", "");
		Aims(At("Label").position, At("Camera"), At("Label").forward);
	}

	[Fact]
	public void TheHudShowsTheCounts() {
		(GameManager.dogBones, GameManager.corgies) = (3, 2);
		Assert.Contains("bones 3, corgis 2", Game.Frame(""));
	}

	[Fact]
	public void EscPausesWithThePanelUpEscOrCloseResumesAndQuitQuits() {
		foreach (var resume in new[] { "close", "esc" }) {
			Assert.Contains("menu up", Game.Frame("esc"));
			// The empty frame releases esc, so a resuming esc is a fresh press for GetButtonDown.
			Assert.Contains("menu down", Frames("", resume));
		}
		Game.Frame("quit");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void SnapLookAimsAtThePlanetAndSitsHeightFromItInEachWay() {
		foreach (var way in new[] { 0, 1, 2 }) {
			foreach (var (distance, snap) in new[] { (15f, true), (10.5f, true), (15f, false) }) {
				var pointer = new GameObject("pointer").AddComponent<PointAtPlanet>();
				var at = pointer.transform;
				at.position = new(-distance, 0, 0);
				// Upside down, sideways, then upright.
				(pointer.planet, pointer.height, pointer.upsideDown, pointer.sideways, pointer.andSnapHeight) = (At("Planet"), 1, way == 0, way < 2, snap);
				pointer.snapLook();
				// Snapped pointers end 11 from the planet's centre, radius 10 plus height 1;
				// unsnapped ones stay where placed.
				Assert.Equal(snap ? 11 : distance, at.position.magnitude, 3);
				Aims(default, at, way == 0 ? -at.forward : way == 1 ? at.forward : at.up);
			}
		}
	}
}
