// Stand-in for the Unity engine (namespace UnityEngine): time, input, screen, application, saved preferences,
// resources, the log and textures, with only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// One fixed step: nothing waits on the clock.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// Presses and keys are true only in the frame in which they happen; the host sets them.
    /// </summary>
    public static class Input
    {
        internal static bool down;
        internal static bool up;
        internal static KeyCode key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetKeyDown(KeyCode code)
        {
            return code == key;
        }
    }

    public static class Screen
    {
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// False: the stand-in is a device.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// At the end of the frame the scene goes and is built anew.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Host.loadLevel = true;
        }

        /// <summary>
        /// At the end of the frame every behaviour gets OnApplicationQuit and the player loop stops.
        /// </summary>
        public static void Quit()
        {
            Host.quitting = true;
        }
    }

    /// <summary>
    /// Whole numbers by key, kept as key=value lines in PlayerPrefs.txt in the data folder.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key)
        {
            Values.TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            prefabs.TryGetValue(path, out Object prefab);
            return prefab;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat((byte)255, width * height * 3).ToArray();
        }

        /// <summary>
        /// Copies a part of the screen, which the stand-in leaves blank (black), into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
            {
                Array.Clear(pixels, (y * width + destX) * 3, (Math.Min(width, destX + (int)source.width) - destX) * 3);
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }
}
