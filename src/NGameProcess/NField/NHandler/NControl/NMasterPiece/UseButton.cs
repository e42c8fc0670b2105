/*
 * Gates the master piece use action. It opens the confirmation popup only when the use button
 * shows its active look, which the item picker sets once both base and cost are chosen; otherwise
 * it shows a not-ready message.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece
{
    public class UseButton : NBase.NObject.IHandler
    {
        public UseButton()
        {
        }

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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.MasterPiece.Control.UseButton.Active.activeSelf == false)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("MasterPiece_Not_Ready");
                return;
            }

            NGameProcess.NField.NFunction.MasterPiece.OpenConfirmPopup();
        }
    }
}
