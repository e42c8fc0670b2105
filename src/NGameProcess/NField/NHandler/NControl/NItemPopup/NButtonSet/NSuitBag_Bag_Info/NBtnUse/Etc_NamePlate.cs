/*
 * Sends the QA_UseNamePlate message with the popup item's number when the use button is released;
 * the down, long-down and hover events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;

    public class Etc_NamePlate : NBase.NObject.IHandler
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
            // Only the item number is sent; the item feature itself is not passed on.
            Logic.NPerform.NGame.NItem.QA_UseNamePlate.Send(iteminfo.ItemFeature.Base.ItemNo);
        }
    }
}
