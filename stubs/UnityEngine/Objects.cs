// A plain stand-in for the Unity engine, written from these scripts' calls, not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A copy of the object and its components, without children, live from the next frame.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // Every field is copied as it stands, so lists and other reference fields are
                // shared with the original; Unity copies only serialized fields and gives the
                // clone its own lists and arrays.
                Component clone = c.Clone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes the object out of the scene at the end of the frame, or t seconds later.
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            List<GameObject> all = Hierarchy().ToList();
            List<bool> before = all.Select(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < all.Count; i++)
            {
                if (before[i] == all[i].activeInHierarchy)
                    continue;
                if (!value)
                    Engine.routines.RemoveAll(r => r.owner.gameObject == all[i]);
                foreach (Behaviour b in all[i].components.OfType<Behaviour>().Where(b => b.enabled).ToList())
                    b.Switched(value);
            }
        }

        internal IEnumerable<GameObject> Hierarchy() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A tag that matches no object gives null here, whether or not it is defined; Unity throws
        /// for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.activeInHierarchy)
                    Switched(value);
            }
        }

        internal virtual void Switched(bool on) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void Switched(bool on)
        {
            if (awoken)
                Engine.Send(this, on ? "OnEnable" : "OnDisable");
        }

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
    }

    public enum Space { World, Self }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        // Keeps the world pose.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
        /// <summary>
        /// No scale is applied, since this stub's Transform has none; Unity's TransformPoint also
        /// scales the point by the transform's scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => rotation * p + position;
        /// <summary>
        /// Only direct children are searched, by exact name; Unity also accepts a slash-separated
        /// path that reaches deeper children.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void DetachChildren()
        {
            foreach (Transform c in children.ToList())
                c.SetParent(null);
        }
    }
}
