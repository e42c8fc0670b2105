/*
 * Releasing cancel on the gacha crystal shortage popup closes it through
 * Gacha.CloseLackCristalPopup and opens nothing else; the other callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLackCristal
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
            NGameProcess.NField.NFunction.Gacha.CloseLackCristalPopup();
        }

    }
}
