// Stand-in for the Unity engine: objects, components and behaviours, kept by Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // Each component gets a shallow member copy, so its reference fields still point
                // where the original's do, and the rotation argument is ignored. Unity instead
                // copies serialized state and child objects and remaps references inside the copy.
                var clone = (Component)component.MemberwiseClone();
                if (clone is Behaviour behaviour) behaviour.started = false;
                copy.Attach(clone);
            }
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Destruction takes effect at once and removes the object from Host's list, whereas
            // Unity delays destruction until after the current frame's update loop.
            obj.destroyed = true;
            if (obj is GameObject gameObject) Host.objects.Remove(gameObject);
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method, private ones too, after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Host.Later(this, time, () => Host.Call(this, methodName));

        /// <summary>Runs the routine up to its first yield; a WaitForSeconds resumes it that much scaled time later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.Later(this, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => StartCoroutine(routine));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag; Unity would also call OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public enum Space { World, Self }

    /// <summary>Position only, relative to the parent; rotation is kept as angles and moves nothing.</summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;

        public Vector3 eulerAngles { get; private set; }

        public Transform parent
        {
            get => parentTransform;
            set { var keep = position; parentTransform = value; position = keep; }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => eulerAngles += eulers;

        /// <summary>Along the world axes in either Space, as the stand-in draws nothing.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += translation;
    }
}
