// Stands in for NGUI: UISlider, a progress bar the player drags.
public class UISlider : UIProgressBar
{
}
