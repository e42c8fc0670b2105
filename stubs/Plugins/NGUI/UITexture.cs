// Stands in for NGUI: UITexture, a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    // Left, bottom, right and top border when sliced.
    public Vector4 border { get; set; }

    // Takes the texture's own size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null && mType != Type.Sliced && mType != Type.Tiled)
        {
            SetDimensions(mTexture.width, mTexture.height);
        }
    }
}
