// Stands in for NGUI: UIBasicSprite, the sprite kinds shared by UISprite and UITexture.
public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    protected Type mType = Type.Simple;

    public virtual Type type { get { return mType; } set { mType = value; } }
}
