namespace NGameObject.NControl.NTransactionSet
{
    public class ItemShop : UnityEngine.MonoBehaviour
    {
    }
}
