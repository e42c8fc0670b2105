/*
 * Opens the side panel container on release when it is inactive and closes it when it is active,
 * so each press flips its state.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NSidePanelContainer
{
	public class Toggle : NBase.NObject.IHandler
    {
        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NFunction.NUI.NMainInterface.SidePanelContainer.IsActive();
            if (!isActive)
            {
                NFunction.NUI.NMainInterface.SidePanelContainer.Open();
            }
            else
            {
                NFunction.NUI.NMainInterface.SidePanelContainer.Close();
            }
        }
    }
}
