// Stands in for EZ GUI: Rect3D, a rectangle in space given by three corners, used to clip sprites.
using UnityEngine;

public class EzRect3D
{
    public Vector3 topLeft;
    public Vector3 topRight;
    public Vector3 bottomLeft;

    public EzRect3D(Vector3 tl, Vector3 tr, Vector3 bl)
    {
        topLeft = tl;
        topRight = tr;
        bottomLeft = bl;
    }

    public EzRect3D(Rect r)
    {
        FromRect(r);
    }

    public void FromRect(Rect r)
    {
        topLeft = new Vector3(r.xMin, r.yMax, 0f);
        topRight = new Vector3(r.xMax, r.yMax, 0f);
        bottomLeft = new Vector3(r.xMin, r.yMin, 0f);
    }
}
