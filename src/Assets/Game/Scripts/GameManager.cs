/*
 * Runs one round: a state flow that goes Init, Start, Game, then Over, driven by the flow property
 * and polled each frame by Update through run. Init builds the dancing roles and hooks one gesture
 * into InputManager. Start waits on the shared timer, then shows the guide and the countdown
 * before switching to Game. Game advances the timers, input polling, play time and the combo
 * timeout. A DestroyObject that breaks calls GameOver, which plays the end effects, shows the
 * result later and starts removing roles that fly too far away.
 */
#region Headers

using UnityEngine;
using ELROREL.Core;
using ELROREL.Core.gbb;

using System;
using System.Collections.Generic;

using Assets.Game.Scripts.UI;
using Assets.Game.Scripts.Role;
using Assets.Game.Scripts.Object;
using ELROREL.Core.Helper;

#endregion

namespace Assets.Game.Scripts
{
    [AddComponentMenu("Game/GameManager")]
    public class GameManager : MonoBehaviour
    {
        #region Data

        /// <summary>
        /// Set in Awake, so the most recently awakened GameManager is the one every object reaches
        /// through Instance.
        /// </summary>
        private static GameManager _Instance;

        /// <summary>
        /// Cached lazily by MainCamera; Unity's overloaded null check makes a destroyed camera look
        /// null, so the getter queries Camera.main again.
        /// </summary>
        private static Camera _MainCamera;

        /// <summary>
        /// Static and shared with other code; set true during Init, false when Game begins, and
        /// also toggled by Play and Pause.
        /// </summary>
        public static bool IsPause = false;

        #endregion

        #region Element

        /// <summary>
        /// One role is created per entry, parented to it and reset to its local origin.
        /// </summary>
        public Transform[] createRolePoints;

        #endregion

        #region Targets

        /// <summary>
        /// The single target hit by the shake and slide gestures; clicks instead find their target
        /// by raycast.
        /// </summary>
        public DestroyObject destroyObject;

        #endregion

        #region Game

        /// <summary>
        /// Read only once in configInputManager, so changing it after Init subscribes no new
        /// handler.
        /// </summary>
        public Gesture gesture = Gesture.Click;

        public Direction slideDirection = Direction.Up;
        /// <summary>
        /// Fraction of a screen side; configInputManager turns it into pixels in _minSlideDistance.
        /// </summary>
        [Range(0, 1f)]
        public float minSlideDistance = 0.2f;

        public GameObject prefab_Click;

        public AudioClip sound_Click;

        #endregion

        #region Game Info

        public float playtime = 0;
        /// <summary>
        /// Seconds allowed between hits before the combo count drops to zero in updateCombosTimer.
        /// </summary>
        public float combosDuration = 0.125f;

        public int combos = 0;

        #endregion

        #region Manager

        public List<RoleObject> roles;

        public CameraManager cameraManager;

        public InputManager inputManager;

        public TimerManager gameTimerManager = new TimerManager();

        #endregion

        #region Methods

        private float _combosTimer;
        private float _checkRoleOutBoundaryTime;
        /// <summary>
        /// Slide threshold in screen pixels, computed in configInputManager from minSlideDistance
        /// and the screen size.
        /// </summary>
        private float _minSlideDistance;

        #endregion

        #region Property

        public static GameManager Instance
        {
            get { return _Instance; }
        }

        public static Camera MainCamera
        {
            get
            {
                if (_MainCamera == null)
                    _MainCamera = Camera.main;
                return _MainCamera;
            }
        }

        #endregion

        #region Unity_Messages

        /// <summary>
        /// Restores Time.timeScale in case an earlier scene left the game paused at 0.
        /// </summary>
        private void Awake()
        {
            _Instance = this;
            Time.timeScale = 1;
            flow = GameFlow.Init;
        }

        private void Start()
        {
            AdsHelper.Instance.ShowBannerView();
            flow = GameFlow.Start;
        }

        private void Update()
        {
            run();
        }

        /// <summary>
        /// Dispose clears every input handler and the singleton, so the next scene's
        /// InputManager.Instance builds a fresh object without handlers pointing at this destroyed
        /// manager.
        /// </summary>
        private void OnDestroy()
        {
            InputManager.Instance.Dispose();

        }
        #endregion

        #region Custom_Methods

        #region flow

        private GameFlow _flow;

        public GameFlow flow
        {
            get { return _flow; }
            // A value equal to the current _flow is ignored. Each initX method stores the new
            // value in _flow itself, so this setter only chooses which one runs.
            set
            {
                if (_flow == value)
                    return;

                switch (value)
                {
                    case GameFlow.Init:
                        initInit();
                        break;
                    case GameFlow.Start:
                        initStart();
                        break;
                    case GameFlow.Game:
                        initGame();
                        break;
                    case GameFlow.Over:
                        initOver();
                        break;
                }
            }
        }

