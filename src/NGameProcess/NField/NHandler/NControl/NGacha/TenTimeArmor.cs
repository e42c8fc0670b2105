/*
 * Calls Gacha.SelectGacha(1, false, false); it differs from OneTimeArmor only in the second
 * argument, which is false instead of true.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class TenTimeArmor : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(1, false, false);
        }
    }
}
