/*
 * Calls Gacha.SelectGacha(2, false, false); it differs from OneTimeAcc only in the second
 * argument, which is false instead of true.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class TenTimeAcc : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectGacha(2, false, false);
        }
    }
}
