using UnityEngine;

namespace DraneTro.Audio
{
    /// <summary>
    /// A named sound; the engine stand-in has no audio output, so the event only keeps its state.
    /// </summary>
    public class AudioEvent : ScriptableObject
    {
        public AudioClip[] clips;
        public bool loop;

        public bool playing { get; private set; }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
