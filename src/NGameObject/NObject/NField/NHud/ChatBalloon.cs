namespace NGameObject.NObject.NField.NHud
{
    public class ChatBalloon : UnityEngine.MonoBehaviour
    {
    }
}
