// Stand-in for the Unity engine: the host's part, which Unity has no class for. The example and the
// tests build a scene's objects, link their fields with Set as a scene file would, and call Step once
// a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, float due, Action action)> timed = new List<(MonoBehaviour, float, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// One frame: Start once before a behaviour's first Update, FixedUpdate, the physics step,
        /// Update, due Invoke calls and coroutines, LateUpdate. Only enabled behaviours on active
        /// objects take part.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Live<MonoBehaviour>().Where(b => !b.started))
            {
                if (!IsLive(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (var entry in timed.Where(e => e.due <= Time.time).ToList())
            {
                timed.Remove(entry);
                if (!entry.owner.gameObject.destroyed) entry.action();
            }
            Each("LateUpdate");
        }

        /// <summary>Sets a field by name, private ones too, as a scene file sets a [SerializeField].</summary>
        public static void Set(object target, string fieldName, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(fieldName, Members);
                if (field == null) continue;
                field.SetValue(target, field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType) : value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        internal static void Later(MonoBehaviour owner, float delay, Action action) => timed.Add((owner, Time.time + delay, action));

        internal static void SendAll(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>()) Call(behaviour, message);
        }

        /// <summary>Calls a method found by name, private ones too, as Unity sends its messages.</summary>
        internal static void Call(object target, string methodName, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, Members);
                if (method == null) continue;
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }

        static List<T> Live<T>() where T : Behaviour =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();

        static bool IsLive(Behaviour behaviour) =>
            !behaviour.destroyed && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy && behaviour.enabled;

        static void Each(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>())
                if (behaviour.started && IsLive(behaviour)) Call(behaviour, message);
        }

        static void Send(GameObject gameObject, string message, object arg)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, arg);
        }

        /// <summary>
        /// Colliders that begin to overlap, each a box around its position, send OnTriggerEnter to
        /// both objects when either is a trigger, else OnCollisionEnter.
        /// </summary>
        static void Physics()
        {
            var colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b.transform));
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a.transform));
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 apart = a.transform.position - b.transform.position, reach = a.extents + b.extents;
            return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
        }
    }
}
