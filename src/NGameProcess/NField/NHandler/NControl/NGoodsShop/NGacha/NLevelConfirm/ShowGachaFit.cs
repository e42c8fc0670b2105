/*
 * Releasing this level confirm button runs Gacha.LevelConfirmPopupShowGachaFit and only afterwards
 * closes the level confirm popup; the other callbacks are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha.NLevelConfirm
{
    public class ShowGachaFit : NBase.NObject.IHandler
    {
        public ShowGachaFit()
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
            NGameProcess.NField.NFunction.Gacha.LevelConfirmPopupShowGachaFit();
            NGameProcess.NField.NFunction.Gacha.CloseLevelConfirmPopup();
        }

    }
}
