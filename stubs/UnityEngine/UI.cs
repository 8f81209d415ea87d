// Stand-in for Unity's UI and scene management. Nothing is drawn: a Text prints its text when it
// changes, so a run shows the view. LoadScene takes effect at the end of the frame: what
// DontDestroyOnLoad did not keep is destroyed, then sceneLoaded lets the host lay out the scene.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string _text;

        public string text
        {
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    Console.WriteLine(name + ": " + value);
                }
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        private static string _loading;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            _loading = sceneName;
        }

        internal static void Apply()
        {
            if (_loading == null)
            {
                return;
            }
            Scene scene = new Scene { name = _loading };
            _loading = null;
            foreach (GameObject go in GameObject.all.Where(go => !go.kept).ToArray())
            {
                Object.Destroy(go);
            }
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, LoadSceneMode.Single);
            }
        }
    }
}
