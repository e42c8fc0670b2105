/*
 * Forwards a release on the gold apple repurchase button to GoldApplePopup.Repurchase; down,
 * long-down and hover are ignored.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class Repurchase : NBase.NObject.IHandler
    {
        public Repurchase()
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
            NGameProcess.NField.NFunction.GoldApplePopup.Repurchase();
        }

    }
}
