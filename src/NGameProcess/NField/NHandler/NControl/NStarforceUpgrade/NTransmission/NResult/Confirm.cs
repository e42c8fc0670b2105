/*
 * Closes the transmission result popup and carries its item into the upgrade flow. It reads the
 * popup's Item, unloads the popup, makes that item the selected upgrade item, hides the
 * transmission tab and switches the menu to the Upgrade tab.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl.NStarforceTransmission;
using NGameObject.NControl.NStarforceTransmission;
using TransmissionResultPopup = NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionResultPopup;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NResult
{
    public class Confirm : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Confirm()
        {
        }

        #endregion

        #region IHandler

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
            // The item is read from the result popup before the unload because the Field reference
            // is set to null right after. SelectedItem is then assigned before
            // SelectMenuTab(Upgrade) runs, so that call sees the item from the result.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // 강화할 아이템
            Logic.NFeature.Item item = field.StarforceTransmissionResultPopup.Item;

            // 결과 팝업 해제
            NGameProcess.NField.NFunction.NResource.NUI.Loader<TransmissionResultPopup>.Unload(field.StarforceTransmissionResultPopup);
            {
                field.StarforceTransmissionResultPopup = null;
            }
            
            // 선택 아이템으로 제련도가 초기화된 아이템 선택
            NFunction.StarforceUpgrade.SelectedItem = item;
            // 전송 탭 숨김
            field.StarforceUpgrade.Control.TransmissionTab.gameObject.SetActive(false);
            // 강화 선택
            NFunction.StarforceUpgrade.SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Upgrade);
        }

        #endregion
    }
}
