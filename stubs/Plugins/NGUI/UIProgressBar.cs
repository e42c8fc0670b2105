// Stands in for NGUI: UIProgressBar, a value from 0 to 1 shown by a foreground over a background widget.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public OnDragFinished onDragFinished;

    protected float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
