/*
 * Confirms the transmission step on release by calling StarforceUpgrade.SendTransmission, leaving
 * the request to that function. The handler keeps no state. Unlike the matching Cancel handler, it
 * does not unload the confirmation popup itself.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl.NStarforceTransmission;
using NGameObject.NControl.NStarforceTransmission;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NConfirm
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
            // 전송주문서를 사용해 제련포인트 전환 요청을 보낸댜.
            NGameProcess.NField.NFunction.StarforceUpgrade.SendTransmission();
        }

        #endregion
    }
}
