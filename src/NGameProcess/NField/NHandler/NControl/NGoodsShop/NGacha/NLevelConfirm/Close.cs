/*
 * Releasing close on the gacha level confirm popup dismisses it through
 * Gacha.CloseLevelConfirmPopup with no other effect; the other callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLevelConfirm
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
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
            NGameProcess.NField.NFunction.Gacha.CloseLevelConfirmPopup();
        }

    }
}
