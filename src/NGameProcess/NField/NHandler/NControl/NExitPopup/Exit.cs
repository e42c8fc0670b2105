/*
 * On release closes the exit popup first and then asks the toy facade to show the ending banner;
 * press, hover and long-press events have empty bodies.
 */
namespace NGameProcess.NField.NHandler.NControl.NExitPopup
{
    using NBase.NObject;
    using NGameObject;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Exit : IHandler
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
            NGameProcess.NField.NFunction.ExitPopup.Close();
            global::NGameObject.NToy.Static.Instance.Facade.ShowEndingBanner();
        }
    }
}
