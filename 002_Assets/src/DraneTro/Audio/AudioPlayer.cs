namespace DraneTro.Audio
{
    // The engine stand-in has no audio output: Play and Stop do nothing.
    public struct AudioPlayer
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
