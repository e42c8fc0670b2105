/*
 * Releasing the use button passes the popup's item feature to RandomBox.OpenCheckPopup, so this
 * handler sends nothing itself; the other events are ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;

    /// <summary>
    /// 랜덤박스아이템
    /// </summary>
    public class Etc_RandomBox : NBase.NObject.IHandler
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
            // The item feature goes on as it is, without checks of its own.
            RandomBox.OpenCheckPopup(iteminfo.ItemFeature);
        }
    }
}
