// Stands in for NGUI: SpringPanel, which springs a scroll view's panel to a target position over the frames.
using UnityEngine;

/// <summary>
/// Each frame eases the local position toward target, shifts the panel's clip offset by the
/// opposite move, and, within 0.1 units, snaps, disables itself and calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Transform trans = transform;
        Vector3 before = trans.localPosition;
        // Moves by strength per mille of the remaining distance for each millisecond passed.
        int ms = Mathf.RoundToInt(Mathf.Min(Time.deltaTime, 1f) * 1000f);
        float factor = 1f - Mathf.Pow(1f - 0.001f * strength, ms);
        Vector3 after = Vector3.Lerp(before, target, factor);
        bool finished = (after - target).sqrMagnitude < 0.01f;
        if (finished)
        {
            after = target;
            enabled = false;
        }
        trans.localPosition = after;
        if (panel != null)
        {
            Vector3 moved = after - before;
            Vector2 co = panel.clipOffset;
            co.x -= moved.x;
            co.y -= moved.y;
            panel.clipOffset = co;
        }
        UIScrollView scrollView = GetComponent<UIScrollView>();
        if (scrollView != null) scrollView.UpdateScrollbars(false);
        if (finished && onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
