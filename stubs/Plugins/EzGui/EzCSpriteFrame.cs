// Stands in for EZ GUI: CSpriteFrame, one frame's UV rectangle in the atlas and how long it shows.
using UnityEngine;

public class EzCSpriteFrame
{
    public Rect uvs = new Rect(0f, 0f, 1f, 1f);
    public float timeDuration;
}
