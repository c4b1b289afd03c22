/*
 * Builds the end-of-level result screen and applies its rewards. ResetUI plays the game-over sound
 * and rates GameManager's playtime against the selected level's thresholds to pick a shits count
 * and a gold reward. It then flags a new best and reports the time to the leaderboard. Next it
 * updates the saved best, gold and play count, may show an interstitial ad, and writes the save.
 * Because these writes happen in ResetUI, every ShowUIResult call grants the reward again. The
 * buttons return to login, restart the scene or open the leaderboard.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ELROREL.Core;
using gbb = ELROREL.Core.gbb;
using ELROREL.Core.Helper;
using ELROREL.UI;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UIResult.
    /// </summary>
    [AddComponentMenu("Game/UI/UIResult")]
    public class UIResult : BaseUI
    {
        private static UIResult _Instance;

        /// <summary>
        /// 退出按钮.
        /// </summary>
        public GameObject but_Exit;

        /// <summary>
        /// 再来一次按钮.
        /// </summary>
        public GameObject but_Again;

        /// <summary>
        /// 排行榜按钮.
        /// </summary>
        public GameObject but_Ranking;

        /// <summary>
        /// 金币文本.
        /// </summary>
        public Text tex_Gold;

        /// <summary>
        /// 分数文本.
        /// </summary>
        public Text tex_Score;

        /// <summary>
        /// 破纪录文字.
        /// </summary>
        public Text tex_NewBest;

        /// <summary>
        /// 破纪录.
        /// </summary>
        public GameObject newBest;

        /// <summary>
        /// 大便.
        /// </summary>
        public GameObject[] shits;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_Exit).onPointerClick += onExitButtonClickHandler;
            UIEventListener.Get(but_Again).onPointerClick += onAgainButtonClickHandler;
            UIEventListener.Get(but_Ranking).onPointerClick += onRankingButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            gbb.GetSoundManager.PlayEffect(GlobalRes.Instance.Sound_GameOver, 0.6f, 1f);

            int shit = 0;
            // This is the reward when playtime beats none of the thresholds.
            int gold = 40;
            float playtime = GameManager.Instance.playtime;
            LevelData levelData = GlobalRes.Instance.Levels[OptionManager.SelectLevelId];

            // Smaller times earn more. With thresholds of 30, 45 and 60, a time of 50 reaches the
            // third test and gives 1 shit and 80 gold, while a time of 25 gives 3 and 160.
            if (playtime <= levelData.threeShitScore)
            {
                shit = 3;
                gold = 160;
            }
            else if (playtime <= levelData.twoShitScore)
            {
                shit = 2;
                gold = 120;
            }
            else if (playtime <= levelData.oneShitScore)
            {
                shit = 1;
                gold = 80;
            }

            setShit(shit);

            // The time is compared with the stored best before that best is overwritten below, so
            // only a strictly lower time counts as a new best.
            if (playtime < LocalDataHelper.Instance.data.levels[OptionManager.SelectLevelId].lastScore)
            {
                tex_NewBest.text = LanguageHelper.Instance.GetString("NEW BEST");
                newBest.SetActive(true);
            }
            else
            {
                newBest.SetActive(false);
            }

            tex_Gold.text = gold.ToString();
            tex_Score.text = playtime.ToString("00.00");

            // Times go to the leaderboard as hundredths: 12.345 becomes 1234, because the cast
            // truncates.
            SocialHelper.Instance.ReportScore((long)(playtime * 100), levelData.Android_LeaderboardId);

            // Keeps the smaller of the new time and the stored one, so the saved best never gets
            // worse.
            LocalDataHelper.Instance.data.levels[OptionManager.SelectLevelId].lastScore = Mathf.Min(playtime, LocalDataHelper.Instance.data.levels[OptionManager.SelectLevelId].lastScore);

            LocalDataHelper.Instance.data.gold += gold;
            LocalDataHelper.Instance.data.gameTimes += 1;

            // From the twentieth finished game on, each result has about a one-in-two chance of
            // showing an interstitial.
            if(LocalDataHelper.Instance.data.gameTimes >= 20 && UnityEngine.Random.value < 0.5f)
            {
                AdsHelper.Instance.ShowInterstitialAd();
            }

            LocalDataHelper.Instance.WriteData();
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {

        }

        /// <summary>
        /// Activates the first number entries of shits; for example, 2 turns on shits[0] and
        /// shits[1].
        /// </summary>
        private void setShit(int number)
        {
            for (int i = 0; i < shits.Length; i++)
            {
                if (i < number)
                {
                    shits[i].SetActive(true);
                }
            }
        }

        private void onExitButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            OptionManager.BackToUILogin = false;
            SceneManager.LoadScene("login");
        }

        private void onAgainButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Reloads the current scene by its build index to replay the same level.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        private void onRankingButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            SocialHelper.Instance.ShowLeaderBoard();
        }

        public static void ShowUIResult()
        {
            if (_Instance == null) return;
            _Instance.ResetUI();
            _Instance.Show();
        }

        public static void HideUIResult()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
