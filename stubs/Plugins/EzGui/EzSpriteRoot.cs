// Stands in for EZ GUI: SpriteRoot, a sprite's size, colour, UVs, winding, clip rectangle and hidden flag; nothing is drawn.
using UnityEngine;

public class EzSpriteRoot : MonoBehaviour
{
    public enum WINDING_ORDER { CCW, CW }

    public float width;
    public float height;
    public Color color = Color.white;
    public bool pixelPerfect;
    public bool autoResize;
    public EzSpriteMesh spriteMesh = new EzSpriteMesh();

    protected WINDING_ORDER winding = WINDING_ORDER.CW;
    protected Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    protected EzRect3D clippingRect;
    protected bool m_hidden;
    protected bool m_started;

    public EzRect3D ClippingRect { get { return clippingRect; } set { clippingRect = value; } }

    // Corners of the sprite, centred on its object.
    public Vector3 TopLeft { get { return new Vector3(-0.5f * width, 0.5f * height, 0f); } }

    public Vector3 BottomRight { get { return new Vector3(0.5f * width, -0.5f * height, 0f); } }

    public void SetColor(Color c)
    {
        color = c;
    }

    public void SetSize(float w, float h)
    {
        width = w;
        height = h;
    }

    public void SetWindingOrder(WINDING_ORDER order)
    {
        winding = order;
    }

    public Rect GetUVs()
    {
        return uvRect;
    }

    public void SetUVs(Rect uv)
    {
        uvRect = uv;
    }

    public virtual void Hide(bool tf)
    {
        m_hidden = tf;
        spriteMesh.Enable = !tf;
    }

    public bool IsHidden()
    {
        return m_hidden;
    }

    // Lets Start set the sprite up again.
    public void PreStart()
    {
        m_started = false;
    }

    public virtual void Start()
    {
        m_started = true;
    }
}
