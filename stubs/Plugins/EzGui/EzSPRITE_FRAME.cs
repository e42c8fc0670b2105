// Stands in for EZ GUI: SPRITE_FRAME, a frame of a running animation.
using UnityEngine;

public struct EzSPRITE_FRAME
{
    public Rect uvs;
    public float timeDuration;
}
