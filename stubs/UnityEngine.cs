// Stand-in for the Unity engine (UnityEngine.dll and the Addressables package): a plain
// object model of GameObjects, components and transforms, with only the members that the plug-in
// and the other stand-ins call. Nothing is rendered; assets are blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RoR2;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate keeps the original's name, whereas Unity names the copy with "(Clone)" appended.
    /// Each component here is a shallow member copy, so its fields still point at the original's
    /// objects, whereas Unity remaps references inside the copied hierarchy. No Awake runs on the
    /// copies.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        // As in the engine, a missing object tests false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        /// <summary>
        /// A copy of the GameObject with its children and a shallow copy of each component.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject).transform.parent = copy.transform;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // In Unity the transform is one of the object's components, so
            // GetComponent<Transform>() finds it. Here it is kept outside the components list, so
            // GetComponent<Transform>() and GetComponentsInChildren<Transform>() never return it.
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; }

        /// <summary>
        /// Adds the component and calls its Awake, if it has one, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set
            {
                // Setting parent here keeps localPosition unchanged. Unity's parent setter keeps
                // the world position instead, so it changes localPosition.
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// World position here only sums the localPosition of the transform and each ancestor.
        /// Unity also applies each parent's rotation and scale.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0f, 0f, 0f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Material : Object
    {
        public Color color;
        public Texture mainTexture;

        public Texture GetTexture(string propertyName) => propertyName == "_MainTex" ? mainTexture : null;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Reads the blank placeholder bundle: one asset a line, "Sprite name", or "GameObject name"
    /// followed by the model's child names and, after "|", its skinned mesh renderers.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, string[]> lines = new Dictionary<string, string[]>();
        private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();
            foreach (string line in new StreamReader(stream).ReadToEnd().Split('\n'))
            {
                string[] words = line.Split(new[] { ' ', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 1 && !line.StartsWith("#"))
                    bundle.lines[words[1]] = words;
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!loaded.TryGetValue(name, out Object asset) && lines.TryGetValue(name, out string[] words))
                loaded[name] = asset = words[0] == "Sprite" ? new Sprite { name = name, texture = new Texture2D() } : (Object)LoadModel(words);
            return asset as T;
        }

        private static GameObject LoadModel(string[] words)
        {
            GameObject model = new GameObject(words[1]);
            model.AddComponent<ChildLocator>();
            bool renderers = false;
            foreach (string word in words.Skip(2))
            {
                if (word == "|")
                {
                    renderers = true;
                    continue;
                }
                GameObject child = new GameObject(word);
                child.transform.parent = model.transform;
                if (renderers)
                    child.AddComponent<SkinnedMeshRenderer>().material = new Material { name = word, mainTexture = new Texture2D() };
            }
            return model;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        // Set by the host: a single-player host is the server.
        public static bool active;
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        /// <summary>
        /// The game's own assets are not here: a blank asset of T named after its key.
        /// </summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new() =>
            new AsyncOperationHandle<T>(new T { name = key.ToString() });
    }

    public struct AsyncOperationHandle<T>
    {
        private readonly T result;

        public AsyncOperationHandle(T result)
        {
            this.result = result;
        }

        public T WaitForCompletion() => result;
    }
}
