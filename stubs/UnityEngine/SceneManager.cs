// Stand-in for Unity's scene manager: scenes by build index, as the host registers them in Engine.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.activeScene };
		}

		// The load completes at the end of the frame
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pendingScene = sceneBuildIndex;
		}

		public static void LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
		}
	}
}
