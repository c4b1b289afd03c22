#region Headers
using UnityEngine;
using UnityEngine.SceneManagement;

using ELROREL.Core.Helper;

#endregion

namespace Assets.Game.Scripts.Module
{
    /// <summary>
    /// The first scene's module: reads the save, loads the language table and starts the ads, then
    /// opens the login scene.
    /// </summary>
    [AddComponentMenu("Game/Module/StartModule")]
    public class StartModule : BaseModule
    {
        public override void Enter()
        {
            Debug.Log("[StartModule]:Enter");

            LocalDataHelper.Instance.ReadData();

            LanguageHelper.Instance.Init();

            AdsHelper.Instance.Init(true);

            SceneManager.LoadScene("login");
        }

        public override void Exit()
        {
            Debug.Log("[StartModule]:Exit");
        }
    }
}
