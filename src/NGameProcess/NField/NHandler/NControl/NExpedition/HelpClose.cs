/*
 * Hides the expedition help popup on release by deactivating its game object. Its items stay
 * built, so Help only re-sorts them on the next open.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField;
    using UIBase.NComponent;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class HelpClose : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
            control.InfoPopup.HelpPopup.gameObject.SetActive(false);
        }
    }
}
