/*
 * Calls Gacha.SelectGacha with 1, the value RateInfoArmor also uses, true like every one-time
 * handler, and false unlike OneTimeArmorFree.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class OneTimeArmor : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(1, true, false);
        }
    }
}
