/*
 * Damage stages, ordered like the Normal, Damaged and Broken children Scenes builds.
 */
namespace Assets.Game.Scripts.Object
{
    public enum DestroyObjectState
    {
        Normal,
        Damaged,
        Broken
    }
}
