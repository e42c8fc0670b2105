namespace NGameObject.NControl.NAnnounceFontPool
{
    public class MoveAnimation : UnityEngine.MonoBehaviour
    {
    }
}
