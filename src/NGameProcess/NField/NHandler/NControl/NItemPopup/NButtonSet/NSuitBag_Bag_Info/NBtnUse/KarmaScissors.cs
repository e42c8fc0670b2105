/*
 * On release of the use button, opens the karma scissors UI and then its item selection, both
 * through BindItem with the popup's item feature; the other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;


    /// <summary>
    /// 카르마가위
    /// </summary>
    public class KarmaScissors : NBase.NObject.IHandler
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

            BindItem.OpenKarmaScissors(iteminfo.ItemFeature);
            // Called after OpenKarmaScissors with the same item feature.
            BindItem.OpenKarmaScissorsSelectItem(iteminfo.ItemFeature);
        }
    }

}
