/*
 * A flying plate spawned by Plate. When it touches anything tagged Ground or Player it spawns a
 * broken effect at its rigidbody position, plays a sound at random pitch 0.8–1.2 and destroys its
 * own GameObject. Reset fills the component references when the script is added or reset in the
 * editor.
 */
using UnityEngine;
using ELROREL.Core.gbb;
using ELROREL.Core;



namespace Assets.Game.Scripts.Object.ChildObject
{
    [AddComponentMenu("Game/Object/ChildObject/SimulationPlate")]
    public class SimulationPlate : MonoBehaviour
    {
        public GameObject myGameObject;
        public Rigidbody myRigidbody;
        public GameObject prefab_Broken;
        public AudioClip sound_Broken;

        void Reset()
        {
            myGameObject = gameObject;
            myRigidbody = GetComponent<Rigidbody>();

        }


        void OnCollisionEnter(Collision col)
        {
            if (col.collider.CompareTag("Ground") || col.collider.CompareTag("Player"))
            {
                Instantiate(prefab_Broken, myRigidbody.position, Quaternion.identity);
                GetSoundManager.PlayEffect(sound_Broken, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
                Destroy(myGameObject);
            }
        }
    }
}
