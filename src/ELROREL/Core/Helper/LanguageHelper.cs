/*
 * Loads a key-to-text table from the "language" text resource into a lazily created singleton and
 * looks up strings in it according to the saved language setting. Init must run before GetString
 * can return table text rather than the key or "None".
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;


namespace ELROREL.Core.Helper
{
    public class LanguageHelper
    {
        #region 实例字段

        private static LanguageHelper _Instance;

        #endregion


        #region 字段

        private Dictionary<string, string> _multiLanguagePack = new Dictionary<string, string>();

        #endregion


        #region 属性
        public static LanguageHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LanguageHelper();
                }

                return _Instance;
            }
        }

        #endregion

        #region 构造函数实例化
        private LanguageHelper()
        {

        } 
        #endregion

        public void Init()
        {
            Debug.Log("[LanguageHelper]:Init");
            // Clearing lets Init run again to reload the table without duplicate-key errors.
            _multiLanguagePack.Clear();
            TextAsset asset = Resources.Load<TextAsset>("language");
            using (MemoryStream ms = new MemoryStream(asset.bytes))
            {
                StreamReader reader = new StreamReader(ms, Encoding.UTF8);

                string content;
                while ((content = reader.ReadLine()) != null)                 // 读取文件
                {
                    // Each line is key|text, lines without '|' are skipped, and anything after a
                    // second '|' is dropped; for example "Play|Jouer|x" stores Play mapped to
                    // Jouer.
                    string[] textArr = content.Split('|');
                    if (textArr.Length < 2)
                    {
                        continue;
                    }
                    // The first entry for a key wins, and later duplicates only log a warning.
                    if (!_multiLanguagePack.ContainsKey(textArr[0]))
                    {
                        _multiLanguagePack.Add(textArr[0], textArr[1]);
                        Debug.Log(content);
                    }
                    else
                    {
                        Debug.LogWarning("Key Repeat>>>" + textArr[0]);
                    }
                }

                reader.Close();                 // 释放
                ms.Close();
            }

            Debug.Log("[LanguageHelper]:Complete");


        }

        public string GetString(string key)
        {
            // Requires LocalDataHelper.ReadData to have run first. Unset or English returns the key
            // itself; only Chinese uses the table.
            if (LocalDataHelper.Instance.data.language <= LanguageType.English)
            {
                return key;
            }

            if (_multiLanguagePack.ContainsKey(key))
            {
                return _multiLanguagePack[key];
            }


            // A key missing from the table returns the literal "None" rather than the key.
            return "None";
        }
    }
}
