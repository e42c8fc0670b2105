/*
 * Opens the mailbox from a menu button. If field.MailBox already exists, OnUp closes the menu
 * without loading; otherwise it stores the loader result there. On completion the field handles
 * the raw object, the static LoadComplete enables the box, links its tab and buttons, and raises
 * the game-mail open event, and fonts are applied last.
 */
using NBase.NObject;
using NGameObject.NResource;
using NGameObject.NObject.NField.NControl;
using Object = UnityEngine.Object;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Mail : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.MailBox != null)
            {
                NFunction.NUI.Menu.Disable();
                return;
            }
            field.MailBox = NFunction.NResource.NUI.Loader<MailBox>.Load(LoadComplete);
        }

        private static void LoadComplete(MailBox objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NFunction.NUI.Menu.Disable();
            Swift.Infra.Trace.Assert(objectControl == field.MailBox);
            field.MailBox.Control.Enable();
            field.MailBox.Control.Tab.Link(new NMail.ChangeTab());
            field.MailBox.Control.CloseButton.Handler = new NMail.Close();
            field.MailBox.Control.BtnReceiveAllEnable.Handler = new NMail.AcceptAll();
            // Called after the close and receive-all handlers are set, so the box is fully wired
            // when the open event fires.
            Logic.NEvent.Static.GameMail.OnOpen();
        }

        private void LoadComplete(Object obj, IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.MailBox);
            Common.SetFont(field.MailBox.Control);
        }
    }
}
