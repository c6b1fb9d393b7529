// Stand-in for UnityEngine.SceneManagement: a load happens at the start of the next frame (see
// Engine), and names match case-insensitively.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}

		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}
	}
}
