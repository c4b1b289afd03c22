/*
 * Draws one level tile on the level-select screen and handles its Play and Buy buttons. ResetUI
 * first hides every part. It then shows one of three states: an open level with its name, best
 * time and shits rating; a locked level that can be bought when the previous level is open; or
 * nothing. Play stores the id in OptionManager.SelectLevelId and loads the level's scene. Buy
 * spends gold, opens the level, saves, and refreshes the whole select screen through
 * UISelectLevel. This tile keeps no static instance, so UISelectLevel drives each tile's ResetUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ELROREL.Core;
using ELROREL.Core.Helper;
using ELROREL.UI;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UILevel.
    /// </summary>
    [AddComponentMenu("Game/UI/UILevel")]
    public class UILevel : BaseUI
    {
        /// <summary>
        /// 关卡号.
        /// </summary>
        public int id;

        /// <summary>
        /// 游戏按钮.
        /// </summary>
        public GameObject but_Play;

        /// <summary>
        /// 解锁按钮.
        /// </summary>
        public GameObject but_Buy;

        /// <summary>
        /// 显示名文本.
        /// </summary>
        public Text tex_ShowName;

        /// <summary>
        /// 时钟文本.
        /// </summary>
        public Text tex_Clock;

        /// <summary>
        /// 价格文本.
        /// </summary>
        public Text tex_Price;

        /// <summary>
        /// 显示名.
        /// </summary>
        public GameObject showName;

        /// <summary>
        /// 贴纸.
        /// </summary>
        public GameObject sticker;

        /// <summary>
        /// 时钟.
        /// </summary>
        public GameObject clock;

        /// <summary>
        /// 锁.
        /// </summary>
        public GameObject aLock;

        /// <summary>
        /// 大便.
        /// </summary>
        public GameObject[] shits;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            UIEventListener.Get(but_Play).onPointerClick += onPlayButtonClickHandler;
            UIEventListener.Get(but_Buy).onPointerClick += onBuyButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            // Everything starts hidden, so a tile that matches neither branch below shows nothing.
            but_Play.SetActive(false);
            but_Buy.SetActive(false);

            showName.SetActive(false);
            sticker.SetActive(false);
            clock.SetActive(false);
            aLock.SetActive(false);
            for (int i = 0; i < shits.Length; i++)
            {
                shits[i].SetActive(false);
            }

            // An id of zero or below counts as open without reading the saved flag, so level 0
            // shows as playable whatever its saved state.
            if (id <= 0 || LocalDataHelper.Instance.data.levels[id].isOpen)
            {
                var score = LocalDataHelper.Instance.data.levels[id].lastScore;
                var levelData = GlobalRes.Instance.Levels[id];

                but_Play.SetActive(true);

                tex_ShowName.text = LanguageHelper.Instance.GetString(levelData.name);
                tex_Clock.text = score.ToString("0.00");

                showName.SetActive(true);
                sticker.SetActive(true);
                clock.SetActive(true);

                // Lower times are better, and the count comes from the first threshold the score
                // fits under. With thresholds of 30, 45 and 60 for three, two and one, a best of
                // 40 gives 2 and a best of 70 gives 0.
                int shit = 0;
                if (score <= levelData.threeShitScore) shit = 3;
                else if (score <= levelData.twoShitScore) shit = 2;
                else if (score <= levelData.oneShitScore) shit = 1;
                // shit can reach 3, so shits needs at least three entries.
                for (int i = 0; i < shit; i++)
                {
                    shits[i].SetActive(true);
                }
            }
            else if (LocalDataHelper.Instance.data.levels[id - 1].isOpen)
            {
                but_Buy.SetActive(true);

                tex_ShowName.text = LanguageHelper.Instance.GetString(GlobalRes.Instance.Levels[id].name);
                tex_Price.text = GlobalRes.Instance.Levels[id].openPrice.ToString();

                showName.SetActive(true);
                sticker.SetActive(true);
                aLock.SetActive(true);
            }
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onPlayButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            OptionManager.SelectLevelId = id;
            SceneManager.LoadScene(GlobalRes.Instance.Levels[id].sceneName);
        }

        private void onBuyButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // An equal balance is enough: 100 gold buys a level priced 100 and leaves 0.
            if (LocalDataHelper.Instance.data.gold >= GlobalRes.Instance.Levels[id].openPrice)
            {
                LocalDataHelper.Instance.data.gold -= GlobalRes.Instance.Levels[id].openPrice;
                LocalDataHelper.Instance.data.levels[id].isOpen = true;
                // The purchase is saved before the screen is redrawn. ShowUISelectLevel(false)
                // then refreshes every tile and the gold text without moving the grid.
                LocalDataHelper.Instance.WriteData();

                UISelectLevel.ShowUISelectLevel(false);
                UISelectLevel.SuccessGetLevel();
            }
            else
            {
                UIAlert.ShowUIAlert(LanguageHelper.Instance.GetString("NEED MORE COINS."));
            }
        }
    }
}
