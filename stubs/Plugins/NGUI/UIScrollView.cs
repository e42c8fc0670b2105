// Stands in for NGUI: UIScrollView, which moves its content under a clipped panel and reports the scroll position.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    /// <summary>
    /// Nothing in this stub calls these four delegates, since it handles no dragging or momentum.
    /// NGUI calls them as a drag starts and ends, as momentum moves the content, and when it stops.
    /// </summary>
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Vector3 mMomentum = Vector3.zero;
    protected Bounds mBounds;
    protected bool mCalculatedBounds;
    protected bool mShouldMove;
    // Set while a subclass moves the bars itself.
    protected bool mIgnoreCallbacks;
    Action<float, bool> mScrollBarCallback;

    public UIPanel panel { get { return mPanel; } }

    public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

    bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    // Bounds of the widgets under the scroll view, in its own space.
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = new Bounds(Vector3.zero, Vector3.zero);
                bool first = true;
                foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
                {
                    foreach (Vector3 corner in w.worldCorners)
                    {
                        Vector3 p = transform.InverseTransformPoint(corner);
                        if (first) mBounds = new Bounds(p, Vector3.zero);
                        else mBounds.Encapsulate(p);
                        first = false;
                    }
                }
            }
            return mBounds;
        }
    }

    // The content can move when it is larger than the view along a direction it may move in.
    public virtual bool shouldMove
    {
        get
        {
            if (mPanel == null) return false;
            Vector4 clip = mPanel.finalClipRegion;
            Bounds b = bounds;
            return (canMoveHorizontally && b.size.x > clip.z) || (canMoveVertically && b.size.y > clip.w);
        }
    }

    public virtual void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
    }

    public virtual void Start()
    {
        UpdateScrollbars(true);
    }

    public virtual void OnDestroy()
    {
        DisableSpring();
        mScrollBarCallback = null;
    }

    public void SetScrollBarCallback(Action<float, bool> callback)
    {
        mScrollBarCallback = callback;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    // Moves the content and shifts the clip the other way, so the view shows another part of it.
    public virtual void MoveRelative(Vector3 relative)
    {
        mTrans.localPosition += relative;
        Vector2 co = mPanel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        mPanel.clipOffset = co;
        UpdateScrollbars(false);
    }

    // Scrolls to x and y (0 = left/top, 1 = right/bottom) of the content.
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        DisableSpring();
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 clip = mPanel.finalClipRegion;
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        float left = b.min.x + hx;
        float right = b.max.x - hx;
        float bottom = b.min.y + hy;
        float top = b.max.y - hy;
        if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= mPanel.clipSoftness.x;
            right += mPanel.clipSoftness.x;
            bottom -= mPanel.clipSoftness.y;
            top += mPanel.clipSoftness.y;
        }
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        if (!updateScrollbars)
        {
            Vector3 pos = mTrans.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            mTrans.localPosition = pos;
        }
        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;
        Vector4 cr = mPanel.baseClipRegion;
        mPanel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>
    /// This stub always scrolls to the top-left corner. NGUI scrolls to the corner named by
    /// contentPivot, which is top-left by default.
    /// </summary>
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        SetDragAmount(0f, 0f, false);
        SetDragAmount(0f, 0f, true);
    }

    // Puts the bars at the share of the content scrolled past and tells the callback whether a bar is needed.
    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        if (mPanel == null) return;
        if (recalculateBounds)
        {
            mCalculatedBounds = false;
            mShouldMove = shouldMove;
        }
        Bounds b = bounds;
        Vector4 clip = mPanel.finalClipRegion;
        if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            clip.z -= 2f * mPanel.clipSoftness.x;
            clip.w -= 2f * mPanel.clipSoftness.y;
        }
        float scrolledX = (clip.x - clip.z * 0.5f) - b.min.x;
        float scrolledY = b.max.y - (clip.y + clip.w * 0.5f);
        float ratioX = b.size.x > clip.z ? scrolledX / (b.size.x - clip.z) : 0f;
        float ratioY = b.size.y > clip.w ? scrolledY / (b.size.y - clip.w) : 0f;
        if (horizontalScrollBar != null) horizontalScrollBar.value = ratioX;
        if (verticalScrollBar != null) verticalScrollBar.value = ratioY;
        if (mScrollBarCallback != null)
        {
            bool vertical = movement == Movement.Vertical;
            mScrollBarCallback(vertical ? ratioY : ratioX, vertical ? b.size.y > clip.w : b.size.x > clip.z);
        }
    }
}
