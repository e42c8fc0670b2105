/*
 * Warp list slot handler. It holds the flyweight index given at construction, and on release opens
 * the confirmation popup for that index through StarForceFieldWarpPopup.OpenConfirmPopup.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup
{
    public class SlotButton : NBase.NObject.IHandler
    {
        private ushort flyweightIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        public SlotButton(ushort flyweightIndex)
        {
            this.flyweightIndex = flyweightIndex;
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

        public void OnUp()
        {
            // 팝업 오픈
            NGameProcess.NField.NFunction.StarForceFieldWarpPopup.OpenConfirmPopup(flyweightIndex);
        }
    }
}
