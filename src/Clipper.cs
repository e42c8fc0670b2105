/*
 * Keeps an EzPackedSprite clipped to a rectangle built from three corners.
 */
using UnityEngine;


internal class Clipper : MonoBehaviour
{
    // top-left, top-right, bottom-left
    public Vector3 TL;
    public Vector3 TR;
    public Vector3 BL;
    private EzRect3D clippingRect;
    public EzPackedSprite sprite;
    
    public void Initialize(EzPackedSprite sprite, Vector3 tl, Vector3 tr, Vector3 bl)
    {
        this.TL = tl;
        this.TR = tr;
        this.BL = bl;
        this.sprite = sprite;
        this.clippingRect = new EzRect3D(tl, tr, bl);
    }

    public void LateUpdate()
    {
        if (null == sprite)
            return;
        // Applied every LateUpdate; corners changed after Initialize do not alter the rect until
        // Initialize runs again.
        sprite.ClippingRect = this.clippingRect;
    }
}
