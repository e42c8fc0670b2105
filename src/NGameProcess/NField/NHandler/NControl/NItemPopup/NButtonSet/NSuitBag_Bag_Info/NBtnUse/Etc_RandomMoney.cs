/*
 * Releasing the use button sends QA_UseRandomMoney for the popup's item directly, with no popup or
 * local check in between; the other pointer events are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using Logic.NPerform.NGame;


    /// <summary>
    /// 랜덤머니주머니
    /// </summary>
    public class Etc_RandomMoney : NBase.NObject.IHandler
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
            // The item number is widened to long before it is sent.
            Logic.NPerform.NGame.NItem.QA_UseRandomMoney.Send((long)iteminfo.ItemFeature.Base.ItemNo);



        }
    }
}
