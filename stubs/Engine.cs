// A plain stand-in for the Unity engine's own part of a frame: Start and Update, coroutines, a simple physics step
// with trigger messages, and Destroy. What the engine would show a player is written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        public static float time => frame * Time.deltaTime;

        // Empties the scene and the input, as a new scene load does.
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            frame = 0;
            Input.held = new List<KeyCode>();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        // One frame with these keys held and these axis values.
        public static void Step(ICollection<KeyCode> keys, IDictionary<string, float> axes)
        {
            frame++;
            Input.before = Input.held;
            Input.held = keys;
            Input.axes = axes;

            // Only Start and Update are sent here; Unity also calls Awake, OnEnable, FixedUpdate
            // and LateUpdate, which no script gets in this stub.
            foreach (var script in Live<MonoBehaviour>())
            {
                if (!script.enabled || !script.gameObject.activeInHierarchy) continue;
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
                Send(script, "Update");
            }

            foreach (var due in routines.Where(r => r.due <= time + 1e-4f).ToList())
            {
                routines.Remove(due);
                if (due.owner) Resume(due.owner, due.routine);
            }

            // Physics and trigger messages follow Update in this stub; in Unity the physics step
            // and its trigger messages come before Update.
            var colliders = Live<Collider>();
            Move(colliders);
            var now = new HashSet<(Collider, Collider)>();
            // A trigger pair here needs no Rigidbody, unlike Unity, which sends trigger messages
            // only when one of the two objects has one.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i], colliders[j], -1))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Trigger(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Except(now).Where(p => p.Item1 && p.Item2))
                Trigger(pair, "OnTriggerExit");
            touching = now;

            foreach (var gone in doomed)
            {
                Show(gone, "destroyed");
                Remove(gone.transform);
            }
            doomed.Clear();
        }

        // Each body falls, moves by its velocity and comes to rest on a solid collider below it.
        static void Move(List<Collider> colliders)
        {
            foreach (var body in Live<Rigidbody>())
            {
                var box = body.GetComponent<Collider>();
                float bottomBefore = box ? box.center.y - box.half.y : 0;
                body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                if (!box) continue;
                foreach (var ground in colliders)
                {
                    float top = ground.center.y + ground.half.y, sunk = top - (box.center.y - box.half.y);
                    if (ground == box || ground.isTrigger || sunk <= 0 || bottomBefore < top - 1e-4f || !Overlap(box, ground, 1)) continue;
                    body.transform.position += Vector3.up * sunk;
                    body.velocity.y = 0;
                }
            }
        }

        // Whether two boxes overlap on every axis but the one skipped.
        static bool Overlap(Collider a, Collider b, int skip) =>
            Enumerable.Range(0, 3).All(i => i == skip || Math.Abs(a.center[i] - b.center[i]) < a.half[i] + b.half[i]);

        static void Trigger((Collider, Collider) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>())
                    Send(script, message, other);
        }

        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

        static void Remove(Transform gone)
        {
            objects.Remove(gone.gameObject);
            gone.gameObject.destroyed = true;
            gone.gameObject.components.ForEach(component => component.destroyed = true);
            gone.children.ForEach(Remove);
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Waits are counted in 0.02 s frames of game time here, while Unity's
            // WaitForSecondsRealtime waits real time.
            if (routine.MoveNext())
                routines.Add((owner, routine, time + ((routine.Current as WaitForSecondsRealtime)?.seconds ?? Time.deltaTime)));
        }

        internal static void Show(Object shown, string what) => Console.WriteLine(FormattableString.Invariant($"{time:F2} {shown.name}: {what}"));
    }
}
