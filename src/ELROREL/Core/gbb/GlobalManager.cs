using UnityEngine;


namespace ELROREL.Core.gbb
{
    /// <summary>
    /// Holds the music and effect speakers and the shared timers on one object that survives scene
    /// loads; made on first use.
    /// </summary>
    [AddComponentMenu("ELROREL/Core/gbb/GlobalManager")]
    public class GlobalManager : MonoBehaviour
    {
        #region 实例字段

        private static GlobalManager _Instance;

        #endregion

        public AudioSource music;
        public AudioSource effect;
        public TimerManager timerManager = new TimerManager();

        #region 属性

        public static GlobalManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    var go = new GameObject("gbb");
                    DontDestroyOnLoad(go);
                    _Instance = go.AddComponent<GlobalManager>();
                    _Instance.music = go.AddComponent<AudioSource>();
                    _Instance.music.loop = true;
                    _Instance.effect = go.AddComponent<AudioSource>();
                }

                return _Instance;
            }
        }

        #endregion

        void Update()
        {
            timerManager.Update(Time.deltaTime);
        }
    }
}
