/*
 * Item-popup drawing: Setting takes a PopupType, the Popup and an enable flag and returns a bool,
 * while Draw works on a Popup for a given PopupType using an Info.
 */
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using PopupType = NGameObject.NControl.NItemPopup.Types.PopupType;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NItemPopup
            {
                public interface IDraw
                {
                    bool Setting(PopupType popupType, Popup popup, bool enable);
                    void Draw(PopupType popupType, Popup popup, Info info);
                }
            }
        }
    }
}
