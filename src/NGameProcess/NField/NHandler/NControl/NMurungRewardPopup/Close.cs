/*
 * Closes the Murung reward popup and then sends QA_Open from the Mulung dojo namespace, so closing
 * is always followed by that open request.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using Logic.NPerform.NGame.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NMurungRewardPopup
{
    public class Close : IHandler
    {
        public void OnDown()        { }

        public void OnLongDown()    { }

        public void OnHover()       { }


        public void OnUp()
        {
            NGameProcess.NField.NFunction.MurungRewardPopup.Close();
            QA_Open.Send();
        }
    }
}
