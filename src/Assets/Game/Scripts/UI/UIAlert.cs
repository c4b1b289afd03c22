/*
 * Shows a one-button message box. Any caller passes text to the static ShowUIAlert, which writes
 * it into tex_Info, refreshes the localized OK label and shows the panel. A click on the OK button
 * hides it again. The static calls go through the instance stored by Init, so they do nothing
 * until Init has run.
 */
using UnityEngine;
using UnityEngine.UI;
using ELROREL.Core;
using ELROREL.Core.Helper;
using ELROREL.UI;
using ELROREL.UI.Tween;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UIAlert.
    /// </summary>
    [AddComponentMenu("Game/UI/UIAlert")]
    public class UIAlert : BaseUI
    {
        private static UIAlert _Instance;

        /// <summary>
        /// OK按钮.
        /// </summary>
        public GameObject but_OK;

        /// <summary>
        /// OK文本.
        /// </summary>
        public Text tex_OK;

        /// <summary>
        /// 提示文本.
        /// </summary>
        public Text tex_Info;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_OK).onPointerClick += onOKButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            tex_OK.text = LanguageHelper.Instance.GetString("OK");
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onOKButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            Hide();
        }

        public static void ShowUIAlert(string info)
        {
            // Before Init has run the call is dropped silently, and no text is kept for later.
            if (_Instance == null) return;

            _Instance.tex_Info.text = info;
            _Instance.ResetUI();
            _Instance.Show();
        }

        public static void HideUIAlert()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
