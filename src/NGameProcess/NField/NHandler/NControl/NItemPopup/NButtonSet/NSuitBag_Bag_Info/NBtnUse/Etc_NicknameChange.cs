/*
 * Opens the nickname change popup for the popup's item when the use button is released; the down,
 * long-down and hover callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction.NResource;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction;


    public class Etc_NicknameChange : NBase.NObject.IHandler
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
            // The Notify popup type is fixed here, so every use through this button opens that
            // variant of the nickname change popup.
            NicknameChange.Open(iteminfo.ItemFeature.Base.ItemNo, NickNameChangePopupField.NickNameChangePopupType.Notify);
        }
    }
}
