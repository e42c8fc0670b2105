// Stands in for NGUI: UISlider, a progress bar the player drags: the touch takes its thumb to a
// fraction of its bar, which is its value, and letting go ends the drag (onDragFinished).
public class UISlider : UIProgressBar
{
    // The touch drags the thumb to this fraction of the bar (NGUI's OnDragForeground).
    public void OnDragThumb(float fraction)
    {
        value = fraction;
    }

    // The touch lets go of the thumb (NGUI's OnPressForeground when released).
    public void OnReleaseThumb()
    {
        if (onDragFinished != null)
            onDragFinished();
    }
}
