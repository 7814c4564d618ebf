// Stand-in for the game engine's plain values and global settings (UnityEngine): vectors, rotations,
// frame time, random numbers, gravity and the application's save folder and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Time
    {
        internal static float seconds;
        public static float timeScale = 1;

        public static float deltaTime => seconds * timeScale;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Physics
    {
        public static Vector3 gravity;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarRunner") + Path.DirectorySeparatorChar;

        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and returns; Unity's Application.Quit also shuts the player down,
        /// so Program's read loop must stop on the flag itself.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
