// Stands in for Unity's scenes and UI.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.next = index;
        /// <summary>
        /// An unknown name sets -1, so nothing loads and, unlike Unity, nothing is logged.
        /// </summary>
        public static void LoadScene(string name) => Engine.next = System.Array.FindIndex(Engine.scenes, s => s.name == name);
        public static (string name, System.Action build) GetActiveScene() => Engine.scenes[Engine.scene];
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
