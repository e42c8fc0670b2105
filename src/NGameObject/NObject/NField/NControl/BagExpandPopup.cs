/*
 * Holds whether bag expansion uses a ticket and that ticket item's index, defaulting to false and
 * 0, next to the popup's control.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class BagExpandPopup : AObjectControl
	{
        public bool UseExpandBagByTicket = false;
		public long ticketItemIndex = 0;

		public NGameObject.NControl.BagExpandPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.BagExpandPopup;
			}
		}
	}
}
