namespace ClientLogic.NEffect
{
    /// <summary>
    /// A texture transition that advances itself every frame instead of waiting to be driven;
    /// each time its object is shown again the sequence starts over.
    /// </summary>
    public class ContinuityTextureTransition : TextureTransition
    {
        void Update()
        {
            AnimUpdate();
        }
    }
}
