/*
 * Gold-leaf shop screen that only holds its GoldLeaf transaction set; its back button and tutorial
 * hooks are empty.
 */
namespace NGameObject.NControl
{
    public class GoldLeafShop : IControl
    {
        public NTransactionSet.GoldLeaf GoldLeaf;

        public override void SetBackButton()
        {
        }

        public override void SetTutorial()
        {
        }
    }
}
