using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test runs the scripts as the game joins them: the example's scenes, one frame a line.
public class GameTests {
	static GameObject Find(string name) => GameObject.all.First(g => g.name == name);

	[Fact]
	public void SpaceOnTheTitleStartsStargiAndLoadsThePlanetoid() {
		Game.Start();
		var stargi = Find("Stargi").GetComponent<Animator>();
		var pressSpace = Find("press space");
		Game.Frame("space");
		Assert.Contains("start", stargi.triggers);
		Assert.False(pressSpace.activeSelf);
		Assert.Equal("Planetoid", SceneManager.activeScene);
	}
}
