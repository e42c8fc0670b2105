/*
 * Holds one client-side item flyweight for its popup, and exposes the attached control cast to the
 * matching popup type, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class SetItemVehiclePopup : AObjectControl
    {
        public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle;

        new public NGameObject.NControl.SetItemVehiclePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.SetItemVehiclePopup; }
        }
    }
}
