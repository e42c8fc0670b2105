/*
 * On release, opens the blessing info view through BlessingInfo.Open; the other input callbacks
 * are empty.
 */
using NGameProcess.NField.NFunction;
using Common;

namespace NGameProcess.NField.NHandler.NControl.NNewOption
{
    public class ShowBlessingInfo : NBase.NObject.IHandler
    {
        public ShowBlessingInfo()
        {
        }
        // Public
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
            BlessingInfo.Open();
        }
    }
}
