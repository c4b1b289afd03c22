/*
 * A foot target that is hit with a hammer. After the base hp logic, Hit starts the hammer
 * "beating" clip unless it is already playing. It shakes the camera lightly while hp remains and
 * harder on the breaking hit. The hammer clip's event calls Beating through
 * HammerAnimationEventHandler, which spawns the impact effect and picks sounds by the hp left.
 */
using UnityEngine;
using ELROREL.Core.gbb;


namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/Foot")]
    public class Foot : DestroyObject {

        public Animation anim_Hammer;

        public Transform point_Beating;
        public GameObject prefab_Beating;
        public AudioClip sound_Beating;
        public AudioClip sound_Scream;
        public AudioClip sound_BigScream;


        public override void Hit()
        {
            base.Hit();

            if (!anim_Hammer.IsPlaying("beating"))
            {
                anim_Hammer.Play("beating");
            }

            // Read after base.Hit, so the hit that brings hp to 0 takes the strong shake.
            if (hp > 0)
            {
                GameManager.Instance.cameraManager.Shake(0.25f, 0.3f);
            }
            else
            {
                GameManager.Instance.cameraManager.Shake(1f, 1f);
            }

        }

        public void Beating()
        {
            GameObject.Instantiate(prefab_Beating, point_Beating.position, Quaternion.identity);



            // Hp is read when the animation event fires, which can come after later hits have
            // changed it.
            if (hp > 0)
            {

                GetSoundManager.PlayEffect(sound_Beating, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
                GetSoundManager.PlayEffect(sound_Scream, 0.6f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
            }
            else
            {
                GetSoundManager.PlayEffect(sound_Beating, 0.6f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
                GetSoundManager.PlayEffect(sound_BigScream);
            }
        }


    }
}
