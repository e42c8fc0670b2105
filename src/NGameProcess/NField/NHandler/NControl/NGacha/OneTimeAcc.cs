/*
 * Calls Gacha.SelectGacha with 2, the value RateInfoAcc also uses, true like every one-time
 * handler, and false unlike OneTimeAccFree.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class OneTimeAcc : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(2, true, false);
        }
    }
}
