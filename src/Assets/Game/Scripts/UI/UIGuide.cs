/*
 * Shows a help page for one level. ShowUIGuide stores the level id and a callback. ResetUI then
 * activates only guides[id] and sets tex_Tips from the localized tips[id]. A click anywhere on
 * myGameObject runs the callback once, and the callback decides what follows, such as hiding the
 * guide. guides and tips are indexed by the same id, so both arrays need an entry for every id
 * passed in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELROREL.Core;
using ELROREL.Core.Helper;
using ELROREL.UI;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UIGuide.
    /// </summary>
    [AddComponentMenu("Game/UI/UIGuide")]
    public class UIGuide : BaseUI
    {
        private static UIGuide _Instance;

        /// <summary>
        /// 关卡子物体.
        /// </summary>
        public GameObject[] guides;

        /// <summary>
        /// 提示文字.
        /// </summary>
        public string[] tips;

        /// <summary>
        /// 提示文本.
        /// </summary>
        public Text tex_Tips;

        /// <summary>
        /// 关卡编号.
        /// </summary>
        public int id;

        /// <summary>
        /// 回调.
        /// </summary>
        public Action callback;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(myGameObject).onPointerClick += onGuideClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            // Every guide is switched off first, so only the selected one stays visible after a
            // different id was shown before.
            for (int i = 0; i < guides.Length; i++)
            {
                guides[i].SetActive(false);
            }

            guides[id].SetActive(true);
            tex_Tips.text = LanguageHelper.Instance.GetString(tips[id]);
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onGuideClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (callback != null)
            {
                callback();
                // Cleared after running, so extra clicks before the panel hides do nothing.
                callback = null;
            }
        }

        public static void ShowUIGuide(int id, Action callback)
        {
            if (_Instance == null) return;

            _Instance.id = id;
            _Instance.callback = callback;
            _Instance.ResetUI();
            _Instance.Show();
        }

        public static void HideUIGuide()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
