/*
 * Closes the MaeSaeng event popup held in the shared Static instance and toggles its detail reward
 * view and result popup. Each toggle goes through ShowPart with a selector that picks the
 * GameObject from the control, so all of them share one null guard.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.EventMaeSaeng;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The MaeSaeng event popup.
    /// </summary>
    public static class EventMaeSeang
    {
        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng;
            if (null == popup) { return; }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng = null;
        }

        public static void OpenDetailRewardView()
        {
            ShowPart(control => control.DetailRewardView, true);
        }

        public static void CloseDetailRewardView()
        {
            ShowPart(control => control.DetailRewardView, false);
        }

        public static void CloseResultPopup()
        {
            // Only closing is offered for the result popup; nothing here shows it.
            ShowPart(control => control.ResultPopup, false);
        }

        // Does nothing while the popup is not open.
        private static void ShowPart(System.Func<NGameObject.NControl.EventMaeSaeng, UnityEngine.GameObject> part, bool show)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng;
            if (null == popup || null == popup.Control) { return; }
            // The selector runs only after the guard, so it always receives a loaded control.
            part(popup.Control).SetActive(show);
        }
    }
}
