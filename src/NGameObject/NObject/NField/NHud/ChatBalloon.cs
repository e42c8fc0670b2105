using System.Collections.Generic;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// The balloon prefab's component: its size variants, ordered from small to large; a text is
    /// put in the first one larger than the text on both axes.
    /// </summary>
    public class ChatBalloon : UnityEngine.MonoBehaviour
    {
        public List<ChatBalloonContext> listSize;
    }
}
