// Stand-in for the game engine's frame loop, which the start calls: one frame is 1/60 s. It starts and
// updates the scripts, runs their due invokes, sends trigger messages from collider overlaps, removes
// destroyed objects and changes the scene at the end of the frame. The start builds the scenes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>Builds the scene of the given name; set by the start.</summary>
        public static Action<string> SceneBuilder;

        public static bool HasQuit;

        /// <summary>Every object of the running scenes, inactive ones and kept prefabs included.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Drops every object, kept ones too, sets time, volume and input back, and seeds Random so
        /// that a run can be played again the same way.</summary>
        public static void Reset(int seed)
        {
            Random.generator = new System.Random(seed);
            objects.Clear();
            touching.Clear();
            pendingScene = null;
            HasQuit = false;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            ClearInput();
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene of that name is built.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.kept)
                    Remove(go);
            SceneBuilder(name);
        }

        public static void Touch(float x, float y) =>
            Input.frameTouches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };

        public static void Key(KeyCode key) => Input.frameKey = key;

        public static void Click() => Input.frameClick = true;

        /// <summary>Runs frames for that many seconds, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (var frames = (int)Math.Round(seconds * 60f); frames > 0 && !HasQuit; frames--)
                Frame();
        }

        public static void Frame()
        {
            var live = objects.ToArray();
            foreach (var behaviour in Behaviours(live))
                if (!behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            foreach (var behaviour in Behaviours(live))
                if (behaviour.started && behaviour.enabled)
                    behaviour.Call("Update", null);
            foreach (var behaviour in Behaviours(live))
                behaviour.RunInvokes(Time.deltaTime);
            Triggers();
            foreach (var go in objects.ToArray())
                if (go.destroyed)
                    Remove(go);
            ClearInput();
            if (pendingScene != null)
                LoadScene(pendingScene);
        }

        /// <summary>The behaviours of active objects, each checked again as it is reached.</summary>
        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] live)
        {
            foreach (var go in live)
                foreach (var component in go.components.ToArray())
                    if (component is MonoBehaviour behaviour && !behaviour.removed && go.activeInHierarchy)
                        yield return behaviour;
        }

        static void ClearInput()
        {
            Input.frameTouches = new Touch[0];
            Input.frameKey = null;
            Input.frameClick = false;
        }

        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>Sends OnTriggerEnter2D and OnTriggerExit2D to both objects when two boxes begin or stop overlapping.</summary>
        static void Triggers()
        {
            var boxes = new List<(CircleCollider2D collider, Vector3 centre, float halfX, float halfY)>();
            foreach (var go in objects)
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (var component in go.components)
                        if (component is CircleCollider2D collider && collider.enabled)
                        {
                            var scale = go.transform.lossyScale;
                            boxes.Add((collider, go.transform.position, collider.radius * Math.Abs(scale.x), collider.radius * Math.Abs(scale.y)));
                        }
            boxes.Sort((a, b) => (a.centre.x - a.halfX).CompareTo(b.centre.x - b.halfX));
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (var i = 0; i < boxes.Count; i++)
                for (var j = i + 1; j < boxes.Count && boxes[j].centre.x - boxes[j].halfX < boxes[i].centre.x + boxes[i].halfX; j++)
                    if (Math.Abs(boxes[i].centre.y - boxes[j].centre.y) < boxes[i].halfY + boxes[j].halfY)
                    {
                        var pair = boxes[i].collider.id < boxes[j].collider.id ? (boxes[i].collider, boxes[j].collider) : (boxes[j].collider, boxes[i].collider);
                        now.Add(pair);
                    }
            var before = touching;
            touching = now;
            foreach (var pair in now)
                if (!before.Contains(pair))
                    Send("OnTriggerEnter2D", pair);
            foreach (var pair in before)
                if (!now.Contains(pair))
                    Send("OnTriggerExit2D", pair);
        }

        static void Send(string message, (CircleCollider2D a, CircleCollider2D b) pair)
        {
            if (!pair.a.gameObject.destroyed)
                pair.a.gameObject.Message(message, pair.b);
            if (!pair.b.gameObject.destroyed)
                pair.b.gameObject.Message(message, pair.a);
        }

        /// <summary>A copy of the object and its children, with copies of their components and field values,
        /// put at the root and active. References inside the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            var copy = CloneTree(original, null, copies);
            copy.transform.localPosition = original.transform.position;
            copy.SetActive(true);
            foreach (var pair in copies)
                if (pair.Key is Behaviour source)
                {
                    var target = (Behaviour)pair.Value;
                    target.enabled = source.enabled;
                    for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            var value = field.GetValue(source);
                            field.SetValue(target, value != null && copies.TryGetValue(value, out var mapped) ? mapped : value);
                        }
                }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components)
                if (!(component is Transform))
                    copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in original.transform.children)
                CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
