/*
 * Releasing confirm on the gacha failure popup only closes that popup through
 * Gacha.CloseFailPopup; the other callbacks do nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NFail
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
            NGameProcess.NField.NFunction.Gacha.CloseFailPopup();
        }

    }
}
