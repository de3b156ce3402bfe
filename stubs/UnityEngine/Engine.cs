// Stand-in for the Unity engine's objects and frame loop (UnityEngine, UnityEngine.SceneManagement):
// GameObjects with components and a transform hierarchy, Instantiate and Destroy, MonoBehaviour
// messages and coroutines, and Engine, the host's call that runs one frame. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.PlayerLoop { }

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            if (parent != null) copy.transform.Attach(parent);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                // Unity calls Awake on an active copy inside Instantiate. Here both flags are
                // cleared, so Awake and Start wait for the next Engine.Frame.
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // REFERENCES INTO THE COPIED HIERARCHY POINT AT THE COPIES
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
            {
                var copies = (Object[])array.Clone();
                for (int i = 0; i < copies.Length; i++)
                    if (copies[i] != null && map.TryGetValue(copies[i], out Object c)) copies[i] = c;
                return copies;
            }
            return value;
        }

        /// <summary>
        /// Unity delays the actual destruction until after the current Update loop. Here the object
        /// leaves its parent and is marked destroyed at once.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.parent?.children.Remove(obj.transform);
            Engine.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // CALLS THE METHOD ON EACH BEHAVIOUR OF THE OBJECT THAT HAS IT
        public void SendMessage(string methodName, object value)
        {
            // Unity's SendMessage logs an error by default when nothing receives it. Here a
            // behaviour without the method is simply skipped.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, steps = routine }); }
    }

    // A CHILD KEEPS ITS POSE RELATIVE TO ITS PARENT; THE GAME TURNS THINGS ONLY ABOUT Y
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        float yaw => rotation.eulerAngles.y;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.yaw); }
            set { localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.yaw); }
        }

        public Quaternion rotation
        {
            get
            {
                if (parentTransform == null) return localRotation;
                Vector3 e = localRotation.eulerAngles;
                return Quaternion.Euler(e.x, parentTransform.yaw + e.y, e.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                float y = yaw;
                parentTransform?.children.Remove(this);
                Attach(value);
                position = p;
                Vector3 e = localRotation.eulerAngles;
                localRotation = Quaternion.Euler(e.x, y - (value == null ? 0 : value.yaw), e.z);
            }
        }

        internal void Attach(Transform value)
        {
            parentTransform = value;
            value?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Rotate(float x, float y, float z)
        {
            Vector3 e = localRotation.eulerAngles;
            localRotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
        }

        public void Translate(Vector3 translation) { position = position + Turn(translation, yaw); }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // THE HOST'S PART: RUNS ONE FRAME, KEEPS THE SCENE'S OBJECTS AND THE COROUTINES
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock;

        // AWAKE AND START FOR NEW BEHAVIOURS, UPDATE FOR ACTIVE ONES, THEN THE COROUTINES THAT ARE DUE
        public static void Frame(float deltaTime, bool held)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Input.Hold(held);
            MonoBehaviour[] fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour b in fresh.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake", null); }
                // Unity calls Start only once a behaviour is enabled. Here Start also runs for
                // disabled behaviours, because only the started flag is checked.
                foreach (MonoBehaviour b in fresh) { b.started = true; Call(b, "Start", null); }
            }
            foreach (MonoBehaviour b in Behaviours().ToArray())
                if (!b.gameObject.destroyed && b.enabled) Call(b, "Update", null);
            // Unity stops an object's coroutines when the object is deactivated. Here a coroutine
            // keeps running until its owner is destroyed or the scene is cleared.
            foreach (Routine r in routines.Where(r => r.due <= clock).ToArray())
                if (!r.owner.gameObject.destroyed) Resume(r);
        }

        // A PREFAB IS AN ASSET: OUT OF THE SCENE, ONLY ITS COPIES PLAY
        public static void Prefab(GameObject obj)
        {
            foreach (GameObject o in Tree(obj)) objects.Remove(o);
        }

        internal static void Remove(GameObject obj)
        {
            foreach (GameObject o in Tree(obj))
            {
                o.destroyed = true;
                objects.Remove(o);
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject obj) =>
            obj.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(obj).ToArray();

        internal static void Clear()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.steps.MoveNext()) return;
            r.due = clock + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal static void Call(MonoBehaviour b, string name, object value)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // THE SCENE ASKED FOR, FOR THE HOST TO BUILD
        public static int? requested;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Unity completes the load in the next frame. Here every object is marked destroyed
            // and dropped at once, and the new scene exists only after the host builds it from
            // requested.
            Engine.Clear();
            requested = sceneBuildIndex;
        }
    }
}
