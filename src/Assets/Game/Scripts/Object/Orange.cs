/*
 * A target that replaces the base hit logic: hp counts oranges, not single hits. Each hit poses
 * the hand's pinch clip one tenth of a second further. The eleventh hit bursts the current orange,
 * costs one hp and either ends the game or plays the pick-up clip for the next orange. Broken
 * skips the base state change and only ends the game and plays a sound.
 */
using UnityEngine;
using ELROREL.Core.gbb;

namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/Orange")]
    public class Orange : DestroyObject
    {
        public Animation anim_Hand;
        public ParticleSystem particle_OrangeExplosion;

        public AudioClip sound_OrangeExplosion;
        public AudioClip sound_Over;

        private int _handCurrentFrame = 0;

        /// <summary>
        /// Does not call base.Hit. Tracing from frame 0, hits 1 to 10 pose times 0.1 to 1.0. Hit 11
        /// poses 1.1, resets to 0 and bursts the orange.
        /// </summary>
        public override void Hit()
        {
            if (hp > 0)
            {
                _handCurrentFrame++;
                playHandAnimationFrame(_handCurrentFrame);
                if (_handCurrentFrame > 10)
                {
                    _handCurrentFrame = 0;
                    myGameObject.SetActive(false);
                    particle_OrangeExplosion.Play();
                    GetSoundManager.PlayEffect(sound_OrangeExplosion, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
                    GameManager.Instance.cameraManager.Shake(0.5f, 0.3f);

                    hp--;

                    if (hp <= 0)
                    {
                        Broken();
                    }
                    else
                    {
                        anim_Hand.Play("hand@pickorange");
                    }
                }

                // Counts a combo on every hit while hp remains, not only on bursts.
                GameManager.Instance.Combos();
            }
        }

        public override void Broken()
        {
            GameManager.Instance.GameOver();
            GetSoundManager.PlayEffect(sound_Over);
        }

        /// <summary>
        /// Speed 0 freezes the clip at the set time; frame 3 shows the pose at 0.3 seconds.
        /// </summary>
        private void playHandAnimationFrame(int frame)
        {
            anim_Hand["hand@pinch"].time = frame * 0.1f;
            anim_Hand["hand@pinch"].speed = 0;
            anim_Hand.Play("hand@pinch");
        }
    }
}
