/*
 * Toggles one entry in a choice box's list. Each instance holds the entry's list order and package
 * item index. Release flips the check button and adds or removes that pair in the shared
 * ChoiceTree. It then refreshes the popup's description and button.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoicePopupItemCheck : NBase.NObject.IHandler
	{
        //+ Construct
        private byte order;
        private ushort itemIndex;
		public ChoicePopupItemCheck(byte order, ushort itemIndex)
		{
            this.order = order;
            this.itemIndex = itemIndex;
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null
		}
		public void OnLongDown()
		{
			// Null
		}
		public void OnHover()
		{
			// Null
		}
		public void OnUp()
		{
			NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NBoxInfoPopup.ChoicePopup choiceControl = control.BoxInfoPopup.Control.ChoicePopup;
			// The list is searched by order, the same key that ChoiceTree uses.
			UIBase.NComponent.NList.ListItem listItem = choiceControl.ItemList.Search(this.order);
            Swift.Infra.Trace.Assert(null != listItem);
            NGameObject.NControl.NBoxInfoPopup.ChoiceListItem choiceListItem = listItem.Item as NGameObject.NControl.NBoxInfoPopup.ChoiceListItem;
            System.Collections.Generic.Dictionary<byte, ushort> choiceTree = control.BoxInfoPopup.ChoiceTree;
            bool exist = choiceTree.ContainsKey(this.order);
            // Unchecking is always allowed, even when the limit has been reached.
            if (exist)
            {
                choiceListItem.BtnCheck.SetState(false, true);
                control.BoxInfoPopup.ChoiceTree.Remove(this.order);
                NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.UpdateDescription();
                NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.UpdateButton();
                return;
            }
            Logic.NFeature.Item item = NGameProcess.NField.NFunction.BoxInfoPopup.GetTargetItem();
            int max = item.Base.Flyweight.Box.ChoiceCount;
            // ChoiceCount caps the picks. With ChoiceCount 2 and two entries already chosen, a
            // third check shows a message and changes nothing.
            if (max <= choiceTree.Count)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("BoxInfoPopup_MaxChoiceItem");
                return;
            }
            // Checking writes the order-to-itemIndex pair that ChoiceConfirmPopupConfirm later
            // sends.
            choiceListItem.BtnCheck.SetState(true, true);
            control.BoxInfoPopup.ChoiceTree.Add(this.order, this.itemIndex);
            NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.UpdateDescription();
            NGameProcess.NField.NFunction.BoxInfoPopup.ChoicePopup.UpdateButton();
		}
	}
}
