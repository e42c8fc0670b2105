/*
 * Logo-popup handler that closes the popup on release and, only when the logo is in the
 * version-check state, marks that check complete.
 */
namespace NGameProcess.NLogo.NHandler.NControl.NLogoPopup
{
    public class SkipDownload : NBase.NObject.IHandler
    {
        public SkipDownload()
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
            NGameProcess.NLogo.NFunction.LogoPopup.Close();

            var state = NGameObject.NObject.Static.Instance.Logo.State;

            // Any other state leaves only the popup closed.
            if (state != NState.Static.Instance.CheckVersion)
                return;

            var checkversion = state as NState.CheckVersion;

            checkversion.CheckComplete = true;
        }
    }
}
