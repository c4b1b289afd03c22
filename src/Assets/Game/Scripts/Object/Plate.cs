/*
 * A target that throws a plate on every hit. After the base hp logic, Hit spawns a SimulationPlate
 * at point and gives it a random force and torque. Each axis is drawn on its own between the
 * matching min and max vectors. Broken adds an end sound to the base game-over handling.
 */
using UnityEngine;
using Assets.Game.Scripts.Object.ChildObject;
using ELROREL.Core.gbb;



namespace Assets.Game.Scripts.Object
{
    [AddComponentMenu("Game/Object/Plate")]
    public class Plate : DestroyObject {

        public Transform point;
        public Vector3 minForce;
        public Vector3 maxForce;
        public Vector3 minTorque;
        public Vector3 maxTorque;
        public GameObject prefab_Plate;

        public AudioClip sound_Slide;
        public AudioClip sound_Over;

        public override void Hit ()
        {
            base.Hit ();

            GetSoundManager.PlayEffect(sound_Slide, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));

            var _go = Instantiate (prefab_Plate, point.position, point.rotation);
            var _plate = _go.GetComponent<SimulationPlate>();

            // Float Random.Range includes both ends, so each axis can reach exactly its min or
            // max.
            var _force = new Vector3(UnityEngine.Random.Range(minForce.x, maxForce.x), 
                UnityEngine.Random.Range(minForce.y, maxForce.y), 
                UnityEngine.Random.Range(minForce.z, maxForce.z));

            var _torque = new Vector3(UnityEngine.Random.Range(minTorque.x, maxTorque.x),
                UnityEngine.Random.Range(minTorque.y, maxTorque.y),
                UnityEngine.Random.Range(minTorque.z, maxTorque.z));

            // VelocityChange applies the values directly as velocity, ignoring the plate's mass.
            _plate.myRigidbody.AddForce(_force, ForceMode.VelocityChange);
            _plate.myRigidbody.AddTorque(_torque, ForceMode.VelocityChange);
        }

        public override void Broken()
        {
            base.Broken();
            GetSoundManager.PlayEffect(sound_Over);
        }
    }
}
