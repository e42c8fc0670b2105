/*
 * Closes the gacha confirm popup through Gacha.CloseConfirmPopup when cancel is released, without
 * sending anything; the other pointer callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NConfirm
{
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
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
            NGameProcess.NField.NFunction.Gacha.CloseConfirmPopup();
        }

    }
}
