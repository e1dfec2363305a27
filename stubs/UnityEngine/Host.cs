// Stand-in for the Unity engine's player loop: the scene's objects, the frame, the mouse, coroutines, copies
// and level loads. The example plays the host through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static Action buildScene;
        static GameObject pressed;
        static int frame;
        internal static bool loadLevel;
        internal static bool quitting;
        internal static bool stopped;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int due;
            public bool endOfFrame;
        }

        /// <summary>
        /// Starts the player anew, as a new process: the data folder, the seed of Random, no one signed in, and the
        /// scene that build creates.
        /// </summary>
        internal static void Start(string dataPath, int? seed, Action build)
        {
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.values = null;
            Random.source = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            Social.Active = new SocialPlatforms.Local();
            GooglePlayGames.PlayGamesPlatform.Instance = new GooglePlayGames.PlayGamesPlatform();
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            pressed = null;
            loadLevel = quitting = stopped = false;
            buildScene = build;
            build();
        }

        /// <summary>
        /// Takes an object and its children out of the scene, to serve as a prefab.
        /// </summary>
        internal static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        /// <summary>
        /// One frame: the Starts due, the mouse, every Update, the coroutines, then the end of the frame.
        /// </summary>
        internal static void Frame()
        {
            frame++;
            List<MonoBehaviour> due;
            while ((due = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in due)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            if (Input.down)
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = objects.Where(o => o.activeInHierarchy && o.collider != null && o.collider.enabled
                        && Math.Abs(point.x - o.transform.position.x) <= o.collider.size.x / 2
                        && Math.Abs(point.y - o.transform.position.y) <= o.collider.size.y / 2)
                    .OrderBy(o => o.transform.position.z).FirstOrDefault();
                Send(pressed, "OnMouseDown");
            }
            if (Input.up && pressed != null && pressed.activeInHierarchy)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.Where(r => !r.endOfFrame && r.due <= frame).ToList())
            {
                Step(routine);
            }
            foreach (Routine routine in routines.Where(r => r.endOfFrame).ToList())
            {
                Step(routine);
            }
            foreach (GameObject gone in doomed.ToList())
            {
                Vanish(gone);
            }
            doomed.Clear();
            if (loadLevel)
            {
                loadLevel = false;
                foreach (GameObject gone in objects.Where(o => o.transform.parent == null).ToList())
                {
                    Vanish(gone);
                }
                routines.Clear();
                pressed = null;
                buildScene();
            }
            if (quitting)
            {
                foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                {
                    Send(behaviour, "OnApplicationQuit");
                }
                stopped = true;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        static void Vanish(GameObject gone)
        {
            gone.destroyed = true;
            gone.components.ForEach(c => c.destroyed = true);
            objects.Remove(gone);
            foreach (Transform child in gone.transform.children)
            {
                Vanish(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a message by name, private or not, on one behaviour, or on every behaviour of an object.
        /// An exception is printed and the frame goes on.
        /// </summary>
        static void Send(object target, string message)
        {
            if (target is GameObject receiver)
            {
                receiver.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message));
                return;
            }
            // Only parameterless methods are found. A Start written as an IEnumerator is invoked
            // here, but its body never runs, whereas Unity runs such a Start as a coroutine.
            MethodInfo method = target?.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        /// <summary>
        /// Runs a coroutine up to its next yield: null waits for the next frame, WaitForEndOfFrame for the end of this one.
        /// </summary>
        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.owner == null || !routine.body.MoveNext())
            {
                return;
            }
            // Any yielded value other than WaitForEndOfFrame, WaitForSeconds included, resumes on
            // the next frame, whereas Unity waits the given time. A coroutine also keeps running
            // while its object is inactive, where Unity stops it.
            routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.due = frame + 1;
            routines.Add(routine);
        }

        internal static T Attach<T>(GameObject owner, T component) where T : Component
        {
            component.gameObject = owner;
            owner.components.Add(component);
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsArray && f.GetValue(component) == null))
            {
                field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            }
            return component;
        }

        /// <summary>
        /// Copies an object with its children and components: public fields copied, lists and arrays copied rather
        /// than shared, materials copied, and references into the original pointing at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Shell(original, map);
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
            {
                // Only public fields are copied. Unity's Instantiate also copies private fields
                // marked SerializeField.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(pair.Value, Clone(field.GetValue(pair.Key), field.FieldType, map));
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Shell(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                map[component] = Attach(copy, (Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                Shell(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        static object Clone(object value, Type type, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : null;
            }
            if (value is Material material)
            {
                return new Material { color = material.color };
            }
            if (map.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array items = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    items.SetValue(Clone(array.GetValue(i), type.GetElementType(), map), i);
                }
                return items;
            }
            if (value is IList list)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    items.Add(Clone(item, typeof(object), map));
                }
                return items;
            }
            return value;
        }
    }
}
