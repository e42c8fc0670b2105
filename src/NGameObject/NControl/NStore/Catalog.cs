namespace NGameObject.NControl.NStore
{
    public class Catalog : UnityEngine.MonoBehaviour
    {
    }
}
