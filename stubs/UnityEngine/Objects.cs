// A stand-in for the Unity engine, not the engine: objects, components, transforms, and the scene
// that the host builds and steps (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        internal object MemberwiseCloneOf() => MemberwiseClone();

        /// <summary>At the end of this frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

        /// <summary>Clones the object with its children into the scene; returns the clone's counterpart of original.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var go = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            // The clone keeps the original's name, where Unity appends (Clone), and its scripts
            // get Awake and Start only at the next Engine.Step, where Unity runs Awake inside
            // Instantiate.
            var clone = Engine.Clone(go, null, map);
            Engine.ClonedFields(map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return map[original];
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Components().Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        /// <summary>
        /// Any string is accepted, whereas Unity throws when a tag is set that the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(Engine.TypeNamed(className));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            // The new script's Awake waits for the next Engine.Step, whereas Unity calls it inside
            // AddComponent.
            return Attach((Component)Activator.CreateInstance(type));
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => GetComponent(Engine.TypeNamed(type));
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component[] GetComponentsInChildren(Type type) =>
            Engine.Tree(this).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g && g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(g => g && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>Calls the method on each MonoBehaviour here, with the argument or, where it takes none, without.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Nothing happens when no script has the method, whereas Unity's default
            // RequireReceiver option logs an error.
            foreach (var mb in components.OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList())
            {
                var m = mb.GetType().GetMethods(Engine.Any).FirstOrDefault(i => i.Name == methodName && i.GetParameters().Length <= 1);
                if (m != null) Engine.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
        public Collider collider => gameObject.collider;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable, which Unity's enabled
        /// property would trigger.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(string method, float due, float rate)> invokes = new List<(string, float, float)>();
        internal void Fresh() { awoken = started = false; invokes = new List<(string, float, float)>(); }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add((methodName, Time.time + time, repeatRate));
        public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set
            {
                // World position and rotation are kept but localScale is left unchanged, whereas
                // Unity also keeps the world scale.
                Vector3 p = position; Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        public Vector3 position
        {
            // Parent scale is left out both ways, so a scaled parent places its children as if
            // unscaled, unlike Unity, whose world position includes the parents' scale.
            get => parentT ? parentT.position + parentT.rotation * localPosition : localPosition;
            set => localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value;
        }
        public Quaternion rotation
        {
            get => parentT ? parentT.rotation * localRotation : localRotation;
            set => localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        /// <summary>The product of this and every parent's localScale.</summary>
        internal Vector3 lossyScale => parentT ? Vector3.Scale(parentT.lossyScale, localScale) : localScale;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The engine's part, for the host (the example and the tests): the scene, prefabs, a reset and
    /// the frame step.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resume, int frame)> routines =
            new List<(MonoBehaviour, IEnumerator, float, int)>();
        static int frame;

        /// <summary>Empties the scene and resets Time, Input, Screen, PlayerPrefs and Application's records.</summary>
        public static void Reset()
        {
            scene.Clear(); destroys.Clear(); routines.Clear(); frame = 0;
            Time.time = Time.deltaTime = 0; Time.fixedDeltaTime = 0.02f;
            Input.Reset();
            Screen.width = 800; Screen.height = 480; Screen.dpi = 0;
            PlayerPrefs.DeleteAll();
            Application.Reset();
            GUI.skin = null;
        }

        /// <summary>Makes an object a prefab: kept out of the scene, with its children, until Instantiate clones it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in Tree(go)) { g.inScene = false; scene.Remove(g); }
            return go;
        }

        /// <summary>Steps one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.time += dt; Time.deltaTime = Time.fixedDeltaTime = dt; frame++;
            var all = Components().OfType<MonoBehaviour>().ToList();
            var fresh = all.Where(m => !m.awoken).ToList();
            foreach (var m in fresh) { m.awoken = true; Call(m, "Awake"); }
            foreach (var m in fresh) Call(m, "Main");
            foreach (var m in fresh)
            {
                m.started = true;
                if (Call(m, "Start") is IEnumerator e) StartCoroutine(m, e);
            }
            // Exactly one FixedUpdate runs per step, with fixedDeltaTime set to dt, and nothing
            // calls LateUpdate, OnEnable or OnDisable, whereas Unity runs FixedUpdate zero or more
            // times per frame at a fixed step and sends those other messages.
            foreach (var m in all) if (Live(m)) Call(m, "FixedUpdate");
            foreach (var rb in Components().OfType<Rigidbody>()) rb.PhysicsStep(dt);
            foreach (var m in all) if (Live(m)) Call(m, "Update");
            foreach (var m in all)
                for (int i = 0; i < m.invokes.Count; i++)
                {
                    var (method, due, rate) = m.invokes[i];
                    if (due > Time.time || !Live(m)) continue;
                    if (rate < 0) m.invokes.RemoveAt(i--); else m.invokes[i] = (method, due + rate, rate);
                    Call(m, method);
                }
            foreach (var r in routines.ToList())
                if (r.frame < frame && r.resume <= Time.time + 1e-4f && Live(r.owner))
                {
                    routines.Remove(r);
                    StartCoroutine(r.owner, r.routine);
                }
            foreach (var m in all) if (Live(m)) Call(m, "OnGUI");
            Input.EndFrame();
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                // No OnDestroy is called, whereas Unity sends OnDestroy to each script of a
                // destroyed object.
                Remove(d.obj);
            }
        }

        static bool Live(MonoBehaviour m) => m && m.enabled && m.started && m.gameObject.inScene;

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
                foreach (var g in Tree(go).ToList())
                {
                    g.destroyed = true;
                    scene.Remove(g);
                    foreach (var c in g.components) c.destroyed = true;
                }
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        internal static IEnumerable<Component> Components() =>
            scene.ToList().Where(g => g).SelectMany(g => g.components.ToList()).Where(c => c);

        internal static Type TypeNamed(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
                .FirstOrDefault(t => t != null);

        internal static object Call(MonoBehaviour m, string method)
        {
            var info = m.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null);
            return info == null ? null : Call(m, info, null);
        }

        /// <summary>A script's exception is not caught; it reaches whoever stepped the frame or sent the message.</summary>
        internal static object Call(MonoBehaviour m, MethodInfo info, object[] args) =>
            info.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Runs the routine to its next yield and schedules its resumption.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // Only WaitForSeconds delays the routine; any other yielded value resumes it on a
            // later step, whereas Unity waits, for example, for a yielded nested coroutine to
            // finish.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frame));
        }

        internal static GameObject Clone(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(go.name) { tag = go.tag, layer = go.layer };
            map[go] = copy;
            map[go.transform] = copy.transform;
            if (parent) copy.transform.parent = parent;
            copy.transform.localPosition = go.transform.localPosition;
            copy.transform.localRotation = go.transform.localRotation;
            copy.transform.localScale = go.transform.localScale;
            foreach (var c in go.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone leaves arrays and lists shared between a script and its clone,
                // Renderer materials apart, whereas Unity's Instantiate gives the clone its own
                // copies of serialized collections.
                var cc = (Component)c.MemberwiseCloneOf();
                if (cc is MonoBehaviour mb) mb.Fresh();
                if (cc is Renderer r) r.materials = r.materials.Select(m => new Material(m)).ToArray();
                map[c] = copy.Attach(cc);
            }
            foreach (var child in go.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Points the clones' references into the original's own objects at the clone's.</summary>
        internal static void ClonedFields(Dictionary<Object, Object> map)
        {
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
        }
    }
}
