/*
 * On release, opens the megaphone item popup for the item currently shown in the main interface's
 * line chat.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class ChatShowItemButton : NBase.NObject.IHandler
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
            // Nothing opens when there is no line chat or when it carries no ShowItem.
            if (null != NGameObject.NObject.Static.Instance.Field.MainInterface.Control.LineChat)
            {
                Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.LineChat.ShowItem;
                if (item != null)
                {
                    NFunction.MegaphoneItemInfoPopup.Open(item, false);
                }
            }
        }
    }
}
