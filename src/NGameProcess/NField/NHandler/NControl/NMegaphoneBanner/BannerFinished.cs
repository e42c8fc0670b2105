/*
 * Clears the main interface's megaphone banner whenever OnFinished is called.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneBanner
{
    class BannerFinished : MonoBehaviour
    {
        public void OnFinished()
        {
            NGameObject.NControl.MainInterface control = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
            control.MegaphoneBanner.Clear();
        }
    }
}
