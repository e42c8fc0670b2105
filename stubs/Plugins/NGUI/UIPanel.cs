// Stands in for NGUI: UIPanel, the alpha, depth and clip region of the widgets under it; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    protected float mAlpha = 1f;
    protected int mDepth;
    protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    protected Vector2 mClipOffset = Vector2.zero;
    protected Vector2 mClipSoftness = new Vector2(4f, 4f);

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

    // Centre (x, y) and size (z, w) of the clip region before the offset.
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }

    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping == UIDrawCall.Clipping.None)
            {
                // Unlike NGUI, which scales the screen size by the UIRoot's pixel-size adjustment,
                // this gives raw screen pixels.
                return new Vector4(0f, 0f, Screen.width, Screen.height);
            }
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    // Bottom-left, top-left, top-right, bottom-right of the visible region, in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0f)),
                t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y0, 0f))
            };
        }
    }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    public Vector2 GetViewSize()
    {
        Vector4 cr = finalClipRegion;
        return new Vector2(cr.z, cr.w);
    }

    // How far content spanning min..max must move to lie inside the clip region.
    public virtual Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        // Here softness always narrows the area. NGUI does so only while the panel's
        // softBorderPadding is on, as it is by default.
        if (mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea += mClipSoftness;
            maxArea -= mClipSoftness;
        }
        Vector3 offset = Vector3.zero;
        float contentX = max.x - min.x;
        float contentY = max.y - min.y;
        if (contentX > maxArea.x - minArea.x)
        {
            float diff = contentX - (maxArea.x - minArea.x);
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > maxArea.y - minArea.y)
        {
            float diff = contentY - (maxArea.y - minArea.y);
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (min.x < minArea.x) offset.x += minArea.x - min.x;
        if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
        if (min.y < minArea.y) offset.y += minArea.y - min.y;
        if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
        return offset;
    }
}
