/*
 * A plain singleton (not a MonoBehaviour) that turns raw touch and accelerometer readings into
 * click, shake and slide callbacks. It does not update itself: GameManager calls Update each frame
 * of the Game flow. Update first refreshes the tracked touch, then runs every detector, and each
 * detector returns early or skips when nobody is subscribed. Dispose drops all subscribers and the
 * singleton instance.
 */
#region Headers

using UnityEngine;

using System;

#endregion

namespace Assets.Game.Scripts
{
    public class InputManager
    {
        #region Data

        private static InputManager _Instance;

        #endregion

        #region Events

        public Action<Vector2> onClick;
        public Action onShake;

        public Action<Vector2> onSlideBegan;
        public Action<Vector2> onSlideMoved;
        public Action<Vector2, Vector2> onSlideEnded;

        #endregion

        #region Methods

        /// <summary>
        /// Keeps its last value while no finger is down, so the handlers also check
        /// Input.touchCount.
        /// </summary>
        private Touch _touch;

        private float _currentAccelerationY;
        private float _lastAccelerationY;
        private float _deltaAccelerationY;

        private Vector2 _startTouchPosition;
        private Vector2 _endTouchPosition;

        #endregion

        #region Property

        public static InputManager Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new InputManager();
                return _Instance;
            }
        }

        #endregion

        #region Constructor

        private InputManager() { }

        #endregion

        #region Custom_Methods

        /// <summary>
        /// Follows the same finger from frame to frame by fingerId. If that finger is gone, it
        /// switches to the first touch.
        /// </summary>
        private void setTouch()
        {

            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    if (Input.touches[i].fingerId == _touch.fingerId)
                    {
                        _touch = Input.touches[i];
                        return;
                    }
                }
                _touch = Input.touches[0];
            }
        }

        private void clickHandler()
        {
            if (onClick == null)
                return;

            if (Input.touchCount > 0 && _touch.phase == TouchPhase.Began)
            {
                onClick(_touch.position);
            }
        }

        /// <summary>
        /// Compares Y acceleration (in g) between consecutive polls and fires on a jump above 2.
        /// For example, -1 to 1.2 gives 2.2 and fires. It can fire on every poll while the jumps
        /// continue.
        /// </summary>
        private void shakeHandler()
        {
            if (onShake == null)
                return;

            _currentAccelerationY = Input.acceleration.y;
            _deltaAccelerationY = Mathf.Abs(_currentAccelerationY - _lastAccelerationY);
            _lastAccelerationY = _currentAccelerationY;

            if (_deltaAccelerationY > 2)
            {
                onShake();
            }
        }

        /// <summary>
        /// The start position saved at Began is paired with the position at Ended. Canceled touches
        /// are not reported.
        /// </summary>
        private void slideHandler()
        {
            if (Input.touchCount > 0)
            {
                if (_touch.phase == TouchPhase.Began)
                {
                    _startTouchPosition = _touch.position;
                    if (onSlideBegan != null)
                        onSlideBegan(_startTouchPosition);
                }
                else if (_touch.phase == TouchPhase.Moved || _touch.phase == TouchPhase.Stationary)
                {
                    if (onSlideMoved != null)
                        onSlideMoved(_touch.position);
                }
                else if (_touch.phase == TouchPhase.Ended)
                {
                    _endTouchPosition = _touch.position;
                    if (onSlideEnded != null)
                        onSlideEnded(_startTouchPosition, _endTouchPosition);
                }
            }
        }

        #endregion

        public void Update(float deltaTime)
        {
            setTouch();
            clickHandler();
            shakeHandler();
            slideHandler();
        }

        /// <summary>
        /// Clears handlers and the instance; the next Instance call creates a new object.
        /// </summary>
        public void Dispose()
        {
            onClick = null;
            onShake = null;
            onSlideBegan = null;
            onSlideMoved = null;
            onSlideEnded = null;

            _Instance = null;
        }
    }
}
