/*
 * Releasing the use button passes the popup's item feature to StepUpgrade.Open; the down,
 * long-down and hover events are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NResource;

    /// <summary>
    /// 스탭 확률강화
    /// </summary>
    public class Etc_StepUpgrade : NBase.NObject.IHandler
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

            // Temp.Key holds the current item popup data, so the popup must have stored its Info
            // there before this release arrives.
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            StepUpgrade.Open(iteminfo.ItemFeature);
        }
    }
}
