// Stands in for UnityEngine.SceneManagement: scenes are the builders the host registers with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        /// <summary>Loads on a later frame (Engine.Step); the operation is done once the new scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadSceneAsync(sceneBuildIndex);
    }

    public struct Scene
    {
        internal Scene(int buildIndex) => this.buildIndex = buildIndex;

        public int buildIndex { get; }
    }
}
