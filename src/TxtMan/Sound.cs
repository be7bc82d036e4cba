using System.IO;
using System.Media;

namespace TxtMan
{
    class Sound
    {
        readonly string sPath;

        public Sound(string sPath)
        {
            this.sPath = sPath;
        }

        /// <summary>
        /// Plays the .wav file without waiting for it; a missing file plays nothing.
        /// </summary>
        public void Play()
        {
            if (File.Exists(sPath))
            {
                new SoundPlayer(sPath).Play();
            }
        }
    }
}
