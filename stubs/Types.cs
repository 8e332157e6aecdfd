// Stand-in for the Unity engine: math types, Random, attributes, Debug, QualitySettings,
// Application, PlayerPrefs (kept in a file) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>Equal when closer than 1e-5, as in the engine.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
        }
    }

    /// <summary>Kept as Euler angles: nothing here turns anything.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The maximum is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
        }
    }

    public static class QualitySettings
    {
        internal static int level;

        /// <summary>
        /// applyExpensiveChanges is ignored; in Unity it decides whether costly changes such as
        /// anti-aliasing are applied.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }

        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        /// <summary>The user's data folder, or the folder that GAME_DATA_PATH names.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "figure-walls");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Kept in prefs.json in the persistent data folder, written on each change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        static string loadedFrom;
        static Store store;

        static Store Current()
        {
            string file = Path.Combine(Application.persistentDataPath, "prefs.json");
            if (file != loadedFrom)
            {
                loadedFrom = file;
                store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            }
            return store;
        }

        static void Write()
        {
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
        }

        public static bool HasKey(string key) => Current().ints.ContainsKey(key) || store.floats.ContainsKey(key);
        public static int GetInt(string key) => Current().ints.TryGetValue(key, out int v) ? v : 0;
        public static float GetFloat(string key) => Current().floats.TryGetValue(key, out float v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Current().ints[key] = value;
            Write();
        }

        public static void SetFloat(string key, float value)
        {
            Current().floats[key] = value;
            Write();
        }
    }

    /// <summary>Public fields to and from JSON, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public properties are written too, and [SerializeField] private fields are not, unlike
        /// Unity's JsonUtility, which writes serializable fields only.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        /// <summary>Makes the object without running a constructor, then fills its public fields.</summary>
        public static T FromJson<T>(string json)
        {
            // Only public fields are read, so [SerializeField] private fields stay unset, unlike
            // Unity's JsonUtility.
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using JsonDocument doc = JsonDocument.Parse(json);
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (doc.RootElement.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(obj, value.Deserialize(f.FieldType, options));
                }
            }
            return (T)obj;
        }
    }
}
