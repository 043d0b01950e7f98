// Stand-in for Unity's UnityEngine.UI, UnityEngine.Video and UnityEngine.SceneManagement: the
// fields and calls that src/ uses; a scene load is taken up at the start of the next frame.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public float lineSpacing = 1;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio = 1;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public string url;
        public RenderTexture targetTexture;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Runtime.RequestScene(sceneBuildIndex); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Runtime.RequestScene(sceneName); }

        public static void LoadSceneAsync(int sceneBuildIndex) { Runtime.RequestScene(sceneBuildIndex); }
    }
}
