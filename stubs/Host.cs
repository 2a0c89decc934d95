// Stand-in for the Unity engine: the host's part, in one place. It keeps the scene, runs frames, builds scenes,
// makes prefabs, clones on Instantiate, destroys at the end of the frame and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int activeScene;
        static int? nextScene;
        static bool building;
        static bool inFrame;

        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>
        /// A GameObject kept out of the scene, never awake itself; Instantiate puts copies of it in the scene.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { prefab = true };
            roots.Remove(prefab);
            return prefab;
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        public static void PressButton(string name)
        {
            Input.buttonsDown.Add(name);
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void SetMouse(Vector3 position, bool leftButton = false)
        {
            Input.mousePosition = position;
            Input.mouseButtons[0] = leftButton;
        }

        public static void ClearInput()
        {
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
            SetMouse(Vector3.zero);
        }

        /// <summary>
        /// Runs whole frames: Start, FixedUpdate and the physics step (while timeScale > 0), Update, agents, LateUpdate,
        /// then removes what was destroyed and loads a scene asked for.
        /// </summary>
        public static void Run(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                inFrame = true;
                try
                {
                    Frame();
                }
                finally
                {
                    inFrame = false;
                }
                if (nextScene is int index)
                {
                    nextScene = null;
                    LoadScene(index);
                }
            }
        }

        /// <summary>
        /// Each frame advances time by exactly one fixed step and runs FixedUpdate and the physics
        /// step at most once, unlike Unity, which runs fixed steps zero or more times per frame to
        /// match elapsed real time. Here timeScale only scales Time.time and deltaTime, and at 0
        /// skips the fixed step.
        /// </summary>
        static void Frame()
        {
            Time.unscaledTime += Time.fixedDeltaTime;
            Time.time += Time.fixedDeltaTime * Time.timeScale;
            Each("Start", b => !b.started, b => b.started = true);
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Each("Update");
            foreach (NavMeshAgent agent in SceneComponents().OfType<NavMeshAgent>().ToList())
            {
                if (agent.enabled && agent.gameObject.activeInHierarchy)
                {
                    agent.Step(Time.deltaTime);
                }
            }
            Each("LateUpdate");
            foreach (Object obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
        }

        /// <summary>
        /// Runs frames until seconds of game time have passed.
        /// </summary>
        public static void RunFor(float seconds)
        {
            Run((int)Math.Ceiling(seconds / (Time.fixedDeltaTime * Time.timeScale) - 1e-3));
        }

        internal static void LoadScene(int buildIndex)
        {
            if (inFrame)
            {
                nextScene = buildIndex;
                return;
            }
            foreach (GameObject root in roots.ToList())
            {
                Remove(root);
            }
            doomed.Clear();
            Physics2D.Forget();
            activeScene = buildIndex;
            building = true;
            scenes[buildIndex]();
            building = false;
            foreach (GameObject root in roots.ToList())
            {
                Awaken(root);
            }
        }

        internal static bool InScene(GameObject go)
        {
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return !building && !root.gameObject.prefab && !go.destroyed;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(roots.Select(go => go.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    stack.Push(t.GetChild(i));
                }
            }
        }

        internal static IEnumerable<Component> SceneComponents()
        {
            return SceneObjects().ToList().SelectMany(go => go.components.ToList());
        }

        internal static GameObject Find(Func<GameObject, bool> match)
        {
            return SceneObjects().FirstOrDefault(go => go.activeInHierarchy && match(go));
        }

        static void Each(string method, Func<MonoBehaviour, bool> when = null, Action<MonoBehaviour> before = null)
        {
            foreach (MonoBehaviour behaviour in SceneComponents().OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy
                    && (when ?? (b => b.started))(behaviour))
                {
                    before?.Invoke(behaviour);
                    Call(behaviour, method);
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
        }

        /// <summary>
        /// Awakes what is active and never awake; with enabling, what was awake already gets OnEnable.
        /// </summary>
        static void Awaken(GameObject go, bool enabling = false)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToList())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    if (enabling && behaviour.enabled)
                    {
                        Call(behaviour, "OnEnable");
                    }
                }
                else
                {
                    Wake(component);
                }
            }
            foreach (Transform child in go.transform)
            {
                Awaken(child.gameObject, enabling);
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (InScene(go) && !wasActive)
            {
                Awaken(go, true);
            }
        }

        /// <summary>
        /// Calls a lifecycle or message method by name, public or private, as Unity does.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, object argument = null)
        {
            int count = argument == null ? 0 : 1;
            var key = (behaviour.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                }
                methods[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, count == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// A method that no script on the object has is skipped silently here, unlike Unity's
        /// SendMessage, which by default logs an error when nothing receives it.
        /// </summary>
        internal static void Message(GameObject go, string name, object argument)
        {
            if (!go.destroyed)
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(behaviour, name, argument);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                doomed.Add(obj);
            }
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Copies the original's hierarchy into the scene (the root named with "(Clone)"), copies the components'
        /// fields with references inside the original pointed at the clone's own parts, then awakes it.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                Reparent(copy.transform, parent);
            }
            if (position is Vector3 at)
            {
                copy.transform.position = at;
                copy.transform.rotation = rotation.Value;
            }
            if (InScene(copy))
            {
                Awaken(copy);
            }
            return (T)map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localAngle = source.transform.localAngle;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.gameObject = copy;
                copy.components.Add(added);
                map[component] = added;
            }
            foreach (Transform child in source.transform)
            {
                Reparent(CopyObject(child.gameObject, map).transform, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Sets the parent keeping the local position and angle, as a copy keeps its original's.
        /// </summary>
        static void Reparent(Transform transform, Transform parent)
        {
            Vector3 localPosition = transform.localPosition;
            float localAngle = transform.localAngle;
            transform.parent = parent;
            transform.localPosition = localPosition;
            transform.localAngle = localAngle;
        }

        /// <summary>
        /// A script's public and [SerializeField] fields, or all of an engine component's own fields.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields are copied whatever their type, unlike Unity, which copies only
                    // serializable ones. A Dictionary field, for example, ends up as the
                    // original's own instance here, while in Unity the clone keeps what its field
                    // initializer made.
                    if (type != typeof(MonoBehaviour) && (!script || type == typeof(Behaviour) || field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>
        /// A Serializable class instance, held directly or in an array or list, is shared between
        /// original and clone here, while Unity's copy gives the clone its own instance.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
