/*
 * Acknowledges the toad hammer result on touch release by calling
 * StarforceUpgrade.ConfirmToadHammerSuccess. The handler keeps no state and its down, long-down
 * and hover callbacks are empty. Any popup handling is left to that function.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl.NStarforceToadHammer;
using NGameObject.NControl.NStarforceToadHammer;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NResult
{
    /// <summary>
    /// 강화된 아이템 획득
    /// </summary>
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
            NFunction.StarforceUpgrade.ConfirmToadHammerSuccess();
        }

        #endregion
    }
}
