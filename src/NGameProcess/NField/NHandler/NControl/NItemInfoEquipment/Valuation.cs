/*
 * Starts potential valuation for the focused item. It first checks that the battler is enabled,
 * the item is not sealed and its flyweight has potential data. It then loads the
 * PotentialValuationPopup and stores the item on it. The load callback wires the confirm and
 * cancel handlers, enables the popup and sets its price from the cost table entry for the item's
 * current potential grade.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class Valuation : NBase.NObject.IHandler
    {
        public Valuation()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NFeature.Item focusItem = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (focusItem == null)
                return;

            // Items without Equip skip the sealed check, and only sealed equipment gets the
            // destroyed-item message.
            if (focusItem.Equip != null)
            {
                if (focusItem.Equip.IsSealed == true)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_DestroyedItem");
                    return;
                }
            }

            if (focusItem.Base.Flyweight.Equip.Potential.Null == true)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Valuation_Potential_Impossible_Item");
                return;
            }

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.PotentialValuationPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialValuationPopup>.Load(LoadComplete);
            // Item is assigned right after Load returns, and LoadComplete reads it back from the
            // field, so the callback depends on this assignment having happened first.
            field.PotentialValuationPopup.Item = focusItem;
        }

        private void LoadComplete(NGameObject.NObject.NField.NControl.PotentialValuationPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Swift.Infra.Trace.Assert(objectControl == field.PotentialValuationPopup);

            field.PotentialValuationPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Confirm();
            field.PotentialValuationPopup.Control.Btn_Cancel .Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Cancel();

            field.PotentialValuationPopup.Control.Enable(true);

            Logic.NFeature.Item item = field.PotentialValuationPopup.Item;

            // The grade indexes CostRef.InfoTree; for example, grade 2 picks the cost entry stored
            // under key 2. That cost becomes the price, originMetho and CurrentMetho alike.
            ushort grade = item.Equip.GetPotentialGrade();

            Logic.NTable.NFlyweight.NPotential.PotentialCost.BinaryInfo potentialCost = item.Base.Flyweight.Equip.Potential.CostRef.InfoTree[grade];

            int cost = (int)potentialCost.Cost;

            field.PotentialValuationPopup.Control.Price.SetText(cost, false);
            field.PotentialValuationPopup.Control.originMetho = cost;
            field.PotentialValuationPopup.Control.CurrentMetho = cost;

        }
    }
}
