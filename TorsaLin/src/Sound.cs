using Plugin.SimpleAudioPlayer;
using System.Reflection;
using System.IO;

namespace TorsaLin
{
    public static class Sound
    {
        public static void Success()
        {
        }

        /// <summary>
        /// Loads the embedded "TorsaLin.Sounds.exclam.wav" into the shared player each time it
        /// plays; no sound plays if the resource is missing.
        /// </summary>
        public static void Error()
        {
            var player = CrossSimpleAudioPlayer.Current;
            var stream = GetStreamFromFile("exclam.wav");
            if (stream != null)
            {
                player.Load(stream);
                player.Play();
            }
        }

        static Stream GetStreamFromFile(string filename)
        {
            var strResourceID = "TorsaLin.Sounds." + filename;
            var assembly = typeof(Sound).GetTypeInfo().Assembly;
            return assembly.GetManifestResourceStream(strResourceID);
        }
    }
}
