/*
 * Logo-popup button handler whose release disables the popup and logo controls, when a logo object
 * exists, and then calls Facade.Start.
 */
namespace NGameProcess.NLogo.NHandler.NControl.NLogoPopup
{
    public class Exit : NBase.NObject.IHandler
    {
        public Exit()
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
            if (null != NGameObject.NObject.Static.Instance.Logo)
            {
                NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control.Disable();
                NGameObject.NObject.Static.Instance.Logo.LogoControl.Control.Disable();
            }
            // Facade.Start runs even without a logo object.
            Facade.Start();
        }
    }
}
