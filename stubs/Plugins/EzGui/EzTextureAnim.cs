// Stands in for EZ GUI: TextureAnim, an animation as it is set up on a sprite: its name, frame rate, loops and frames.
public class EzTextureAnim
{
    public string name;
    // How often it plays again after the first time; -1 plays it for ever.
    public int loopCycles;
    public float framerate = 15f;
    public EzCSpriteFrame[] spriteFrames = new EzCSpriteFrame[0];
}
