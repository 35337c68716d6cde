// A stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal object MemberwiseCopy() => MemberwiseClone();
        // a copy made by Instantiate takes its own state where a field holds more than a value
        internal virtual void Cloned() { }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Copy(original);
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // A child object marks its whole root hierarchy as kept here, unlike Unity, where
            // DontDestroyOnLoad works only on root objects and leaves a child unkept.
            if (go) go.transform.root.gameObject.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inWorld, kept;
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            components[0].gameObject = this;
            // An object made outside a scene build never joins the world, so it gets no Awake, no
            // update messages and no Find results, unlike Unity, where a new GameObject joins the
            // active scene.
            inWorld = Engine.building;
            if (inWorld) Engine.world.Add(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // No OnEnable or OnDisable is sent on either change, unlike Unity; turning an object
            // on only wakes behaviours under it that have not woken yet, and only outside a scene
            // build.
            if (value) Engine.AwakeAll(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (inWorld && !Engine.building && activeInHierarchy) Engine.Awaken(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Matches only the exact name of an active object, unlike Unity, which also accepts a
        /// slash-separated path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so switching a behaviour off or on sends no OnDisable or OnEnable, unlike
        /// Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(co)) Engine.coroutines.Add(co);
            return co;
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 localEuler;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal void Detach(Vector3 at) { parentTransform = null; localPosition = at; }
        public Transform root => parentTransform is null ? this : parentTransform.root;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = pos;
                eulerAngles = euler;
                Vector3 p = value is null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform is null ? localEuler : ToEuler(forward, up); }
            set { localEulerAngles = parentTransform is null ? value : value - parentTransform.eulerAngles; }
        }

        public Vector3 up => RotateWorld(Vector3.up);
        public Vector3 forward => RotateWorld(Vector3.forward);
        public Vector3 right => RotateWorld(Vector3.right);

        public Vector3 TransformPoint(Vector3 p) => position + RotateWorld(Vector3.Scale(lossyScale, p));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = InverseRotateWorld(p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        /// <summary>
        /// Adds the angles to the local Euler angles, unlike Unity, which composes the turn with
        /// the current rotation as a quaternion, so turns about more than one axis can end
        /// differently.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles = localEuler + new Vector3(x, y, z);
        public void Translate(Vector3 v) => position += RotateWorld(v);
        public void LookAt(Vector3 target)
        {
            Vector3 f = (target - position).normalized;
            eulerAngles = new Vector3(-(float)(Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }

        internal Vector3 RotateWorld(Vector3 v)
        {
            v = Rotate(localEuler, v);
            return parentTransform is null ? v : parentTransform.RotateWorld(v);
        }
        Vector3 InverseRotateWorld(Vector3 v)
        {
            if (parentTransform != null) v = parentTransform.InverseRotateWorld(v);
            v = Axis(v, 1, -localEuler.y);
            v = Axis(v, 0, -localEuler.x);
            return Axis(v, 2, -localEuler.z);
        }

        // Unity's order: z, then x, then y
        static Vector3 Rotate(Vector3 e, Vector3 v) => Axis(Axis(Axis(v, 2, e.z), 0, e.x), 1, e.y);

        static Vector3 Axis(Vector3 v, int axis, float degrees)
        {
            double a = degrees * Math.PI / 180;
            float c = (float)Math.Round(Math.Cos(a), 6), s = (float)Math.Round(Math.Sin(a), 6);
            if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        static Vector3 ToEuler(Vector3 f, Vector3 u)
        {
            double x = Math.Asin(Math.Clamp(-f.y, -1, 1)), y = Math.Atan2(f.x, f.z);
            Vector3 right0 = new Vector3((float)Math.Cos(y), 0, -(float)Math.Sin(y));
            Vector3 up0 = new Vector3((float)(Math.Sin(x) * Math.Sin(y)), (float)Math.Cos(x), (float)(Math.Sin(x) * Math.Cos(y)));
            double z = Math.Atan2(-Vector3.Dot(u, right0), Vector3.Dot(u, up0));
            const double d = 180 / Math.PI;
            return new Vector3(Wrap((float)Math.Round(x * d, 3)), Wrap((float)Math.Round(y * d, 3)), Wrap((float)Math.Round(z * d, 3)));
        }

        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a + 0f; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        internal bool Covers(Vector2 p) => rect.Contains(new Vector2(p.x - anchoredPosition.x, p.y - anchoredPosition.y));
    }
}
