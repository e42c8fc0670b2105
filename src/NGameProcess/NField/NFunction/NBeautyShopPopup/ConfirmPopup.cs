/*
 * Implements IPopup with empty Initialize and SetDescription methods, so both calls do nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NBeautyShopPopup
{
    public class ConfirmPopup : IPopup
    {
        public void Initialize()
        {
        }

        public void SetDescription()
        {
        }
    }
}
