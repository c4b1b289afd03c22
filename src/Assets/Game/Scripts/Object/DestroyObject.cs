/*
 * Base for every breakable target. Hit removes one hp per call, switches to Damaged at
 * damagedHpValue and calls Broken at zero, which ends the game through GameManager. Each accepted
 * hit also plays the "hit" clip, starts the particle system if idle and adds a combo. The visible
 * model is chosen by enabling one of three child objects in SetState. Hits from clicks are
 * resolved through GetDestroyObjectFromCollider.
 */
#region Headers

using UnityEngine;

#endregion

namespace Assets.Game.Scripts.Object
{
	public abstract class DestroyObject : MonoBehaviour
	{

        #region Components

        public GameObject myGameObject;
        public Transform myTransform;
        public Animation myAnimation;

        public DestroyObjectState state = DestroyObjectState.Normal;
        /// <summary>
        /// Indexed by state: 0 Normal, 1 Damaged, 2 Broken. SetState needs at least three entries.
        /// </summary>
        public GameObject[] objects;

        public ParticleSystem particle;

        #endregion


        #region Attributes

        public int luck = 5;
        public int hp = 30;
        /// <summary>
        /// Hp at or below this value (and above 0) switches a Normal object to Damaged.
        /// </summary>
        public int damagedHpValue = 15;

        #endregion

        void Reset()
        {
            myGameObject = gameObject;
            myTransform = GetComponent<Transform>();
            myAnimation = GetComponent<Animation>();
        }

        void Awake()
        {
            // The integer Random.Range excludes its maximum, so luck + 1 makes the range
            // symmetric. With hp 30 and luck 5, starting hp is 25 to 35.
            this.hp += UnityEngine.Random.Range(-luck, luck + 1);
        }

        public void SetState(DestroyObjectState state)
        {
            // Every variant is hidden first so that exactly one stays active afterward.
            for (int i = 0; i < this.objects.Length; i++)
            {
                this.objects[i].SetActive(false);
            }

            this.state = state;

            switch (state)
            {
                case DestroyObjectState.Normal:
                    this.objects[0].SetActive(true);
                    break;
                case DestroyObjectState.Damaged:
                    this.objects[1].SetActive(true);
                    break;
                case DestroyObjectState.Broken:
                    this.objects[2].SetActive(true);
                    break;
            }
        }

        public virtual void Hit()
        {
            // Once Broken, further hits change nothing and no longer count as combos.
            if (state != DestroyObjectState.Broken)
            {
                hp--;
                if (hp <= 0)
                {
                    // The virtual Broken runs first, so a subclass's break effects happen before
                    // the hit clip below.
                    Broken();
                }
                else if (hp <= damagedHpValue)
                {
                    // Entered only from Normal, so later hits in Damaged do not re-run SetState.
                    if (state == DestroyObjectState.Normal)
                        SetState(DestroyObjectState.Damaged);
                }


                myAnimation.Play("hit");

                if (!particle.isPlaying)
                {
                    particle.Play();
                }

                GameManager.Instance.Combos();

            }
        }

        public virtual void Broken()
        {
            SetState(DestroyObjectState.Broken);

            GameManager.Instance.GameOver();
        }

        /// <summary>
        /// Looks on the rigidbody's object rather than the collider's own, so child colliders of a
        /// target resolve to it.
        /// </summary>
        public static DestroyObject GetDestroyObjectFromCollider(Collider col)
        {
            if (col.CompareTag("DestroyObject") && col.attachedRigidbody != null)
            {
                return col.attachedRigidbody.GetComponent<DestroyObject>();
            }
            return null;
        }

	}
}
