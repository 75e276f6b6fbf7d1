// Stand-in for the Unity engine: application, log, resources, sprites, audio, animator, cameras
// and canvases, with the members the game's scripts use. Nothing is drawn or heard: each keeps
// the state that a screen or speaker would show. Not Unity's code; see README.md.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The PERSISTENT_DATA_PATH setting, or a folder under the user's local data.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        public static string loadedLevelName { get; internal set; }

        /// <summary>The scenes are not part of these files: a load records the level's name and
        /// destroys every root that DontDestroyOnLoad did not keep.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (var root in Engine.roots.Where(r => !Engine.kept.Contains(r.gameObject)))
                Object.Destroy(root.gameObject);
        }

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();

        /// <summary>A Sprite for Resources/&lt;path&gt;.png beside the program, null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (systemTypeInstance != typeof(Sprite) || !File.Exists(file))
                return null;
            if (!loaded.TryGetValue(path, out var sprite))
            {
                // A PNG's width and height stand at bytes 16 and 20, big-endian.
                var png = File.ReadAllBytes(file);
                loaded[path] = sprite = new Sprite(path, new Vector2(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
            }
            return sprite;
        }
    }

    public sealed class Sprite : Object
    {
        internal readonly Vector2 size;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public sealed class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = float.NegativeInfinity;

        public void Play() => startedAt = Time.time;

        /// <summary>True for the clip's length in game time after Play.</summary>
        public bool isPlaying => clip != null && Time.time - startedAt < clip.length;

        public float time => isPlaying ? Time.time - startedAt : 0;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        /// <summary>Seconds since the state began: no clips run here.</summary>
        public float normalizedTime;
    }

    /// <summary>Keeps its parameters and current state; animation events are the host's part.</summary>
    public sealed class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        int stateHash;
        float stateStartedAt;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { fullPathHash = stateHash, normalizedTime = Time.time - stateStartedAt };

        public void Play(int stateNameHash)
        {
            stateHash = stateNameHash;
            stateStartedAt = Time.time;
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled);
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>Screen and world share x and y here.</summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
