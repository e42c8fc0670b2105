/*
 * Releasing the gacha confirm button calls Gacha.Send and leaves any popup handling to that
 * function; the other pointer callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NConfirm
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
            NGameProcess.NField.NFunction.Gacha.Send();
        }

    }
}
