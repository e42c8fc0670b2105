/*
 * Ticket-use confirmation popup that tells its confirm button's BtnTicket handler whether the
 * popup was opened to create or to quick-enter, and clears that on close.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpedition
		{
			public class TicketUsePopup : MonoBehaviour
			{
				public enum ECallType
				{
					Create,
					QuickEnter,
				}

				public UIBase.NComponent.CUIButton BtnCancel;
				public UIBase.NComponent.CUIButton BtnConfirm;

				/// <summary>
				/// Pushes the cancel button onto StackBackButton, then sets the handler's call
				/// type. If the confirm handler is not a BtnTicket, no call type is set.
				/// </summary>
				public void Open(ECallType type)
				{
					StackBackButton.Push(BtnCancel);
					if (type == ECallType.Create)
					{
						NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket ticket = BtnConfirm.Handler as NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket;
						if (null != ticket) ticket.setCallType(NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket.ECallType.Create);
					}
					else
					{
						NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket ticket = BtnConfirm.Handler as NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket;
						if (null != ticket) ticket.setCallType(NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket.ECallType.QuickEnter);
					}
				}

				/// <summary>
				/// Only resets the handler's call type to None; with a handler that is not a
				/// BtnTicket it does nothing.
				/// </summary>
				public void Close()
				{
					NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket ticket = BtnConfirm.Handler as NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket;
					if (null != ticket) ticket.setCallType(NGameProcess.NField.NHandler.NControl.NExpedition.BtnTicket.ECallType.None);
				}
			}
		}
	}
}
