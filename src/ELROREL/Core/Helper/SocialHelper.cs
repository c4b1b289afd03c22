/*
 * Wraps the platform's leaderboard calls behind one instance that is made the first time Instance
 * is read, and the private constructor keeps other code from making more. ReportScore sends a
 * score to the given board and only logs whether it succeeded; ShowLeaderBoard opens the
 * platform's own leaderboard view.
 */
using UnityEngine;


namespace ELROREL.Core.Helper
{
    /// <summary>
    /// 排行榜辅助类
    /// </summary>
    public class SocialHelper
    {
        #region 实例字段

        private static SocialHelper _Instance;

        #endregion

        #region 属性

        public static SocialHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SocialHelper();
                }

                return _Instance;
            }
        }

        #endregion

        private SocialHelper()
        {

        }

        /// <summary>
        /// 上传分数
        /// </summary>
        public void ReportScore(long score, string leaderboardId)
        {
            Social.ReportScore(score, leaderboardId, success => Debug.Log("[SocialHelper]:ReportScore " + success));
        }

        /// <summary>
        /// 显示排行榜
        /// </summary>
        public void ShowLeaderBoard()
        {
            Social.ShowLeaderboardUI();
        }
    }
}
