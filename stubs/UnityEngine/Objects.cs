// Stand-in for the Unity engine (namespace UnityEngine), its objects and components: only the members that
// src/ and the example call. The engine itself is not here; this keeps the rules the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied; passing a component throws InvalidCastException.
            // Unity copies the component's object and returns the copied component.
            return Host.Copy((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Copy((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object is gone at the end of the frame; from then on it equals null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject)
            {
                Host.doomed.Add((GameObject)obj);
            }
            else
            {
                // A component is marked destroyed at once and stays in its object's component
                // list. Unity removes it at the end of the frame.
                obj.destroyed = true;
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Host.Attach(this, new T());
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, and OnEnable and OnDisable are not sent as they are in
            // Unity.
            activeSelf = value;
        }

        /// <summary>
        /// Finds an active object of the scene by name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Each object keeps its own world position, so moving a parent leaves its children where
        /// they are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                // The object joins the new parent's children without leaving the old parent's
                // list. Null throws here, whereas in Unity a null parent makes the object a root.
                value.children.Add(this);
            }
        }
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    /// <summary>
    /// A box around the object's position, size wide and high.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Rigidbody : Component
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>
    /// Orthographic, a fixed number of pixels per unit, looking along z from its position.
    /// </summary>
    public class Camera : Component
    {
        internal const float PixelsPerUnit = 50f;

        /// <summary>
        /// Takes the first camera in the scene, whereas Unity takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Host.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f, position.z - eye.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }
}
