/*
 * Switches a three-step upgrade popup between its item selection, confirmation and result panels,
 * showing one at a time.
 */
using Logic;
using NGameObject.NControl.NDirectUpgradePopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class DirectUpgradePopup : IControl
    {
        public enum Type
        {
            SelectItem,
            Confirm,
            Result
        }

        public DirectUpgradeSelectItem DirectUpgradeSelectItem;

        public DirectUpgradeConfirm DirectUpgradeConfirm;

        public DirectUpgradeResult DirectUpgradeResult;

        /// <summary>
        /// Registers nothing, so this popup adds no back-button entry.
        /// </summary>
        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Activates the panel for the given step and deactivates the other two; a value outside
        /// the three steps changes nothing. For Confirm, only DirectUpgradeConfirm stays active.
        /// </summary>
        public void PopupEnable(Type type)
        {
            if (type == Type.SelectItem)
            {
                this.DirectUpgradeSelectItem.gameObject.SetActive(true);
                this.DirectUpgradeConfirm.gameObject.SetActive(false);
                this.DirectUpgradeResult.gameObject.SetActive(false);
            }
            else if (type == Type.Confirm)
            {
                this.DirectUpgradeSelectItem.gameObject.SetActive(false);
                this.DirectUpgradeConfirm.gameObject.SetActive(true);
                this.DirectUpgradeResult.gameObject.SetActive(false);
            }
            else if (type == Type.Result)
            {
                this.DirectUpgradeSelectItem.gameObject.SetActive(false);
                this.DirectUpgradeConfirm.gameObject.SetActive(false);
                this.DirectUpgradeResult.gameObject.SetActive(true);
            }
        }
    }
}
