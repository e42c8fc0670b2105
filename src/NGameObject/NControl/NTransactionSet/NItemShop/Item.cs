namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    public class Item
    {
    }
}
