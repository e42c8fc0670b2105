/*
 * Confirms a bag expansion on release. A ticket-based expansion sends the ticket item's use
 * request. Otherwise the next bag tier's cost is compared with the account cash: the not-enough
 * popup opens when cash is short, and the expand request is sent when it covers the cost.
 */
namespace NGameProcess.NField.NHandler.NControl.NBagExpandPopup
{
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess.NField.NFunction.NResource.NUI;

	public class Confirm : NBase.NObject.IHandler
	{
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
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)Static.Instance.Field;
			NGameObject.NControl.BagExpandPopup ctrl = field.BagExpandPopup.Control;

			if (field.BagExpandPopup.UseExpandBagByTicket)
			{
				Logic.NPerform.NGame.NItem.QA_UseExpandBagTicket.Send(field.BagExpandPopup.ticketItemIndex);
				return;
			}

			int cash = Logic.Static.Entity.User.Bag.Flyweight.Next.RequiredCash.Value;
			long totalCash = Logic.Static.Entity.Account.Cash;
			// A cost of 300 with 250 cash opens the popup; a cost of 300 with 300 cash sends the
			// request.
			if (totalCash < cash)
			{
				CristalNotEnoughPopup.Open(CristalNotEnoughPopup.OpenType.InventoryExtend, true);
				return;
			}

			Logic.NPerform.NGame.NItem.QA_ExpandBag.Send();
		}
	}
}
