/*
 * Sets up the login scene. Enter runs from BaseModule's Awake and restores time scale, volume,
 * music and banner, then places a static display role. Start runs later and uses
 * OptionManager.BackToUILogin to choose between showing the login screen or the level selection.
 */
#region Headers
using UnityEngine;

using ELROREL.Core;
using ELROREL.Core.gbb;
using ELROREL.Core.Helper;

using Assets.Game.Scripts.UI;
using Assets.Game.Scripts.Role;

#endregion

namespace Assets.Game.Scripts.Module
{
    [AddComponentMenu("Game/Module/LoginModule")]
    public class LoginModule : BaseModule
    {
        public override void Enter()
        {
            Debug.Log("[LoginModule]:Enter");

            // A game paused with timeScale 0 would otherwise stay frozen here.
            Time.timeScale = 1;

            // Muting is a saved flag mapped to full volume or silence.
            AudioListener.volume = LocalDataHelper.Instance.data.isEnableListener ? 1 : 0;

            GetSoundManager.PlayBackground(GlobalRes.Instance.Music_Login);

            AdsHelper.Instance.ShowBannerView();

            createShowRole();
        }

        public override void Exit()
        {
            Debug.Log("[LoginModule]:Exit");
        }

        private void Start()
        {
            UISettings.HideUISettings();
            UIAlert.HideUIAlert();
            if (OptionManager.BackToUILogin)
            {
                UILogin.ShowUILogin();
                UISelectLevel.HideUISelectLevel();
            }
            else
            {
                UILogin.HideUILogin();
                UISelectLevel.ShowUISelectLevel(true);
            }
        }


        /// <summary>
        /// The display role comes from the first role prefab, turned 200° about Y. A kinematic body
        /// without gravity keeps physics from moving it.
        /// </summary>
        private void createShowRole()
        {
            var rolePrefab = GlobalRes.Instance.Roles[0].prefab;
            var roleGameObject = GameObject.Instantiate(rolePrefab, Vector3.zero, Quaternion.Euler(new Vector3(0, 200, 0)));
            var roleObject = roleGameObject.GetComponent<RoleObject>();


            roleObject.myRigidbody.useGravity = false;
            roleObject.myRigidbody.isKinematic = true;

        }
    }
}
