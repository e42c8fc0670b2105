/*
 * Opens the set item vehicle popup on release, for the flyweight given at construction.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using Logic.NPerform.NGame.NItem;

    public class SetItemVehicleNote : NBase.NObject.IHandler
	{
		// Constructor.
        private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle;

        /// <summary>
        /// The flyweight is stored as given and passed to Common.Open on each release.
        /// </summary>
        public SetItemVehicleNote(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle)
		{
            this.clientSetItemVehicle = clientSetItemVehicle;
		}
		// IHandler.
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
            NGameProcess.NField.NFunction.NSetItemVehiclePopup.Common.Open(clientSetItemVehicle);
		}
	}
}
