// Stands in for EZ GUI: PackedSprite, a sprite whose animation frames are cut from a packed atlas texture.
public class EzPackedSprite : EzAutoSpriteBase
{
}