        private void initInit()
        {
            Debug.Log("[GameManager]:Init");
            _flow = GameFlow.Init;

            // Paused from here until initGame, so runGame does nothing even if the flow reaches
            // Game early.
            IsPause = true;
            inputManager = InputManager.Instance;


            createRoles();

            configInputManager();

            cameraManager.PlayStartAnimation();

            GetSoundManager.StopBackground();

        }

        private void initStart()
        {
            Debug.Log("[GameManager]:Start");
            _flow = GameFlow.Start;

            UIGuide.HideUIGuide();

            UICountdown.HideUICountdown();

            UIGame.HideUIGame();

            UIResult.HideUIResult();


            // The callback gets 2 as its argument to the shared timer. It chains guide, then
            // countdown, then the switch to Game, each step starting from the previous step's
            // close callback.
            GetTimeManager.timerManager.Regist((t) =>
            {
                var id = OptionManager.SelectLevelId;
                UIGuide.ShowUIGuide(id, () =>
                {
                    UIGuide.HideUIGuide();
                    UICountdown.ShowUICountdown(() =>
                    {
                        UICountdown.HideUICountdown();
                        flow = GameFlow.Game;
                    });
                });
            }, 2);


        }

        private void initGame()
        {
            Debug.Log("[GameManager]:Game");
            _flow = GameFlow.Game;

            // Every per-round counter is reset here, so a new Game starts from zero play time and
            // no combo.
            IsPause = false;
            playtime = 0;
            combos = 0;
            _combosTimer = 0;
            _checkRoleOutBoundaryTime = 0;


            UIGame.ShowUIGame();

            GetSoundManager.PlayBackground(GlobalRes.Instance.Music_Game);
        }

        private void initOver()
        {
            Debug.Log("[GameManager]:Over");
            _flow = GameFlow.Over;

            cameraManager.PlayEndAnimation();

            GetSoundManager.StopBackground();

            UIGame.HideUIGame();

            // Gives the end animation and effects time to play before the result UI appears.
            GetTimeManager.timerManager.Regist((t) =>
            {
                UIResult.ShowUIResult();
            }, 2);
        }

        private void run()
        {
            switch (_flow)
            {
                case GameFlow.Init:
                    runInit();
                    break;
                case GameFlow.Start:
                    runStart();
                    break;
                case GameFlow.Game:
                    runGame();
                    break;
                case GameFlow.Over:
                    runOver();
                    break;
            }
        }

        private void runInit()
        {
        }

        private void runStart()
        {
        }

        /// <summary>
        /// Input is polled only from here, so clicks, shakes and slides act only in the Game flow
        /// while it is not paused.
        /// </summary>
        private void runGame()
        {
            if (IsPause)
                return;
            gameTimerManager.Update(Time.deltaTime);

            inputManager.Update(Time.deltaTime);

            updatePlaytime(Time.deltaTime);
            updateCombosTimer(Time.deltaTime);
        }

        /// <summary>
        /// After game over, roles thrown by explosions keep moving; this is the only state that
        /// culls them.
        /// </summary>
        private void runOver()
        {
            checkRoleOutBoundary(Time.deltaTime);
        }

        private void updatePlaytime(float deltaTime)
        {
            playtime += deltaTime;
            UIGame.ShowTime(playtime);
        }

        /// <summary>
        /// The timer is compared before it is advanced, so the reset happens on the frame after it
        /// passes combosDuration. At about 0.0167 s per frame, eight frames bring it to 0.133 and
        /// the ninth clears combos.
        /// </summary>
        private void updateCombosTimer(float deltaTime)
        {
            if (combos > 0)
            {
                if (_combosTimer > combosDuration)
                {
                    combos = 0;
                }
                else
                    _combosTimer += deltaTime;
            }
        }

        /// <summary>
        /// Every role uses the first entry of GlobalRes.Instance.Roles.
        /// </summary>
        private void createRoles()
        {
            int selectId = 0;
            var go = GlobalRes.Instance.Roles[selectId].prefab;

            RoleObject role = null;

            roles = new List<RoleObject>();
            for (int i = 0; i < createRolePoints.Length; i++)
            {
                role = Instantiate(go).GetComponent<RoleObject>();
                roles.Add(role);

                role.myTransform.parent = createRolePoints[i];
                role.myTransform.localPosition = Vector3.zero;
                role.myTransform.localRotation = Quaternion.Euler(Vector3.zero);
                role.myTransform.localScale = Vector3.one;

                role.RandomPlayDance();
            }
        }

