using UnityEngine;

namespace DraneTro.Audio
{
    // A named sound; the engine stand-in has no audio output.
    public class AudioEvent : ScriptableObject
    {
        public bool loop;
    }
}
