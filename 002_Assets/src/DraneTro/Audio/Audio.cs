namespace DraneTro.Audio
{
    public static class Audio
    {
        public static void Init(AudioEvent[] events)
        {
        }

        public static AudioPlayer GetPlayer(string eventName)
        {
            return default(AudioPlayer);
        }
    }
}
