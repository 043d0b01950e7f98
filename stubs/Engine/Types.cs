// Stand-in for the rest of UnityEngine that src/ calls: values, logging, Application, WWW, assets
// and the attributes. No renderer: textures keep their bytes, and what a phone would do is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public Quaternion(float x, float y, float z, float w) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception)
        {
            string where = Array.Find((exception.StackTrace ?? "").Split('\n'), l => !l.Contains(" System."));
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + where?.Trim());
        }
    }

    public static class Application
    {
        static string dataPath = "";

        // Main thread only, as in Unity: another thread gets an exception.
        public static string persistentDataPath
        {
            get
            {
                if (Runtime.mainThread != null && Runtime.mainThread != System.Threading.Thread.CurrentThread)
                    throw new InvalidOperationException("get_persistentDataPath can only be called from the main thread.");
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Runtime.Quit();
        }
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    // A real HTTP GET under way in the background; text is "" on failure, as Unity's.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<string> request;
        public ThreadPriority threadPriority;

        public WWW(string url)
        {
            request = Task.Run(async () =>
            {
                try { return await client.GetStringAsync(url); }
                catch (Exception) { return ""; }
            });
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string text { get { return request.IsCompleted ? request.Result : ""; } }
    }

    public class Sprite : Object { }

    public class Camera : Component { }

    public class Animator : Component
    {
        internal readonly SortedDictionary<int, string> states = new SortedDictionary<int, string>();

        public void Play(string stateName, int layer = -1)
        {
            states[Math.Max(layer, 0)] = stateName;
            Console.WriteLine("Animator " + name + " plays " + stateName);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material(Shader shader) { name = shader.name; }
    }

    public class Texture : Object { }

    // No decoder: the bytes are kept as they came.
    public class Texture2D : Texture
    {
        byte[] data = new byte[0];

        public Texture2D(int width, int height) { }

        public bool LoadImage(byte[] data)
        {
            this.data = data;
            return true;
        }

        public byte[] GetRawTextureData() { return data; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }

        public RenderTexture(RenderTexture source) { }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            return System.IO.File.Exists(path) ? new AssetBundle { name = path } : null;
        }

        // An asset: a plain object of that name, outside the scene until it is instantiated.
        public Object LoadAsset(string name) { return new GameObject(name, false); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class DisallowMultipleComponent : Attribute { }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}
