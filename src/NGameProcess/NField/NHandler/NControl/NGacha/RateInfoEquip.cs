/*
 * Opens gacha rate information with Gacha.OpenRateInfo(0), the same value OneTimeEquip and
 * TenTimeEquip pass first to SelectGacha.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class RateInfoEquip : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.OpenRateInfo(0);
        }
    }
}
