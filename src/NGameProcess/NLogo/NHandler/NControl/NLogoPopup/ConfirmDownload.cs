/*
 * Logo-popup button handler whose release opens the default app URL from the version data and then
 * quits the application.
 */
using System;

namespace NGameProcess.NLogo.NHandler.NControl.NLogoPopup
{
    public class ConfirmDownload : NBase.NObject.IHandler
    {
        public ConfirmDownload()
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
            UnityEngine.Application.OpenURL(ClientLogic.NXml.Version.DefaultAppURL);
            UnityEngine.Application.Quit();
        }
    }
}
