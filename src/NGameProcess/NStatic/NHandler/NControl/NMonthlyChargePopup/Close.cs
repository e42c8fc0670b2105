/*
 * On release, calls CloseUI on the MonthlyChargeBase given to the constructor, so each instance
 * closes only that object's UI.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NMonthlyChargePopup
{
    public class Close : NBase.NObject.IHandler
    {
        private readonly NGameProcess.NStatic.NFunction.MonthlyChargeBase popup;

        public Close(NGameProcess.NStatic.NFunction.MonthlyChargeBase popup)
        {
            this.popup = popup;
        }

        public void OnDown() { }
        public void OnHover() { }
        public void OnUp() { popup.CloseUI(); }
        public void OnLongDown() { }
    }
}
