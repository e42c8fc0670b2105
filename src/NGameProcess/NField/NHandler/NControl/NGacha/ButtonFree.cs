/*
 * Forwards a release to Gacha.SelectFreeButton, which takes no arguments, so any choice of free
 * option rests with Gacha; the handler keeps no state, and press, long-press and hover do nothing.
 */
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase;


namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class ButtonFree : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectFreeButton();
        }
    }
}
