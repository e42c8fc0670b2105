/*
 * Opens the potential valuation popup for the focused item. OnUp refuses when the battler is
 * disabled, the item is sealed, or the item has no potential data. Otherwise it starts loading the
 * popup and stores the item on it. LoadComplete runs after loading. It attaches the confirm and
 * cancel handlers and enables the control. It then looks up the cost for the item's current
 * potential grade, shows it as the price, and uses it to seed both the original and current price
 * fields.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::Logic.NTable.NFlyweight.NPotential;

    using global::NGameObject.NControl.NTransactionSet;
    using global::NGameObject.NObject;

    using global::NGameObject.NObject.NField.NControl;

    using global::NGameProcess.NField.NFunction.NResource.NUI;

    using global::NGameProcess.NField.NFunction.NUI;

    using global::Swift.Infra;

    public class BtnValuation : global::NBase.NObject.IHandler
    {   
        public BtnValuation()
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
            if (global::Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData info = field.ItemInfoPopup.infoData;
            if (info == null)
                return;

            global::Logic.NFeature.Item item = info.FocusItem;
            if (item == null)
                return;

            if (item.Equip != null && item.Equip.IsSealed)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_DestroyedItem");
                return;
            }
            if (item.Base.Flyweight.Equip.Potential.Null == true)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Valuation_Potential_Impossible_Item");
                return;
            }

            // LoadComplete reads Item back from this field object, so Item must be set by the time
            // the callback runs.
            field.PotentialValuationPopup = Loader<PotentialValuationPopup>.Load(this.LoadComplete);
            field.PotentialValuationPopup.Item = item;
        }

        private void LoadComplete(global::NGameObject.NObject.NField.NControl.PotentialValuationPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The loaded control must be the same instance held on the field.
            Trace.Assert(objectControl == field.PotentialValuationPopup);

            field.PotentialValuationPopup.Control.Btn_Confirm.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Confirm();
            field.PotentialValuationPopup.Control.Btn_Cancel.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Cancel();

            field.PotentialValuationPopup.Control.Enable(true);
            global::Logic.NFeature.Item item = field.PotentialValuationPopup.Item;

            ushort grade = item.Equip.GetPotentialGrade();
            // The cost table is indexed directly by grade, so an entry for that grade must exist.
            PotentialCost.BinaryInfo info = item.Base.Flyweight.Equip.Potential.CostRef.InfoTree[grade];

            int metho = info.Cost;
            field.PotentialValuationPopup.Control.Price.SetText(metho, false);
            // The original and current prices both start at the base cost.
            field.PotentialValuationPopup.Control.originMetho = metho;
            field.PotentialValuationPopup.Control.CurrentMetho = metho;
        }
    }
}
