/*
 * Keeps the Toy error popup up until the player presses OK, then hides it and returns to
 * ToyEntering for another attempt. OnEntry restarts the Toy facade as soon as this state is
 * entered.
 */
namespace NGameProcess.NTitle.NState
{
    using NGameObject = global::NGameObject;
    using UiTitle = global::NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult;

    public class ToyError : NGameObject.NObject.Title.IState
    {
        public ToyError()
        {
        }

        public void OnEntry()
        {
            NGameObject.NToy.Static.Instance.Facade.Start();
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            var title = NGameObject.NObject.Static.Instance.Title;
            switch (title.WifiWarningPopup.Result)
            {
            case UiTitle.Enabled:
                return this;
            case UiTitle.OK:
                title.WifiWarningPopup.Control.Disable();
                return NGameProcess.NTitle.NState.Static.Instance.ToyEntering;
            }


            return this;
        }
    }
}
