/*
 * Opens the mail box window when its menu button is released. OnUp starts loading the mail box
 * control unless one is already stored on the field. The load callback then enables the window,
 * wires its tab, close and receive-all handlers, and raises the mail open event. Down, long-press
 * and hover do nothing.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NMail;
using Swift.Infra;
using UnityEngine;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class MailBox : IHandler
    {
        public MailBox()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }
        public void OnUp()
        {
            Field field = Static.Instance.Field;
            // field.MailBox is set from Load's return value, so any non-null result makes later
            // taps return here instead of starting a second load.
            if(field.MailBox != null)
                return;
            field.MailBox = Loader<global::NGameObject.NObject.NField.NControl.MailBox>.Load(
                new Loader<global::NGameObject.NObject.NField.NControl.MailBox>.LoadSuccess(LoadComplete));
        }
        
        static void LoadComplete(global::NGameObject.NObject.NField.NControl.MailBox objectControl)
        {
            Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.MailBox);
            field.MailBox.Control.Enable(true);
            field.MailBox.Control.Tab.Link(new ChangeTab());
            field.MailBox.Control.CloseButton.Handler              = new Close();
            field.MailBox.Control.BtnReceiveAllEnable.Handler      = new AcceptAll();
            
            Logic.NEvent.Static.GameMail.OnOpen();
        }
        
        /// <summary>
        /// The field's generic UI load step runs first, then the typed setup above. Fonts are
        /// applied last, after the window is already enabled and wired.
        /// </summary>
        void LoadComplete(Object obj, global::NGameObject.NResource.IContext context)
        {
            Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            MailBox.LoadComplete(field.MailBox);
            Common.SetFont(field.MailBox.Control);
        }
    }
}
