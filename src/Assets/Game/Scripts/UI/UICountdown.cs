/*
 * Plays a ready-go countdown. ShowUICountdown stores a callback, starts the tween group, plays the
 * ready sound at once, registers a timer that plays the go sound after playSoundGoDelay, and then
 * shows the panel. When the tween group reports it has finished, the stored callback runs once and
 * is cleared. Init must run first, since it stores the instance and subscribes to onFinished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELROREL.Core;
using gbb = ELROREL.Core.gbb;
using ELROREL.UI;
using ELROREL.UI.Tween;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UICountdown.
    /// </summary>
    [AddComponentMenu("Game/UI/UICountdown")]
    public class UICountdown : BaseUI
    {
        private static UICountdown _Instance;

        /// <summary>
        /// Tween组.
        /// </summary>
        public UITweenGroup tweenGroup;

        /// <summary>
        /// 播放开始音效.
        /// </summary>
        public float playSoundGoDelay;

        /// <summary>
        /// 准备声音.
        /// </summary>
        public AudioClip sound_Ready;

        /// <summary>
        /// 开始声音.
        /// </summary>
        public AudioClip sound_Go;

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

            tweenGroup.onFinished += onTweenGroupOnFinishedHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            tweenGroup.Play();
            gbb.GetSoundManager.PlayEffect(sound_Ready);
            // The go sound is scheduled from this call, separately from the tween, so nothing in
            // the code links the tween's length to playSoundGoDelay.
            gbb.GetTimeManager.timerManager.Regist((t) => gbb.GetSoundManager.PlayEffect(sound_Go), playSoundGoDelay);
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {

        }

        private void onTweenGroupOnFinishedHandler(UITweenGroup tg)
        {
            if (callback != null)
            {
                callback();
                // Clearing it means a later finish event, such as one from replaying the group
                // without a new callback, does nothing.
                callback = null;
            }
        }

        public static void ShowUICountdown(Action callback)
        {
            if (_Instance == null) return;

            _Instance.callback = callback;
            _Instance.ResetUI();
            _Instance.Show();
        }

        public static void HideUICountdown()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
