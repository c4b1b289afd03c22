#region Headers

using UnityEngine;

using DG.Tweening;

#endregion

namespace Assets.Game.Scripts
{

    [AddComponentMenu("Game/CameraManager")]
    public class CameraManager : MonoBehaviour
    {
        public Transform mainCamera;

        public Animation myAnimation;
        public string animationStart;
        public string animationEnd;

        /// <summary>
        /// Plays the start animation.
        /// </summary>
        public void PlayStartAnimation()
        {
            // An empty clip name means no start animation is configured.
            if (!string.IsNullOrEmpty(animationStart))
                myAnimation.CrossFade(animationStart);
        }

        /// <summary>
        /// Plays the end animation.
        /// </summary>
        public void PlayEndAnimation()
        {
            if (!string.IsNullOrEmpty(animationEnd))
                myAnimation.CrossFade(animationEnd);
        }

        /// <summary>
        /// Shake the specified duration and strength.
        /// </summary>
        /// <param name="duration">Duration.</param>
        /// <param name="strength">Strength.</param>
        public void Shake(float duration, float strength)
        {
            // The shake is skipped while any tween on the camera is running, so overlapping hits
            // never stack shakes; on completion the camera snaps back to the local origin.
            if (!DOTween.IsTweening(mainCamera))
                mainCamera.DOShakePosition(duration, strength).OnComplete(() => { mainCamera.localPosition = Vector3.zero; });
        }
    }
}
