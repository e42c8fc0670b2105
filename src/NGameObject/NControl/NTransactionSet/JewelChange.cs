namespace NGameObject.NControl.NTransactionSet
{
    public class JewelChange : UnityEngine.MonoBehaviour
    {
    }
}
