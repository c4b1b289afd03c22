/*
 * Times a group by frame time alone: Play restarts the clock, and Update adds each frame's delta
 * until duration is reached, then stops and calls onFinished. Calling Play while the group is
 * running restarts it from zero; with a duration of 0, the first update finishes it.
 */
using System;
using UnityEngine;


namespace ELROREL.UI.Tween
{
    /// <summary>
    /// Tween组: Play runs the group for its duration, then calls onFinished once.
    /// </summary>
    [AddComponentMenu("ELROREL/UI/Tween/UITweenGroup")]
    public class UITweenGroup : MonoBehaviour
    {
        public float duration = 1f;

        public Action<UITweenGroup> onFinished;

        private float _time;
        private bool _isPlaying;

        public void Play()
        {
            _time = 0;
            _isPlaying = true;
        }

        void Update()
        {
            if (!_isPlaying)
                return;

            _time += Time.deltaTime;
            if (_time >= duration)
            {
                _isPlaying = false;
                if (onFinished != null)
                    onFinished(this);
            }
        }
    }
}
