/*
 * Wraps an NGUI texture widget: swaps its texture and, by default, resizes it to the texture's
 * native pixel size.
 */
using UnityEngine;

namespace UIBase.NComponent
{
    public class CUITexture : IComponent
    {
        public UITexture Texture;

        public NBase.NObject.Resource.Texture Resource { get; set; }

        public void SetTexture(Texture2D texture, bool isMakePixelPerfect = true)
        {
            Texture.mainTexture = texture;
            if (isMakePixelPerfect)
            {
                Texture.MakePixelPerfect();
            }
        }
    }
}
