/*
 * Keeps the reconnect popup on top. On each LateUpdate, if another panel sits above its depth and
 * neither exit popup nor expire mail exit popup is open, it drops and re-raises its game object
 * through the depth manager. SetBackButton is empty, so back input does nothing here.
 */
using NGameObject.NObject;
using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ReconnectPopup : IControl
    {
        public UIPanel Panel;
        public CUIButton ExitButton;

        public override void SetBackButton()
        {

        }

        private void LateUpdate()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            int topPanelDepth = UIMain.Instance.DepthManager.GetTopPanelDepth();
            // Equal depth counts as already on top, so re-raising happens only when another panel
            // is strictly higher.
            if (topPanelDepth <= this.Panel.depth) {
                return;
            }

            // Either exit popup is allowed to stay above this one.
            if (null != field.ExitPopup ||
                null != field.ExpireMailExitPopup)
            {
                return;
            }

            // Dropping and then raising again moves this popup back above whichever panel covered
            // it.
            UIMain.Instance.DepthManager.Drop(this.gameObject);
            UIMain.Instance.DepthManager.Raise(this.gameObject, true);
        }
    }
}
