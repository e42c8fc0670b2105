// Stands in for NGUI: UIWidget, a rectangle with colour, alpha, depth, size and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    // Set by the panel that draws the widget; the stand-in draws nothing, so it stays unset.
    public UIDrawCall drawCall;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, minWidth); } }

    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, minHeight); } }

    public virtual int minWidth { get { return 2; } }

    public virtual int minHeight { get { return 2; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }

    // Share of the size that lies left of and below the pivot: (0, 1) for TopLeft, (0.5, 0.5) for Center.
    protected Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    // Bottom-left, top-left, top-right, bottom-right, in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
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

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Applies the size limits again after something the size depends on has changed.
    public virtual void SetDirty()
    {
        SetDimensions(mWidth, mHeight);
    }

    // Snaps the widget to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}
