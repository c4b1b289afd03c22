/*
 * A DestroyObject whose hits play a shake sound and a plunger "poke" clip after the base hp logic.
 * When broken, it hides the plunger, spawns an explosion, plays its sound and shakes the camera
 * for 2 seconds at strength 1.
 */
using UnityEngine;
using ELROREL.Core.gbb;
using ELROREL.Core;


namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/Closestool")]
    public class Closestool : DestroyObject
    {
        public Animation anim_Plunger;
        public GameObject prefab_Explosion;

        public AudioClip sound_Explosion;
        public AudioClip sound_Shake;

        public override void Hit()
        {
            base.Hit();
            GetSoundManager.PlayEffect(sound_Shake, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
            anim_Plunger.Play("poke");
        }

        public override void Broken()
        {
            base.Broken();
            anim_Plunger.gameObject.SetActive(false);
            Instantiate(prefab_Explosion, myTransform.position, Quaternion.identity);
            GetSoundManager.PlayEffect(sound_Explosion);
            GameManager.Instance.cameraManager.Shake(2, 1);
        }
    }
}
