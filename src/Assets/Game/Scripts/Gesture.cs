/*
 * A level's input: Shake for GasTank, Slide for Plate, otherwise Click.
 */
namespace Assets.Game.Scripts
{
    public enum Gesture
    {
        Click,
        Shake,
        Slide
    }
}
