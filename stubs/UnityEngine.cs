// Stand-in for the Unity engine: only the members that the game's scripts and example/Player.cs
// use. There is no renderer and no device; example/Player.cs plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform;
    }

    /// <summary>
    /// A script; a coroutine runs through to its end at once, as no frame is rendered.
    /// </summary>
    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    /// <summary>
    /// An object of a scene, shown while it and every parent are active.
    /// </summary>
    public class GameObject
    {
        public string name;
        public GameObject parent;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (parent == null || parent.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, transform = transform };
            components.Add(component);
            return component;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public class Transform
    {
        public Vector3 position;

        public void Translate(float x, float y, float z)
        {
            position.x += x;
            position.y += y;
            position.z += z;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 64, height = 48;
    }

    public enum KeyCode { A, Escape }

    /// <summary>
    /// The keys that the player of the game marks as pressed in this frame.
    /// </summary>
    public static class Input
    {
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    /// <summary>
    /// The player on the phone, never the editor: the scene loaded and asked for, and quitting.
    /// </summary>
    public static class Application
    {
        public static int loadedLevel;
        public static int? levelToLoad;
        public static bool quit, isEditor;
        public static string persistentDataPath = Path.GetTempPath();

        public static void LoadLevel(int level)
        {
            levelToLoad = level;
        }

        public static void Quit()
        {
            quit = true;
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public enum TextureFormat { RGB24 }

    /// <summary>
    /// RGB24 pixels; with no renderer, ReadPixels leaves them blank.
    /// </summary>
    public class Texture2D
    {
        int width, height;
        byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// A Java object: it keeps the calls made on it; startActivity prints the intent's.
    /// </summary>
    public class AndroidJavaObject
    {
        string name;
        List<string> calls = new List<string>();

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        public T GetStatic<T>(string field)
        {
            return Named<T>(name + "." + field);
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return Named<T>(name + "." + method + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return default(T);
        }

        public void Call(string method, params object[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
            if (method == "startActivity")
            {
                Console.WriteLine("startActivity: " + string.Join("; ", ((AndroidJavaObject)args[0]).calls));
            }
        }

        public override string ToString()
        {
            return name;
        }

        static T Named<T>(string name)
        {
            return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string name) : base(name)
        {
        }
    }
}
