// Stands in for LeanTween: the easing kinds.
public enum LeanTweenType
{
    notUsed,
    linear,
    easeOutQuad,
    easeInQuad,
    easeInOutQuad
}
