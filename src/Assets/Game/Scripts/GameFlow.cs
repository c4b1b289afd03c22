namespace Assets.Game.Scripts
{
    /// <summary>
    /// None comes first, so that setting Init on Awake is a change.
    /// </summary>
    public enum GameFlow
    {
        None,
        Init,
        Start,
        Game,
        Over
    }
}
