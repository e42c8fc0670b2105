namespace NGameObject.NControl.NTransactionSet
{
    public class GoldLeaf : UnityEngine.MonoBehaviour
    {
    }
}
