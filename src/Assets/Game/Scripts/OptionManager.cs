/*
 * Static settings shared across scenes: LoginModule reads BackToUILogin and GameManager reads
 * SelectLevelId for the guide.
 */
using UnityEngine;




namespace Assets.Game.Scripts
{
    public class OptionManager
    {
        public static int SelectLevelId;
        public static bool BackToUILogin = true;

    }
}
