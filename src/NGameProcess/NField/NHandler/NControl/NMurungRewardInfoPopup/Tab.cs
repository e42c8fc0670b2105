/*
 * Switches the Murung reward info popup to the tab whose index is the tapped widget's key. The key
 * is read from the shared Temp slot and cast to ETab. Other callbacks are empty.
 */
using NBase.NObject;


namespace NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup
{
    public class Tab : IHandler
    {
        public void OnDown()        { }

        public void OnLongDown()    { }

        public void OnHover()       { }


        public void OnUp()
        {
            int tabIndex = (int)global::UIBase.NComponent.Static.Instance.Temp.Key;
            global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
            field.MurungRewardInfoPopup.Control.SetTab((global::NGameObject.NControl.MurungRewardInfoPopup.ETab)tabIndex);
        }

    }
}
