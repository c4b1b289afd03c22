// Stand-in for Unity's audio and vibration (not Unity): the speaker prints a line for each clip it
// starts, with its volume (times the listener volume) and pitch.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;

        public void Play()
        {
            speak(clip, volume, loop);
        }

        // Nothing sounds here, so there is nothing to stop.
        public void Stop() { }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            speak(clip, volume * volumeScale, false);
        }

        private void speak(AudioClip sound, float level, bool looping)
        {
            if (sound != null)
                Console.WriteLine("sound " + sound.name + " volume " + (level * AudioListener.volume).ToString("0.##") + " pitch " + pitch.ToString("0.##") + (looping ? " loop" : ""));
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("vibrate");
        }
    }
}
