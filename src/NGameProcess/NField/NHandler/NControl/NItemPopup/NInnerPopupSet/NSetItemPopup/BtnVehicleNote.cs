/*
 * Holds the client item flyweight passed in at construction, and on release opens the set item
 * vehicle popup with that flyweight through Common.Open.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NSetItemPopup
{
	using NGameProcess.NField.NFunction.NSetItemVehiclePopup;
	using ClientLogic.Table.NFlyweight.NItem;

	public class BtnVehicleNote
		: NBase.NObject.IHandler
	{
		// == 변수 ==
		private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle = null;



		// == 생성자 ==
		public	BtnVehicleNote(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle)
		{
			this.clientSetItemVehicle = clientSetItemVehicle;
		}



		// == NBase.NObject.IHandler ==
		void NBase.NObject.IHandler.OnDown() {}

		void NBase.NObject.IHandler.OnLongDown() {}

		void NBase.NObject.IHandler.OnHover() {}

		void NBase.NObject.IHandler.OnUp()
		{
			NFunction.NSetItemVehiclePopup.Common.Open(clientSetItemVehicle);
		}
	}
}
