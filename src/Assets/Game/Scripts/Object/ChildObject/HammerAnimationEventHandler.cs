/*
 * Receives an animation event from the hammer clip and forwards it to Foot.Beating, which spawns
 * the impact effect and sounds.
 */
using UnityEngine;


namespace Assets.Game.Scripts.Object.ChildObject
{
    [AddComponentMenu("Game/Object/ChildObject/HammerAnimationEventHandler")]
    public class HammerAnimationEventHandler : MonoBehaviour {
        public Foot foot;

        public void OnBeatingEventHandler()
        {
            foot.Beating();
        }
    }
}
