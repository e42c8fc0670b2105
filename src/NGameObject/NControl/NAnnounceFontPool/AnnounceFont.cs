namespace NGameObject.NControl.NAnnounceFontPool
{
    public class AnnounceFont : UnityEngine.MonoBehaviour
    {
    }
}
