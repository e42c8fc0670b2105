/*
 * On release of the use button, hands the popup's whole item feature to
 * PotentialScroll.OpenItemSelect; all other pointer callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using PotentialScroll = NGameProcess.NField.NFunction.PotentialScroll;

    /// <summary>
    /// 잠재능력개방스크롤
    /// </summary>
    public class Etc_PotentialScroll : NBase.NObject.IHandler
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

            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;

            // The whole feature is passed here, whereas the potential stamp handler passes only
            // the item number.
            PotentialScroll.OpenItemSelect(iteminfo.ItemFeature);
        }
    }

}
