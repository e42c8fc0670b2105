/*
 * Calls Gacha.SelectGacha with 0, the value RateInfoEquip also uses, true like every one-time
 * handler, and false unlike OneTimeEquipFree.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class OneTimeEquip : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(0, true, false);
        }
    }
}
