/*
 * A target that explodes when broken. After the base Broken ends the game, it spawns an explosion,
 * plays its sound, shakes the camera and throws every role with an explosion force. The roles
 * launched this way are the ones GameManager's Over state later removes once they are 1000 units
 * out.
 */
using UnityEngine;
using ELROREL.Core.gbb;


namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/GasTank")]
    public class GasTank : DestroyObject
    {
        public GameObject prefab_Explosion;

        public AudioClip sound_Explosion;

        public override void Broken()
        {
            base.Broken();

            Instantiate(prefab_Explosion, myTransform.position, Quaternion.identity);
            GetSoundManager.PlayEffect(sound_Explosion);
            GameManager.Instance.cameraManager.Shake(2, 2);

            for (int i = GameManager.Instance.roles.Count - 1; i >= 0; i--)
            {
                // Force 500 within radius 500 of the tank, with an upward modifier of 3 that lifts
                // the roles as well as pushing them away.
                GameManager.Instance.roles[i].myRigidbody.AddExplosionForce(500, myTransform.position, 500, 3);
            }
        }
    }
}
