/*
 * Releasing the use button opens PotentialStamp's item selection, keyed by the popup item's
 * number; the other pointer events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;

    /// <summary>
    /// 잠재능력초기화롤
    /// </summary>
    public class Etc_PotentialStamp : NBase.NObject.IHandler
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


            // Only ItemNo is passed, so the selection receives a number rather than the feature
            // object.
            PotentialStamp.OpenItemSelect(iteminfo.ItemFeature.Base.ItemNo);
        }
    }

}
