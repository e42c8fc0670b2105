/*
 * Calls Gacha.SelectGacha(0, false, false); it differs from OneTimeEquip only in the second
 * argument, which is false instead of true.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class TenTimeEquip : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(0, false, false);
        }
    }
}
