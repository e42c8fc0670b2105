/*
 * Toggles the set-item popup given at construction each time the button is released; an active
 * popup is hidden and a hidden one is shown.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon
{
using NGameObject;
using NBase.NObject;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;

public class ShowSetOption : IHandler
{
    /// <summary>
    /// The popup to toggle, fixed at construction, so each instance of this handler controls one
    /// popup.
    /// </summary>
    private SetItemPopup control;
    public ShowSetOption(SetItemPopup control)
    {
        this.control = control;
    }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    //! 목록 펼치기/숨기기
    public void OnUp()
    {
        bool activeState = control.gameObject.activeSelf;
        control.gameObject.SetActive(!activeState);
    }
}

}
