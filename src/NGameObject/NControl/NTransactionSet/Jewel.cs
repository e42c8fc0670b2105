namespace NGameObject.NControl.NTransactionSet
{
    public class Jewel : UnityEngine.MonoBehaviour
    {
    }
}
