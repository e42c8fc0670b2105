/*
 * Closes the megaphone banner when the close button is released, leaving the work to
 * Megaphone.CloseBanner; press, long press and hover do nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneBanner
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
            NGameProcess.NField.NFunction.Megaphone.CloseBanner();
        }
    }
}
