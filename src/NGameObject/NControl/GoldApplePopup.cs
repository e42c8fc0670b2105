/*
 * Container for the gold-apple popups: it holds four child panels (main, confirm, single result
 * and ten result), and PopupEnable switches among them so that one is active at a time.
 * SetBackButton registers nothing here.
 */
#region

using System;
using NGameObject.NControl.NGoldApplePopup;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    public class GoldApplePopup : IControl
    {
        /// <summary>
        /// Values map one-to-one onto the four panel fields; PopupEnable uses them to pick which
        /// panel stays visible.
        /// </summary>
        public enum Type
        {
            MainPopup,
            ConfirmPopup,
            OneResultPopup,
            TenResultPopup,
        }

        public GoldAppleMainPopup GoldAppleMainPopup;
        public GoldAppleConfirmPopup GoldAppleConfirmPopup;
        public GoldAppleOneResultPopup GoldAppleOneResultPopup;
        public GoldAppleTenResultPopup GoldAppleTenResultPopup;

        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Activates the panel matching type and deactivates the other three; a value outside the
        /// four cases matches no branch and leaves every panel as it was.
        /// </summary>
        public void PopupEnable(Type type)
        {
            switch (type)
            {
                case Type.MainPopup:
                    GoldAppleMainPopup.gameObject.SetActive(true);
                    GoldAppleConfirmPopup.gameObject.SetActive(false);
                    GoldAppleOneResultPopup.gameObject.SetActive(false);
                    GoldAppleTenResultPopup.gameObject.SetActive(false);
                    break;
                case Type.ConfirmPopup:
                    GoldAppleMainPopup.gameObject.SetActive(false);
                    GoldAppleConfirmPopup.gameObject.SetActive(true);
                    GoldAppleOneResultPopup.gameObject.SetActive(false);
                    GoldAppleTenResultPopup.gameObject.SetActive(false);
                    break;
                case Type.OneResultPopup:
                    GoldAppleMainPopup.gameObject.SetActive(false);
                    GoldAppleConfirmPopup.gameObject.SetActive(false);
                    GoldAppleOneResultPopup.gameObject.SetActive(true);
                    GoldAppleTenResultPopup.gameObject.SetActive(false);
                    break;
                case Type.TenResultPopup:
                    GoldAppleMainPopup.gameObject.SetActive(false);
                    GoldAppleConfirmPopup.gameObject.SetActive(false);
                    GoldAppleOneResultPopup.gameObject.SetActive(false);
                    GoldAppleTenResultPopup.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