        /// <summary>
        /// Runs its check once every 2 seconds of accumulated deltaTime. The counter restarts at 0
        /// and the checking frame adds nothing. Removal walks backward so RemoveAt does not shift
        /// entries that are still to be visited.
        /// </summary>
        private void checkRoleOutBoundary(float deltaTime)
        {
            if (roles == null || roles.Count == 0)
                return;

            if (_checkRoleOutBoundaryTime >= 2)
            {
                _checkRoleOutBoundaryTime = 0;

                RoleObject _role = null;

                for (int i = roles.Count - 1; i >= 0; i--)
                {

                    _role = roles[i];
                    // A squared magnitude of 1,000,000 means 1000 world units from the origin.
                    if (_role.myTransform.position.sqrMagnitude >= 1000000)
                    {
                        roles.RemoveAt(i);
                        Destroy(_role.myGameObject);
                    }
                }
            }
            else
                _checkRoleOutBoundaryTime += deltaTime;

        }

        /// <summary>
        /// Subscribes only the handler that matches gesture. Vertical slides measure against the
        /// longer screen side and horizontal slides against the shorter one. For example, with
        /// 1080×1920 and 0.2, Up or Down needs 384 px and Left or Right needs 216 px.
        /// </summary>
        private void configInputManager()
        {
            if (gesture == Gesture.Click)
            {
                inputManager.onClick += onClickHandler;
            }
            else if (gesture == Gesture.Shake)
            {
                inputManager.onShake += onShakeHandler;
            }
            else if (gesture == Gesture.Slide)
            {
                if (slideDirection == Direction.Up || slideDirection == Direction.Down)
                {
                    _minSlideDistance = Screen.width > Screen.height ? Screen.width * minSlideDistance : Screen.height * minSlideDistance;
                }
                else
                {
                    _minSlideDistance = Screen.width < Screen.height ? Screen.width * minSlideDistance : Screen.height * minSlideDistance;
                }

                inputManager.onSlideBegan += onSlideBeganHandler;
                inputManager.onSlideMoved += onSlideMovedHandler;
                inputManager.onSlideEnded += onSlideEndedHandler;

            }
        }

        private void onClickHandler(Vector2 pos)
        {
            RaycastHit hit;
            // Only a collider tagged DestroyObject that has an attached Rigidbody carrying a
            // DestroyObject counts. Other hits do nothing.
            if (Physics.Raycast(MainCamera.ScreenPointToRay(pos), out hit))
            {
                var _destroyObject = DestroyObject.GetDestroyObjectFromCollider(hit.collider);
                if (_destroyObject != null)
                {
                    _destroyObject.Hit();
                    if (prefab_Click != null)
                    {
                        Instantiate(prefab_Click, hit.point, Quaternion.identity);
                    }
                    if (sound_Click != null)
                    {
                        // Random.Range with floats includes both ends, so pitch lies between 0.8
                        // and 1.2.
                        GetSoundManager.PlayEffect(sound_Click, 1f, 1f + UnityEngine.Random.Range(-0.2f, 0.2f));
                    }
                }
            }
        }

        private void onShakeHandler()
        {
            destroyObject.Hit();
            Handheld.Vibrate();
        }

        private void onSlideBeganHandler(Vector2 pos) { }

        private void onSlideMovedHandler(Vector2 pos) { }

        /// <summary>
        /// Only the net displacement from touch start to end matters. For Up with a 384 px
        /// threshold, a start at (500,200) and an end at (520,700) give dy 500, so it counts. Down
        /// and Left first require a negative component.
        /// </summary>
        private void onSlideEndedHandler(Vector2 start, Vector2 end)
        {
            var _direction = end - start;
            bool _isSlide = false;

            if (slideDirection == Direction.Up)
            {
                if (_direction.y >= _minSlideDistance)
                    _isSlide = true;
            }
            else if (slideDirection == Direction.Down)
            {
                if (_direction.y < 0 && Mathf.Abs(_direction.y) >= _minSlideDistance)
                    _isSlide = true;
            }
            else if (slideDirection == Direction.Left)
            {
                if (_direction.x < 0 && Mathf.Abs(_direction.x) >= _minSlideDistance)
                    _isSlide = true;
            }
            else if (slideDirection == Direction.Right)
            {
                if (_direction.x >= _minSlideDistance)
                    _isSlide = true;
            }

            if (_isSlide)
            {
                destroyObject.Hit();
            }
        }

        #endregion

        public void Play()
        {
            IsPause = false;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Setting timeScale to 0 also makes deltaTime 0, and IsPause stops runGame outright.
        /// </summary>
        public void Pause()
        {
            IsPause = true;
            Time.timeScale = 0;
        }

        /// <summary>
        /// Called by DestroyObject on each hit. It restarts the timeout, and the count is shown
        /// only from the second quick hit on.
        /// </summary>
        public void Combos()
        {
            combos++;
            _combosTimer = 0;

            if (combos > 1)
            {
                UIGame.ShowCombos(combos);
            }
        }

        public void GameOver()
        {
            flow = GameFlow.Over;
        }

        #endregion
    }
}
