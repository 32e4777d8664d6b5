// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode). No scene
// is written here: loading a scene destroys the current scene's objects (all but those kept by
// DontDestroyOnLoad, via Engine.UnloadScene), records the new scene as the active one and raises
// sceneLoaded, so that the host or a test can build the objects that scene would hold.
// LoadSceneAsync loads over frames as Unity does: on the next frame progress reaches 0.9 (loaded);
// from then on, on the first frame with allowSceneActivation set, the scene is switched, progress
// becomes 1 and isDone true.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName ?? ""; } }
	}

	public static class SceneManager
	{
		static string activeName = "";

		/// <summary>Raised after a scene is switched to; the host or a test builds its objects here.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>The scene loaded last ("" before any load).</summary>
		public static Scene GetActiveScene() { return new Scene(activeName); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation operation = new AsyncOperation();
			GameObject go = new GameObject("SceneLoadOperation");
			Object.DontDestroyOnLoad(go);
			SceneLoadOperation loader = go.AddComponent<SceneLoadOperation>();
			loader.operation = operation;
			loader.sceneName = sceneName;
			return operation;
		}

		internal static void Switch(string sceneName)
		{
			Engine.UnloadScene();
			activeName = sceneName;
			if (sceneLoaded != null) sceneLoaded(new Scene(sceneName), LoadSceneMode.Single);
		}
	}

	/// <summary>Runs one LoadSceneAsync over the frames, then removes itself.</summary>
	internal class SceneLoadOperation : MonoBehaviour
	{
		internal AsyncOperation operation;
		internal string sceneName;

		void Update()
		{
			if (operation.progress < 0.9f)
			{
				operation.progress = 0.9f;
				return;
			}
			if (!operation.allowSceneActivation) return;
			SceneManager.Switch(sceneName);
			operation.progress = 1f;
			operation.isDone = true;
			Destroy(gameObject);
		}
	}
}
