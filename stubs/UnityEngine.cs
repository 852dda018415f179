// A plain stand-in for the Unity engine, which does not run here: the members that the scripts call,
// a static scene, and the frame that the game's start runs.
global using Quaternion = System.Numerics.Quaternion;
global using Vector2 = System.Numerics.Vector2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new();
        public static Dictionary<string, Action> levels = new();
        internal static List<string> toLoad = new();
        static List<(IEnumerator routine, int frame, double until)> routines = new();
        static int frame;
        static double time;

        public static void Frame(double seconds)
        {
            frame++;
            time += seconds;
            foreach (var level in toLoad) levels[level]();
            toLoad.Clear();
            var all = objects.SelectMany(o => o.components).ToArray();
            // Each frame the connected body is put exactly at the joint's position minus the
            // anchor, unlike Unity, where the joint only keeps a distance through physics.
            foreach (var joint in all.OfType<DistanceJoint2D>())
                if (joint.enabled && joint.connectedBody != null)
                    joint.connectedBody.transform.position = joint.transform.position - joint.connectedAnchor;
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var behaviour in all.OfType<Behaviour>())
                    if (behaviour.enabled) Call(behaviour, name);
            foreach (var r in routines.ToArray())
                if (r.frame < frame && r.until <= time + 1e-6) { routines.Remove(r); Run(r.routine); }
            Input.pressed = null;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, frame, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // Awake, Update and FixedUpdate are private: found by name.
        internal static void Call(Component c, string name) =>
            c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Removal happens at once and only for GameObjects, so a component passed here stays;
        /// Unity defers destruction to the end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public string tag;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { public void StartCoroutine(IEnumerator routine) => Engine.Run(routine); }

    public class Transform : Component
    {
        Transform parent;
        Vector2 localPosition;
        public Quaternion rotation;

        public Vector2 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // The scripts pass false: the local placement stays.
        public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class Rigidbody2D : Component { public bool isKinematic; public Vector2 centerOfMass; }
    public class Collider2D : Behaviour { }

    public class DistanceJoint2D : Behaviour { public Rigidbody2D connectedBody; public Vector2 connectedAnchor; }

    public static class Physics2D
    {
        /// <summary>
        /// Each collider counts as a point at its object's position, unlike Unity, which tests the
        /// collider's shape against the circle.
        /// </summary>
        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results)
        {
            int count = 0;
            foreach (var collider in Engine.objects.SelectMany(o => o.components.OfType<Collider2D>()))
                if (count < results.Length && collider.enabled && Vector2.Distance(collider.transform.position, point) <= radius)
                    results[count++] = collider;
            return count;
        }
    }

    /// <summary>
    /// Draws nothing in this stub, unlike Unity's editor view.
    /// </summary>
    public static class Gizmos { public static void DrawWireSphere(Vector2 center, float radius) { } }

    public static class Input { public static string pressed; public static bool GetButtonDown(string name) => pressed == name; }

    public static class Application { public static void LoadLevelAdditive(string name) => Engine.toLoad.Add(name); }

    public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }

    public static class Debug { public static void LogError(object message, Object context) => Console.Error.WriteLine(message); }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
