/*
 * Registry of AudioEvent assets keyed by their bare name, handing out players for lookups by name
 * or by Resources path.
 */
using System.Collections.Generic;

namespace DraneTro.Audio
{
    public static class Audio
    {
        private static readonly Dictionary<string, AudioEvent> s_events = new Dictionary<string, AudioEvent>();

        /// <summary>
        /// Events are found by their asset name (the last part of a Resources path).
        /// </summary>
        public static void Init(AudioEvent[] events)
        {
            s_events.Clear();
            foreach (var audioEvent in events)
            {
                if (audioEvent != null)
                    s_events[Name(audioEvent.name)] = audioEvent;
            }
        }

        public static AudioPlayer GetPlayer(string eventName)
        {
            AudioEvent audioEvent;
            return s_events.TryGetValue(Name(eventName), out audioEvent) ? new AudioPlayer(audioEvent) : default(AudioPlayer);
        }

        private static string Name(string path)
        {
            // "Sfx/Ui/Click" gives "Click"; with no '/', LastIndexOf gives -1 and the whole string
            // is kept.
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
