/*
 * Draws the yes/no popup that confirms a revaluation with a cube. LoadComplete wires confirm and
 * cancel and writes the localized description with the cube name from the main revaluation popup.
 * If that popup has no CubeItem yet, LoadComplete looks one up in the bag and stores it there.
 * Open passes no info, so everything comes from the shared revaluation popup, which must already
 * be loaded.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using System;
    using System.Collections.Generic;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NConfirmPopup;
    using Logic;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using static Logic.NFeature.NProperty.Bag;

    public class PotentialReValuationConfirmPopup : IDrawInnerPopup
    {
        public PotentialReValuationConfirmPopup()
        {
        }

        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemPopupPotentialReValuationConfirmPopup)
            {
                return;
            }

            // Unlike the sibling popups, nothing from the info is stored here.
            field.ItemPopupPotentialReValuationConfirmPopup = NResource.NUI.Loader<ItemPopupPotentialReValuationConfirmPopup>.Load(LoadComplete);
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ((null == field.ItemPopupPotentialReValuationConfirmPopup) ||
                (null == field.ItemPopupPotentialReValuationConfirmPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupPotentialReValuationConfirmPopup>.Unload(field.ItemPopupPotentialReValuationConfirmPopup);
            field.ItemPopupPotentialReValuationConfirmPopup = null;
        }

        private void LoadComplete(ItemPopupPotentialReValuationConfirmPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPotentialReValuationConfirmPopup);

            field.ItemPopupPotentialReValuationConfirmPopup.Control.Enable(true);

            NGameObject.NControl.ItemPopupPotentialReValuationConfirmPopup control = field.ItemPopupPotentialReValuationConfirmPopup.Control;
            control.Btn_Confirm.Handler = new Confirm();
            control.Btn_Cancel.Handler = new Cancel();

            string itemName = Language.Static.Instance.GetMessage("ItemPopup_PotentialRetry_Confirm_Desc_Cube");

            // CubeName fills the format placeholder of the message looked up by key.
            itemName = string.Format(itemName, field.ItemPopupPotentialReValuationPopup.CubeName);
            control.Desc.SetText(itemName);

            // An already set CubeItem is kept; the bag is searched only when it is null.
            if (null != field.ItemPopupPotentialReValuationPopup.CubeItem)
            {
                return;
            }

            // The same index that UpdateRevaluation uses to count owned cubes.
            int cubeIndex = field.ItemPopupPotentialReValuationPopup.CubeItemIndex;

            //Sort search cube;
            Logic.NFeature.Item cubeItem = null;
            // Each cube sort group is scanned item by item for a flyweight index equal to
            // cubeIndex; with several matches the last one seen is kept.
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item_Flyweight = pair.Key;

                //해당 sort가 cube에 속하지 않는 경우
                if (true == item_Flyweight.Cube.Null)
                {
                    continue;
                }

                foreach (Logic.NFeature.Item item in pair.Value)
                {
                    if (item.Base.Flyweight.Index != cubeIndex)
                    {
                        continue;
                    }

                    cubeItem = item;
                }
            }

            //찾는게 없으면 패스
            if (null == cubeItem)
            {
                return;
            }

            field.ItemPopupPotentialReValuationPopup.CubeItem = cubeItem;
        }
    }
}
