/*
 * Releasing confirm on the gacha crystal shortage popup sends the player to crystal charging and
 * dismisses the shortage popup; the other callbacks do nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLackCristal
{
    public class Confirm : NBase.NObject.IHandler
    {
        public Confirm()
        {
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
            // The charge screen is opened before the shortage popup is closed.
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
            NGameProcess.NField.NFunction.Gacha.CloseLackCristalPopup();
        }

    }
}
