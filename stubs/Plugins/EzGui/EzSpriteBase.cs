// Stands in for EZ GUI: SpriteBase, a sprite that can be animating.
public class EzSpriteBase : EzSpriteRoot
{
    protected bool animating;

    public bool IsAnimating()
    {
        return animating;
    }
}
