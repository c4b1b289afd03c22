/*
 * Runs the title screen. It shows the saved gold and a logo chosen by the saved language, and its
 * buttons lead to the level select, the leaderboard or the settings. Play and Settings open the
 * next panel before hiding this one. The settings and level screens come back here through the
 * static ShowUILogin, which uses the instance stored by Init.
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
    /// 界面UILogin.
    /// </summary>
    [AddComponentMenu("Game/UI/UILogin")]
    public class UILogin : BaseUI
    {
        private static UILogin _Instance;

        /// <summary>
        /// 图标.
        /// </summary>
        public Sprite[] logos;

        /// <summary>
        /// Logo图片.
        /// </summary>
        public Image img_Logo;

        /// <summary>
        /// 游戏按钮.
        /// </summary>
        public GameObject but_Play;

        /// <summary>
        /// 排行榜按钮.
        /// </summary>
        public GameObject but_Ranking;

        /// <summary>
        /// 设置按钮.
        /// </summary>
        public GameObject but_Settings;

        /// <summary>
        /// 金币文本.
        /// </summary>
        public Text tex_Gold;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_Play).onPointerClick += onPlayButtonClickHandler;
            UIEventListener.Get(but_Ranking).onPointerClick += onRankingButtonClickHandler;
            UIEventListener.Get(but_Settings).onPointerClick += onSettingsButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            tex_Gold.text = LocalDataHelper.Instance.data.gold.ToString();

            // logos[1] is used for Chinese and logos[0] for every other language, so the array
            // needs at least two sprites.
            img_Logo.sprite = LocalDataHelper.Instance.data.language == LanguageType.Chinese ? logos[1] : logos[0];
            // Resizes the image to the chosen sprite's pixel size, so the Image follows whichever
            // sprite was picked.
            img_Logo.SetNativeSize();
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {

        }

        private void onPlayButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            UISelectLevel.ShowUISelectLevel(false);
            Hide();
        }

        private void onRankingButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            SocialHelper.Instance.ShowLeaderBoard();
        }

        private void onSettingsButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            UISettings.ShowUISettings();
            HideUILogin();
        }

        public static void ShowUILogin()
        {
            if (_Instance == null) return;

            // Here the panel is shown before ResetUI, so the gold and logo are refreshed after it
            // becomes visible.
            _Instance.Show();
            _Instance.ResetUI();
        }

        public static void HideUILogin()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
