using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Tickets use the consumable layout and a ticket use button.
	/// </summary>
	public class Ticket: Consumable
	{
		public override string Type { get { return "Ticket"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.Ticket; }
	}
}
