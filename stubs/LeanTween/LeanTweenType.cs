// Stand-in for LeanTween's ease names (not served by any registry): the eases the game picks.
public enum LeanTweenType
{
    linear,
    easeOutBack,
    easeInOutSine
}
