/*
 * Release handler for the Murung reward info popup's close button. It delegates all closing work
 * to MurungRewardInfoPopup.Close, and the press, long-press and hover callbacks are empty.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;


namespace NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup
{
    public class Close : IHandler
    {
        public void OnDown()        { }

        public void OnLongDown()    { }

        public void OnHover()       { }


        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.MurungRewardInfoPopup.Close();
        }
    }
}
