// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement): the load happens at the
// start of the next frame, through the builder that the start handed in for that scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
