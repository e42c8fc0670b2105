/*
 * Releasing the use button passes the popup's item feature to ItemPetPeriodExtension.OpenPopup;
 * the remaining pointer events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;

    /// <summary>
    /// 펫기간연장
    /// </summary>
    public class Etc_PetPeriodExtension : NBase.NObject.IHandler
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

            // Temp.Key is cast to the item popup Info, and any other object held there makes the
            // cast throw.
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            ItemPetPeriodExtension.OpenPopup(iteminfo.ItemFeature);
        }
    }
}
