/*
 * Opens the hot time panel on release when it is closed and closes it when it is open. Only the
 * opening path also asks the Tapjoy listener for the hot time UI placement.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NHotTimePanel
{
    public class Toggle : NBase.NObject.IHandler
    {

        public Toggle() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            bool isActive = NGameProcess.NField.NFunction.NUI.NMainInterface.HotTimePanel.IsActivePanel();
            if (false == isActive)
            {                
                NGameProcess.NField.NFunction.NUI.NMainInterface.HotTimePanel.Open();
                // The placement request follows the open call, so it runs once per opening and
                // never on close.
                global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.HotTime);
            }
            else
            {
                NGameProcess.NField.NFunction.NUI.NMainInterface.HotTimePanel.Close();
            }
        }
    }
}
