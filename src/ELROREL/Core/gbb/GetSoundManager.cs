/*
 * Routes sound to GlobalManager's two speakers. Background music swaps the clip on the music
 * speaker and restarts it; effects play one-shot on the other speaker, whose pitch is set first
 * and stays in place for later effects.
 */
using UnityEngine;


namespace ELROREL.Core.gbb
{
    /// <summary>
    /// 声音管理
    /// </summary>
    public static class GetSoundManager
    {
        /// <summary>
        /// Loops one music clip in place of the last.
        /// </summary>
        public static void PlayBackground(AudioClip clip)
        {
            var music = GlobalManager.Instance.music;
            music.clip = clip;
            music.Play();
        }

        public static void StopBackground()
        {
            GlobalManager.Instance.music.Stop();
        }

        public static void PlayEffect(AudioClip clip, float volume = 1f, float pitch = 1f)
        {
            var effect = GlobalManager.Instance.effect;
            effect.pitch = pitch;
            effect.PlayOneShot(clip, volume);
        }
    }
}
