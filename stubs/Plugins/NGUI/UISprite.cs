// Stands in for NGUI: UISprite, a widget showing one named sprite of an atlas.
using System;
using UnityEngine;

public class UISprite : UIBasicSprite
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    // Told the old and the new name when the sprite name changes.
    public Action<string, string> spriteNameChanged;

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            string prev = mSpriteName;
            mSpriteName = value;
            if (prev != value && spriteNameChanged != null) spriteNameChanged(prev, value);
        }
    }

    // Left, bottom, right and top border of a sliced sprite.
    public Vector4 border
    {
        get
        {
            UISpriteData sp = GetAtlasSprite();
            return sp == null ? Vector4.zero : new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
        }
    }

    public override int minWidth { get { return SlicedMin(border.x + border.z, base.minWidth); } }

    public override int minHeight { get { return SlicedMin(border.y + border.w, base.minHeight); } }

    // A sliced sprite is at least as large as its borders, rounded up to an even size.
    int SlicedMin(float borders, int min)
    {
        if (mType != Type.Sliced && mType != Type.Advanced) return min;
        int size = Mathf.RoundToInt(borders);
        return Mathf.Max(min, (size & 1) == 1 ? size + 1 : size);
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    // Takes the sprite's own size from the atlas.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sprite = GetAtlasSprite();
        if (sprite != null && mType != Type.Sliced && mType != Type.Tiled)
        {
            SetDimensions(sprite.width, sprite.height);
        }
    }
}
