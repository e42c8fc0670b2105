/*
 * Opens the on-screen keyboard when the PW field on the email page is released. It registers the
 * static Callback, which receives the typed text and an end-of-input flag.
 */
using NBase.NObject;
using NGameProcess.NStatic;
using Keyboard = NGameProcess.NStatic.Keyboard;


namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NEmailPage
{
    public class PWInput : IHandler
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
            Keyboard.Open(Callback, true);
        }


        public static void Callback(string text, bool isEnd)
        {

        }
    }
}
