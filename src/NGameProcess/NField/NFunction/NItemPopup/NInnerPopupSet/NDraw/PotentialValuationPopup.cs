/*
 * Runs the potential valuation confirm popup with the same load-once pattern, storing it on the
 * Field singleton. Open loads it, LoadComplete wires confirm and cancel and shows the grade's
 * cost, and Close unloads it. PotentialValuationEffect first closes this popup through the
 * inner-popup set. It then attaches an update component to the main item popup's potential
 * section, which stays alive after this popup is gone.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NFunction.NResource.NUI;
    using NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialValuationPopup;
    using NGameObject.NObject.NField.NControl;
    using PotentialValuation = NGameObject.NControl.NItemPopup.NPopup.UpdateSet.PotentialValuation;
    using NBase;
    
    public class PotentialValuationPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A repeated Open while a popup is stored, loaded or not, is ignored.
            if (field.ItemPopupPotentialValuationPopup != null)
            {
                return;
            }
            field.ItemPopupPotentialValuationPopup = Loader<ItemPopupPotentialValuationPopup>.Load(LoadComplete);
            field.ItemPopupPotentialValuationPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Leaves the entry in place if Control is not yet set, as with a load that has not
            // completed.
            if (field.ItemPopupPotentialValuationPopup == null ||
                null == field.ItemPopupPotentialValuationPopup.Control)
            {
                return;
            }
            field.ItemPopupPotentialValuationPopup.Info = null;

            Loader<ItemPopupPotentialValuationPopup>.Unload(field.ItemPopupPotentialValuationPopup);
            field.ItemPopupPotentialValuationPopup = null;
        }


        void LoadComplete(ItemPopupPotentialValuationPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Ties the load callback to the popup currently stored on Field.
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, field.ItemPopupPotentialValuationPopup));
            field.ItemPopupPotentialValuationPopup.Control.Enable(true);
            field.ItemPopupPotentialValuationPopup.Control.Btn_Confirm.Handler = new BtnConfirm(field.ItemPopupPotentialValuationPopup.Info);
            field.ItemPopupPotentialValuationPopup.Control.Btn_Cancel.Handler = new BtnCancel();

            Logic.NFeature.Item itemFeature = field.ItemPopupPotentialValuationPopup.Info.ItemFeature;
            ushort itemPotentialGrade = itemFeature.Equip.GetPotentialGrade();
            Logic.NTable.NFlyweight.NPotential.PotentialCost.BinaryInfo potentialCostInfo = itemFeature.Base.Flyweight.Equip.Potential.CostRef.InfoTree[itemPotentialGrade];
            // Valuation uses the grade's Cost, while the re-valuation popup uses ResetCost. The
            // same value seeds both originMetho and CurrentMetho as the starting price.
            int cost = potentialCostInfo.Cost;
            field.ItemPopupPotentialValuationPopup.Control.Price.SetText(cost);
            field.ItemPopupPotentialValuationPopup.Control.originMetho = cost;
            field.ItemPopupPotentialValuationPopup.Control.CurrentMetho = cost;
        }

        public static void PotentialValuationEffect()
        {
            // Closing first unloads this popup, so the update below is combined onto the main item
            // popup's Potential object rather than onto this one.
            NInnerPopupSet.Static.Instance.Close(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPotentialValuationPopup);

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            PotentialValuation update = new PotentialValuation(
                field.ItemPopup.Control.Popup_Base,
                field.ItemPopup.Control.Popup_Base.PopupSet.AbilityListRef.AbilityList,
                field.ItemPopup.Control.Popup_Base.PopupSet.Potential,
                field.ItemPopup.PopupData.BaseInfo);
            ALogicObjectComponent2<PotentialValuation>.Combine<NFunction.NItemPopup.NUpdate.PotentialValuation>(field.ItemPopup.Control.Popup_Base.PopupSet.Potential.gameObject, update, null);
        }
    }
}
