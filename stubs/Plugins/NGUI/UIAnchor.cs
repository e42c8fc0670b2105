// Stands in for NGUI: UIAnchor, which keeps its object at a side of the screen plus an offset in screen shares.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;

    void Update()
    {
        float w = Screen.width;
        float h = Screen.height;
        float x = 0f;
        float y = 0f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = -0.5f * w;
        if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) x = 0.5f * w;
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = -0.5f * h;
        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 0.5f * h;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(x + relativeOffset.x * w, y + relativeOffset.y * h, pos.z);
    }
}
