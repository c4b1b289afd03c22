/*
 * Runs the settings screen with sound, help and language controls. The sound button flips the
 * saved isEnableListener flag and sets AudioListener.volume to 1 or 0. The language buttons store
 * the choice and relabel the texts. Help swaps the settings panel for the help panel. Back closes
 * help first if it is open; otherwise it writes the save and returns to the login screen, and this
 * panel writes the toggles only on that exit.
 */
using UnityEngine;
using UnityEngine.UI;
using ELROREL.Core;
using ELROREL.Core.Helper;
using ELROREL.UI;

namespace Assets.Game.Scripts.UI
{
    /// <summary>
    /// 界面UISettings.
    /// </summary>
    [AddComponentMenu("Game/UI/UISettings")]
    public class UISettings : BaseUI
    {
        private static UISettings _Instance;

        /// <summary>
        /// 声音图标.
        /// </summary>
        public Sprite[] spr_Sounds;

        /// <summary>
        /// 返回按钮.
        /// </summary>
        public GameObject but_Back;

        /// <summary>
        /// 声音按钮.
        /// </summary>
        public GameObject but_Sound;

        /// <summary>
        /// 帮助按钮.
        /// </summary>
        public GameObject but_Help;

        /// <summary>
        /// 中文按钮.
        /// </summary>
        public GameObject but_Chinese;

        /// <summary>
        /// 英文按钮.
        /// </summary>
        public GameObject but_English;

        /// <summary>
        /// 声音图片.
        /// </summary>
        public Image img_Sound;

        /// <summary>
        /// 声音文本.
        /// </summary>
        public Text tex_Sound;

        /// <summary>
        /// 帮助文本.
        /// </summary>
        public Text tex_Help;

        /// <summary>
        /// 语言文本.
        /// </summary>
        public Text tex_Language;

        /// <summary>
        /// 设置面板.
        /// </summary>
        public GameObject pan_Settings;

        /// <summary>
        /// 帮助面板.
        /// </summary>
        public GameObject pan_Help;

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            _Instance = this;

            UIEventListener.Get(but_Back).onPointerClick += onBackButtonClickHandler;
            UIEventListener.Get(but_Sound).onPointerClick += onSoundButtonClickHandler;
            UIEventListener.Get(but_Help).onPointerClick += onHelpButtonClickHandler;
            UIEventListener.Get(but_Chinese).onPointerClick += onChineseButtonClickHandler;
            UIEventListener.Get(but_English).onPointerClick += onEnglishButtonClickHandler;
        }

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public override void ResetUI()
        {
            // Each opening starts on the settings panel with help hidden, then relabels the texts
            // and redraws the sound icon from saved data.
            pan_Settings.SetActive(true);
            pan_Help.SetActive(false);

            resetText();
            resetSoundButton();
        }

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public override void Dispose()
        {
        }

        private void onBackButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Back works in two steps: from help it only returns to the settings panel, and from
            // settings it saves and leaves.
            if(pan_Help.activeSelf)
            {
                pan_Help.SetActive(false);
                pan_Settings.SetActive(true);
            }
            else
            {
                // The toggled sound and language settings are written to storage here, when
                // leaving the screen.
                LocalDataHelper.Instance.WriteData();
                UILogin.ShowUILogin();
                HideUISettings();
            }
        }

        private void onSoundButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            LocalDataHelper.Instance.data.isEnableListener = !LocalDataHelper.Instance.data.isEnableListener;
            // The global listener volume mutes or restores all game audio at once; toggling while
            // enabled sets the flag to false and the volume to 0.
            AudioListener.volume = LocalDataHelper.Instance.data.isEnableListener ? 1 : 0;
            resetSoundButton();
        }

        private void onHelpButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            pan_Help.SetActive(true);
            pan_Settings.SetActive(false);
        }

        private void onChineseButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            LocalDataHelper.Instance.data.language = LanguageType.Chinese;
            // Only this panel's three labels are refreshed here; the login logo is chosen again on
            // the next ShowUILogin.
            resetText();
        }

        private void onEnglishButtonClickHandler(UnityEngine.EventSystems.PointerEventData eventData)
        {
            LocalDataHelper.Instance.data.language = LanguageType.English;
            resetText();
        }

        /// <summary>
        /// The keys are fixed, and LanguageHelper supplies the shown strings.
        /// </summary>
        private void resetText()
        {
            tex_Sound.text = LanguageHelper.Instance.GetString("SOUND");
            tex_Help.text = LanguageHelper.Instance.GetString("HELP");
            tex_Language.text = LanguageHelper.Instance.GetString("LANGUAGE");
        }

        private void resetSoundButton()
        {
            // spr_Sounds[0] is the enabled icon and spr_Sounds[1] the muted one, so the array
            // needs two sprites.
            img_Sound.sprite = LocalDataHelper.Instance.data.isEnableListener ? spr_Sounds[0] : spr_Sounds[1];
        }

        public static void ShowUISettings()
        {
            if (_Instance == null) return;

            // Shown before ResetUI, as in UILogin.
            _Instance.Show();
            _Instance.ResetUI();
        }

        public static void HideUISettings()
        {
            if (_Instance == null) return;
            _Instance.Hide();
        }
    }
}
