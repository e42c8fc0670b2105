/*
 * Exposes the loaded object's control cast to the expire-mail exit popup control type, or null
 * when it is a different type.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class ExpireMailExitPopup : AObjectControl
    {
        public NGameObject.NControl.ExpireMailExitPopup Control
        {
            get
            {
                return GetControl() as NGameObject.NControl.ExpireMailExitPopup;
            }
        }
    }
}
