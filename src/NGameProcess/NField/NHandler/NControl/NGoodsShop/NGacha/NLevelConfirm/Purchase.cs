/*
 * Releasing purchase on the gacha level confirm popup moves on to the purchase confirm popup; the
 * other callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLevelConfirm
{
    public class Purchase : NBase.NObject.IHandler
    {
        public Purchase()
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
            // The confirm popup is opened first, then the level confirm popup is closed.
            NGameProcess.NField.NFunction.Gacha.OpenConfirmPopup();
            NGameProcess.NField.NFunction.Gacha.CloseLevelConfirmPopup();
        }

    }
}
