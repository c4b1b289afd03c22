/*
 * A target that, after the base Broken ends the game, spawns an explosion at its position, plays
 * its sound and shakes the camera for 2 seconds at strength 1.
 */
using UnityEngine;
using ELROREL.Core.gbb;


namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/TV")]
    public class TV : DestroyObject
    {
        public GameObject prefab_Explosion;
        public AudioClip sound_Explosion;

        public override void Broken()
        {
            base.Broken();
            Instantiate(prefab_Explosion, myTransform.position, Quaternion.identity);
            GetSoundManager.PlayEffect(sound_Explosion);
            GameManager.Instance.cameraManager.Shake(2f, 1f);
        }
    }
}
