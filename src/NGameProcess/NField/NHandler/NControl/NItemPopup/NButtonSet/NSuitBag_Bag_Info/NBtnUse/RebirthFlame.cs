/*
 * On release of the use button, opens the rebirth flame UI and then its item selection through
 * BindItem, both with the popup's item feature; the other events are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;

    /// <summary>
    /// 윤회의 불꽃
    /// </summary>
    public class RebirthFlame : NBase.NObject.IHandler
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

            BindItem.OpenRebirthFlame(iteminfo.ItemFeature);
            // Called after OpenRebirthFlame with the same item feature.
            BindItem.OpenRebirthFlameSelectItem(iteminfo.ItemFeature);
        }
    }

}
