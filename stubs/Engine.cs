// Stand-in for the Unity player's own loop: the host hooks that a program or test calls to play
// the engine's part (frames, scene content on a level load, a fresh start). Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Timer
        {
            public MonoBehaviour owner;
            public float due, rate;
            public string method;
            public IEnumerator routine;
        }

        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Timer> timers = new List<Timer>();

        /// <summary>Builds the objects of build index n, as the scene file would hold them; called by
        /// Application.LoadLevel after the old objects are gone and before OnLevelWasLoaded.</summary>
        public static Action<int> BuildScene;

        /// <summary>One frame: time advances; Start where due; FixedUpdate; Update; then the Invokes
        /// and coroutine waits that fall due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var s in Running(false))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (var s in Running(true)) s.Call("FixedUpdate");
            foreach (var s in Running(true)) s.Call("Update");
            foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToList())
            {
                if (!timers.Remove(t) || !t.owner) continue;
                if (t.routine != null) Step(t.owner, t.routine);
                else
                {
                    if (t.rate > 0)
                    {
                        t.due += t.rate;
                        timers.Add(t);
                    }
                    t.owner.Call(t.method);
                }
            }
        }

        /// <summary>A new run of the player: no objects, no saved preferences, time and level 0.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) Object.Destroy(g);
            timers.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.axes.Clear();
            BuildScene = null;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
#pragma warning disable CS0618
            Application.LoadLevel(0);
#pragma warning restore CS0618
        }

        // The scripts of active objects, checked as each one's turn comes, as scripts may load
        // levels, destroy or activate objects during a frame.
        static IEnumerable<MonoBehaviour> Running(bool started) =>
            scripts.ToList().Where(s => s && s.awoken && s.started == started && s.enabled && s.gameObject.activeInHierarchy);

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext() && owner && owner.gameObject.activeInHierarchy)
                timers.Add(new Timer { owner = owner, routine = routine, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) });
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (!g || was == g.activeInHierarchy) return;
            if (was) timers.RemoveAll(t => t.routine != null && t.owner && !t.owner.gameObject.activeInHierarchy);
            else Wake(g);
        }

        static void Wake(GameObject g)
        {
            foreach (var s in g.components.OfType<MonoBehaviour>().ToList()) s.Wake();
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }
    }
}
