/*
 * A dancing character placed by GameManager and LoginModule. Awake applies the inspector's center
 * of mass to its rigidbody, which affects how explosions spin it. RandomPlayDance starts one of
 * the stateDances at random, and Play cross-fades to a named Animator state.
 */
using UnityEngine;


namespace Assets.Game.Scripts.Role
{
    [AddComponentMenu("Game/Role/RoleObject")]
    public class RoleObject : MonoBehaviour
    {
        /// <summary>
        /// Passed to Animator.CrossFade, whose second argument is a normalized transition duration.
        /// </summary>
        public const float TRANSITION_DURATION = 1f;

        
        public GameObject myGameObject;
        public Transform myTransform;
        public Rigidbody myRigidbody;
        public Vector3 centerOfMass;
        public Animator myAnimator;

        public string[] stateDances;
        void Reset()
        {
            myGameObject = gameObject;
            myTransform = GetComponent<Transform>();
            myRigidbody = GetComponent<Rigidbody>();
        }

        void Awake()
        {
            // Replaces the center of mass Unity would compute from the colliders.
            myRigidbody.centerOfMass = centerOfMass;
        }

        public void Play(string stateName)
        {
            myAnimator.CrossFade(stateName, TRANSITION_DURATION);
        }

        public void RandomPlayDance()
        {
            // The integer Random.Range excludes its maximum, so every index can be chosen, and
            // stateDances needs at least one entry.
            string _stateDanceName = stateDances[UnityEngine.Random.Range(0, stateDances.Length)];
            myAnimator.Play(_stateDanceName);
        }
    }
}
