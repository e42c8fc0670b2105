/*
 * Calls Gacha.SelectGacha with the same first two arguments as OneTimeAcc, 2 and true, but with
 * true as the third, which is the only difference between the two handlers.
 */
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase;


namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class OneTimeAccFree : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(2, true, true);
        }
    }
}
