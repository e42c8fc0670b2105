// Stands in for NGUI: UILabel, a widget holding text, font size and effect colour; text is measured as fixed-width characters.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    protected string mText = "";
    protected int mFontSize = 16;
    protected Overflow mOverflow = Overflow.ShrinkContent;

    public Color effectColor = Color.black;
    public bool supportEncoding = true;
    public Font trueTypeFont;
    public int spacingY;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (mOverflow == Overflow.ResizeFreely) AssumeNaturalSize();
            else if (mOverflow == Overflow.ResizeHeight) height = PrintedLines() * (mFontSize + spacingY);
        }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

    // Sizes the label to its text: the longest line by the line count.
    public void AssumeNaturalSize()
    {
        int longest = 0;
        foreach (string line in mText.Split('\n'))
        {
            longest = Mathf.Max(longest, line.Length);
        }
        SetDimensions(Mathf.Max(2, longest * mFontSize), Mathf.Max(2, PrintedLines() * (mFontSize + spacingY)));
    }

    public override void SetDirty()
    {
        if (mOverflow == Overflow.ResizeFreely) AssumeNaturalSize();
        base.SetDirty();
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mOverflow == Overflow.ResizeFreely) AssumeNaturalSize();
    }

    int PrintedLines()
    {
        return mText.Split('\n').Length;
    }
}
