// Stand-in for the Unity engine's static services and value types: only the members that src/ and
// the example call. The host sets Application's platform and folders, as a device would.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        WindowsEditor,
        Android,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }

        public static string streamingAssetsPath { get; set; }

        public static string persistentDataPath { get; set; }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        // Ends the game: every object is destroyed.
        public static void Quit()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Object.Destroy(go);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        A,
    }

    // There is no keyboard here.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    // Nothing is drawn.
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up
        {
            get { return new Vector2(0f, 1f); }
        }

        // The unsigned angle in degrees between the two directions.
        public static float Angle(Vector2 from, Vector2 to)
        {
            double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (lengths < 1e-15)
            {
                return 0f;
            }
            double cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1d, 1d);
            return (float)(Math.Acos(cos) * 180d / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;

        public float g;

        public float b;

        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // The device's SDK side: calls reach nothing and return the default; the activity is an
    // object to call on.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Dispose()
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
