/*
 * Confirms the bind item send popup. Once a target is chosen, it picks the use request to send by
 * checking whether the used item's flyweight carries a KarmaScissors or a RebirthFlame record. It
 * then closes the send popup and locks the bind item popup control.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NBindItemSendPopup
{
	//- Class
	public class Confirm : NBase.NObject.IHandler
	{
        //+ Construct
		public Confirm()
		{
            // Null Object
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null Object
		}
		public void OnLongDown()
		{
			// Null Object
		}
		public void OnHover()
		{
			// Null Object
		}
		public void OnUp()
		{
            NGameObject.NObject.Field control = NGameObject.NObject.Static.Instance.Field;
            // Without a target item the player is told to pick one and the popup stays open.
            if (control.BindItemPopup.UnBindTargetItem == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("KarmaScissors_SelectItem");
                return;
            }
            ulong fromItemNo = control.BindItemPopup.UseItem.Base.ItemNo;
            ulong intoItemNo = control.BindItemPopup.UnBindTargetItem.Base.ItemNo;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item = control.BindItemPopup.UseItem.Base.Flyweight;
            if (!item.KarmaScissors.Null)
            {
                Logic.NPerform.NGame.NItem.QA_UseKarmaScissors.Send(fromItemNo, intoItemNo);
            }
            else if (!item.RebirthFlame.Null)
            {
                Logic.NPerform.NGame.NItem.QA_UseRebirthFlame.Send(fromItemNo, intoItemNo);
            }
            // Reached even when neither record is present, in which case no request is sent.
            NGameProcess.NField.NFunction.BindItem.SendPopupClose();
            control.BindItemPopup.Control.Lock();
		}
	}
}
