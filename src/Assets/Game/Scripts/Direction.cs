/*
 * Names four directions in a fixed order, Up first and Right last.
 */
namespace Assets.Game.Scripts
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}
