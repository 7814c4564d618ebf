// Stand-in for the game engine's player loop: the objects of the current scene, the scene builders
// that the start hands in, and one frame (a pending scene load, then Start, then Update).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// Runs only Awake, Start and Update; Unity also steps FixedUpdate and physics each frame,
        /// so here bodies never move by velocity or gravity and contacts come only from Program.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.seconds = seconds;
            if (pending != null)
            {
                objects.RemoveAll(o => !o.kept);
                var scene = pending;
                pending = null;
                builders[scene]();
                Wake();
            }
            foreach (var b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in Behaviours())
                if (Live(b)) b.Call("Update");
        }

        internal static void Wake()
        {
            foreach (var b in Behaviours())
                if (!b.awoken && Live(b))
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (var o in objects)
                foreach (var c in o.components)
                    if (c is MonoBehaviour b) all.Add(b);
            return all;
        }

        static bool Live(Component c) => objects.Contains(c.gameObject) && c.gameObject.activeInHierarchy;
    }
}
