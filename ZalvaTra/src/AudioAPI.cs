/*
 * Wraps one audio device and its controller: the constructor binds to the first available device,
 * PlaySound plays a wave file named relative to the running assembly's folder, and TermAudio
 * disposes the controller and clears it.
 */
using System.IO;
using System.Reflection;

namespace ZalvaTra
{
    /// <summary>
    /// Audio class.
    /// </summary>
    public class AudioAPI
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AudioAPI()
        {
			audioDevice = Symbol.Audio.Device.AvailableDevices[0];
			audioController = new Symbol.Audio.Controller(audioDevice);
           
        }

        public void PlaySound(string fileName)
        {
            // A bare name such as "ok.wav" resolves to the folder holding the executable, not to
            // the current directory.
            string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string filePath = System.IO.Path.Combine(dir, fileName);
			audioController.PlayWaveFile(filePath);
		}

        /// <summary>
        /// Terminate Audio.
        /// </summary>
        public void TermAudio()
        {
            if (audioController != null)
            {
				audioController.Dispose();
           
                audioController = null;
            }
        }

        public Symbol.Audio.Device audioDevice = null;
        public Symbol.Audio.Controller audioController = null;
    }
}
