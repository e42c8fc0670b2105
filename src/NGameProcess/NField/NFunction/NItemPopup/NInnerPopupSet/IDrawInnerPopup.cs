/*
 * Inner item-popup panel, opened with an Info and closed with Close.
 */
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet
{
    public interface IDrawInnerPopup
    {
        void Open(Info info);
        void Close();
    }
}
