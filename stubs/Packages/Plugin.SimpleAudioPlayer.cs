// Stands in for the NuGet package Xam.Plugin.SimpleAudioPlayer (namespace Plugin.SimpleAudioPlayer):
// CrossSimpleAudioPlayer.Current, a player with no sound output: Load reads nothing and Play does
// nothing.
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(Stream audioStream);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SilentPlayer();

        private class SilentPlayer : ISimpleAudioPlayer
        {
            public bool Load(Stream audioStream) => audioStream != null;

            public void Play()
            {
            }
        }
    }
}
