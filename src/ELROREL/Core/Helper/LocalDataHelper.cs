/*
 * Persists player progress as JSON under one PlayerPrefs key: language, listener toggle, gold,
 * play count and per-level state. LocalDataHelper is a lazily created singleton whose data stays
 * null until ReadData runs. ReadData builds defaults, replaces them with the saved JSON when
 * present and fills in a language, and WriteData serializes the current object back. Callers
 * change fields on data directly and then call WriteData to save them.
 */
using UnityEngine;
using System.Text;


namespace ELROREL.Core.Helper
{
    /// <summary>
    /// 本地存储
    /// </summary>
    [System.Serializable]
    public class LocalData
    {
        public int language;
        public bool isEnableListener;
        public int gold;

        public int gameTimes;

        public LevelLocalData[] levels;

        /// <summary>
        /// Defaults for a new player: one entry per level, with only the first level open and every
        /// other field at its initial value.
        /// </summary>
        public LocalData()
        {
            this.language = 0;
            this.isEnableListener = true;
            this.gold = 0;
            this.gameTimes = 0;

            this.levels = new LevelLocalData[GlobalRes.LEVEL_NUMBER];
            for (int i = 0; i < this.levels.Length; i++)
            {
                this.levels[i] = new LevelLocalData();
            }

            this.levels[0].isOpen = true;
        }
    }

    /// <summary>
    /// 本地存储
    /// </summary>
    [System.Serializable]
    public class LevelLocalData
    {
        public bool isOpen;
        public float lastScore = 99.99f;
    }

    /// <summary>
    /// 本地数据辅助类
    /// </summary>
    public class LocalDataHelper
    {
        public const string DATA_KEY = "WQGAMEDATA";

        #region 实例字段

        private static LocalDataHelper _Instance;

        #endregion


        #region 字段

        private LocalData _data;

        #endregion


        #region 属性
        public static LocalDataHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LocalDataHelper();
                }

                return _Instance;
            }
        }


        public LocalData data
        {
            get { return _data; }
        }

        #endregion


        #region 构造函数实例化
        private LocalDataHelper()
        {

        }
        #endregion

        /// <summary>
        /// 读取数据
        /// </summary>
        public void ReadData()
        {
            Debug.Log("[LocalDataHelper]:ReadData");
            // Defaults are set first, so a missing key or a parse exception leaves a fresh
            // LocalData rather than null.
            this._data = new LocalData();

            string text = PlayerPrefs.GetString(DATA_KEY);
            Debug.Log("[LocalDataHelper]:" + text);
            if(!string.IsNullOrEmpty(text))
            {
                try
                {
                    this._data = JsonUtility.FromJson<LocalData>(text);
                }
                catch (System.Exception ex)
                {
                    Debug.LogWarning("[LocalDataHelper]:ReadError>>>" + ex.Message);
                }
            }

            // 0 means no language chosen yet. Chinese system languages map to Chinese and all others
            // to English. A saved non-zero choice is kept.
            if (this._data.language == 0)
            {
                this._data.language = Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional ? LanguageType.Chinese : LanguageType.English;
            }


            Debug.Log("[LocalDataHelper]:ReadComplete");
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        public void WriteData()
        {
            Debug.Log("[LocalDataHelper]:WriteData");
            // Calling this before ReadData finds null data and writes nothing, so any earlier save
            // is left as it was.
            if (this._data != null)
            {
                try
                {
                    string text = JsonUtility.ToJson(this._data);

                    PlayerPrefs.SetString(DATA_KEY, text);
                    // Save flushes the preferences to disk at once instead of waiting for the
                    // application to quit.
                    PlayerPrefs.Save();

                    Debug.Log("[LocalDataHelper]:" + text);
                }
                catch (System.Exception ex)
                {

                    Debug.LogWarning("[LocalDataHelper]:WriteError>>>" + ex.Message);
                }
            }
            else
            {
                Debug.Log("[LocalDataHelper]:Data is null");
            }




            Debug.Log("[LocalDataHelper]:WriteComplete");
        }

    }
}
