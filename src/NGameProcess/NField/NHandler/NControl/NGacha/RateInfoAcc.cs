/*
 * Opens gacha rate information with Gacha.OpenRateInfo(2), the same value OneTimeAcc and
 * TenTimeAcc pass first to SelectGacha.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class RateInfoAcc : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.OpenRateInfo(2);
        }
    }
}
