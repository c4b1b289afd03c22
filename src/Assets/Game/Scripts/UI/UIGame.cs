/*
 * Drives the in-game HUD and its pause menu. Game code pushes the elapsed time and the combo count
 * through the static ShowTime and ShowCombos. The buttons set GameManager.IsPause and swap between
 * pan_Game and pan_Pause. Help hides the HUD and opens UIGuide for the selected level, and play
 * resumes when the guide is clicked. Again reloads the current scene and Exit loads the login
 * scene. All static calls go through the instance stored by Init.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ELROREL.Core.Helper;
using ELROREL.UI;
using ELROREL.UI.Tween;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UIGame.
    /// </summary>
    [AddComponentMenu("Game/UI/UIGame")]
    public class UIGame : BaseUI
    {
        private static UIGame _Instance;

        /// <summary>
        /// 暂停按钮.
        /// </summary>
        public GameObject but_Pause;

        /// <summary>
        /// 帮助按钮.
        /// </summary>
        public GameObject but_Help;

        /// <summary>
        /// 继续按钮.
        /// </summary>
        public GameObject but_Continue;

        /// <summary>
        /// 再来一次按钮.
        /// </summary>
        public GameObject but_Again;

        /// <summary>
        /// 退出按钮.
        /// </summary>
        public GameObject but_Exit;

        /// <summary>
        /// 时间文本.
        /// </summary>
        public Text tex_Time;

        /// <summary>
        /// 连击文本.
        /// </summary>
        public Text tex_Combos;

        /// <summary>
        /// 连击Tween组.
        /// </summary>
        public UITweenGroup tween_Combos;

        /// <summary>
        /// 游戏面板.
        /// </summary>
        public GameObject pan_Game;

        /// <summary>
        /// 暂停面板.
        /// </summary>
        public GameObject pan_Pause;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_Pause).onPointerClick += onPauseButtonClickHandler;
            UIEventListener.Get(but_Help).onPointerClick += onHelpButtonClickHandler;
            UIEventListener.Get(but_Continue).onPointerClick += onContinueButtonClickHandler;
            UIEventListener.Get(but_Again).onPointerClick += onAgainButtonClickHandler;
            UIEventListener.Get(but_Exit).onPointerClick += onExitButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            // Resets the shown values to zero and makes the game panel, not the pause panel,
            // visible. ShowUIGame calls this, so coming back from the guide also lands on the game
            // panel.
            tex_Time.text = "0.0";
            tex_Combos.text = "0";

            pan_Game.SetActive(true);
            pan_Pause.SetActive(false);
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onPauseButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameManager.IsPause = true;

            pan_Game.SetActive(false);
            pan_Pause.SetActive(true);
        }

        private void onHelpButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameManager.IsPause = true;
            HideUIGame();
            // The callback runs when the guide is clicked. It unpauses, shows the HUD again
            // through ResetUI, and hides the guide. ResetUI zeroes the time and combo text until
            // the next ShowTime or ShowCombos call.
            UIGuide.ShowUIGuide(OptionManager.SelectLevelId, () =>
            {
                GameManager.IsPause = false;
                ShowUIGame();
                UIGuide.HideUIGuide();
            });
        }

        private void onContinueButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameManager.IsPause = false;
            pan_Game.SetActive(true);
            pan_Pause.SetActive(false);
        }

        private void onAgainButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Reloads the scene by its build index, so the same level restarts with fresh scene
            // objects.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        private void onExitButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The flag is set to false before the login scene loads, so that scene can read it.
            OptionManager.BackToUILogin = false;
            SceneManager.LoadScene("login");
        }

        public static void ShowTime(float time)
        {
            if (_Instance == null) return;

            // Format "00.00" pads to two integer digits and rounds to two decimals: 7.456 shows as
            // "07.46" and 123.4 as "123.40".
            _Instance.tex_Time.text = time.ToString("00.00");
        }

        public static void ShowCombos(int combos)
        {
            if (_Instance == null) return;

            _Instance.tex_Combos.text = combos.ToString();
            // Replays the combo tween on every update, so each new count is animated.
            _Instance.tween_Combos.Play();
        }

        public static void ShowUIGame()
        {
            if (_Instance == null) return;
            _Instance.ResetUI();
            _Instance.Show();
        }

        public static void HideUIGame()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
