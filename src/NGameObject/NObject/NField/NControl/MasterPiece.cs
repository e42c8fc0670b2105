/*
 * Holds the items for a masterpiece operation (masterpiece, base, cost, result and the next
 * masterpiece to use) along with a premium flag and an item flyweight. It also exposes the
 * masterpiece control.
 */
using ClientLogic.Table.NFlyweight.NItem;
namespace NGameObject.NObject.NField.NControl
{
    public class MasterPiece : AObjectControl
    {
        /// <summary>
        /// Defaults to false, and every item field starts null.
        /// </summary>
        public bool IsPremium;

        public Logic.NFeature.Item MasterPieceItem;
        public Logic.NFeature.Item BaseItem;
        public Logic.NFeature.Item CostItem;
        public Logic.NFeature.Item ResultItem;

        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight;
        public Logic.NFeature.Item NextUseMasterPiece;

        public NGameObject.NControl.MasterPiece Control
        {
            get { return this.GetControl() as NGameObject.NControl.MasterPiece; }
        }
    }
}
