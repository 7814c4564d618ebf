// Stand-in for the game engine's built-in components and assets (UnityEngine). Nothing is simulated:
// a Rigidbody only keeps its velocity, and the start sends the contacts. Clips and sprites are
// named placeholders. The AudioSource stands for the speakers and prints each sound that would be heard.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position => transform.position;
    }

    public class Collider : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        bool playing;
        string heard;

        public void Play() => playing = true;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute && volume * volumeScale > 0) Console.WriteLine($"sound: {clip.name}, volume {volumeScale}");
        }

        void Update()
        {
            var now = playing && !mute && volume > 0 ? $"{clip.name}{(loop ? " (looping)" : "")}, volume {volume}" : null;
            if (now != null && now != heard) Console.WriteLine("sound: " + now);
            heard = now;
        }
    }
}
