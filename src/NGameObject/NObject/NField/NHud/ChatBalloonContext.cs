using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// One size variant of a balloon: the text area it holds, where the text is centred, and the
    /// size of its texture.
    /// </summary>
    public class ChatBalloonContext : MonoBehaviour
    {
        public Vector2 Size;
        public Vector2 TextPosition;
        public float TextureWidth;
        public float TextureHeight;
    }
}
