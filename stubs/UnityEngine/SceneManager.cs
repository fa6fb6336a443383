// Plain stand-in for the Unity engine, written for this project's scripts: scene loading.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// At the end of the frame the scene's objects go and the host's scene of that build index is built.
		public static void LoadScene (int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
	}
}
