// The stand-in's scene manager and UI text: see UnityEngine.cs.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Dictionary<string, Action> builders = new();
		public static string activeScene;
		public static void LoadScene(string name) {
			GameObject.all.ForEach(Object.Destroy);
			GameObject.all.Clear();
			activeScene = name;
			builders[name]();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
