/*
 * Holds resources set on a scene object (role prefabs, per-level settings and audio clips) on one
 * component that registers itself as a static instance in Awake and is kept alive across scene
 * loads.
 */
using UnityEngine;


namespace ELROREL.Core
{
    [AddComponentMenu("ELROREL/Core/GlobalRes")]
    public class GlobalRes : MonoBehaviour
    {
        #region 实例字段

        private static GlobalRes _Instance;
        #endregion


        /// <summary>
        /// LocalData sizes its saved per-level array by this count.
        /// </summary>
        public const int LEVEL_NUMBER = 6;
        public RoleData[] Roles;
        public LevelData[] Levels;

        public AudioClip Music_Login;
        public AudioClip Music_Game;
        public AudioClip Sound_GameOver;

        #region 属性

        public static GlobalRes Instance
        {
            get { return _Instance; }
        }

        #endregion

        void Awake()
        {
            // A later Awake on another copy replaces this reference, and Instance stays null until
            // some Awake has run.
            _Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    [System.Serializable]
    public class RoleData
    {
        public GameObject prefab;
    }


    [System.Serializable]
    public class LevelData
    {
        public string iOS_LeaderboardId;
        public string Android_LeaderboardId;

        public string name;
        public string sceneName;
        public int openPrice;
        public float oneShitScore;
        public float twoShitScore;
        public float threeShitScore;
    }

}
