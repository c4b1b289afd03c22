/*
 * Shows the level-select screen. It displays the saved gold, tells every UILevel tile to redraw
 * itself, and can scroll the grid to the selected level. Other panels open it through
 * ShowUISelectLevel. A tile's successful purchase calls SuccessGetLevel to play the particle
 * effect and the sound. Back returns to the login screen.
 */
using UnityEngine;
using UnityEngine.UI;
using ELROREL.Core;
using gbb = ELROREL.Core.gbb;
using ELROREL.Core.Helper;
using ELROREL.UI;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UISelectLevel.
    /// </summary>
    [AddComponentMenu("Game/UI/UISelectLevel")]
    public class UISelectLevel : BaseUI
    {
        private static UISelectLevel _Instance;

        /// <summary>
        /// 解锁成功粒子特效.
        /// </summary>
        public ParticleSystem particle_GetLevelSuccess;

        /// <summary>
        /// 解锁成功音效.
        /// </summary>
        public AudioClip sound_GetLevelSuccess;

        /// <summary>
        /// 返回按键.
        /// </summary>
        public GameObject but_Back;

        /// <summary>
        /// 金币文本.
        /// </summary>
        public Text tex_Gold;

        /// <summary>
        /// 滚动面板.
        /// </summary>
        public RectTransform grid;

        /// <summary>
        /// UI关卡.
        /// </summary>
        public UILevel[] uiLevels;

        /// <summary>
        /// 起始定位.
        /// </summary>
        public float start;

        /// <summary>
        /// 间隔.
        /// </summary>
        public float interval;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_Back).onPointerClick += onBackButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            tex_Gold.text = LocalDataHelper.Instance.data.gold.ToString();

            for (int i = 0; i < uiLevels.Length; i++)
            {
                // Each tile reads the save data itself, so a purchase shows up once this loop runs
                // again.
                uiLevels[i].ResetUI();
            }
        }

        /// <summary>
        /// ShowUISelectLevel uses this overload. The parameterless ResetUI only redraws the tiles
        /// and never moves the grid.
        /// </summary>
        public void ResetUI(bool setGridPosition)
        {
            ResetUI();

            if(setGridPosition)
            {
                Vector3 grid_anchoredPosition3D = grid.anchoredPosition3D;
                // Only x moves, and it grows linearly with the level id: with start -100 and
                // interval -300, level 2 puts the grid at x = -700.
                grid_anchoredPosition3D.x = start + OptionManager.SelectLevelId * interval;
                grid.anchoredPosition3D = grid_anchoredPosition3D;
            }
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onBackButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Shows login before hiding this panel, as UILogin does in the other direction.
            UILogin.ShowUILogin();
            Hide();
        }

        public static void ShowUISelectLevel(bool setGridPosition)
        {
            if (_Instance == null) return;

            // Passing false, as the login and buy handlers do, keeps the current scroll position.
            _Instance.ResetUI(setGridPosition);
            _Instance.Show();
        }

        public static void HideUISelectLevel()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }

        public static void SuccessGetLevel()
        {
            if (_Instance == null) return;

            _Instance.particle_GetLevelSuccess.Play();
            gbb.GetSoundManager.PlayEffect(_Instance.sound_GetLevelSuccess);
        }
    }
}
