/*
 * Releasing this level confirm button selects level group button 0 in the gacha screen and then
 * closes the level confirm popup; the other callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLevelConfirm
{
    public class ShowGacha : NBase.NObject.IHandler
    {
        public ShowGacha()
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
            NGameProcess.NField.NFunction.Gacha.SelectLevelGroupButton(0);
            NGameProcess.NField.NFunction.Gacha.CloseLevelConfirmPopup();
        }

    }
}
