/*
 * Account and game information page of the options menu. Open shows the page, then decides which
 * buttons are visible or enabled. It uses the version data, the developer flag, guest status, an
 * account association lookup and the game platform connection. Close only hides the page. This
 * class sets visibility and enabled state but attaches no handlers.
 */
using Common;
using NBase;
using UIBase.NComponent;

using ClientLogic.NXml;


using NGameObject.NObject.NField.NControl.NCommon;



using Swift.Infra;

using UnityEngine;

namespace NGameObject.NControl.NNewOption
{
    public class Info : MonoBehaviour
    {
        /// <summary>
        /// Recomputed on every Open: true when either the version data allows developer options or
        /// the entity is a developer.
        /// </summary>
        private bool devOption  = false;
        public CUIText TextAccountNo;
        public CUIText TextGameVersion;
        public CUIButton BtnOldOption;
        public CUIButton BtnCustomerCenter;
        public CUIButton BtnGameVersion;
        public CUIButton BtnAuthLogin;
        public GameObject BtnAuthLoginDisableObject;
        public CUIButton BtnLogout;
        public GameObject BtnLogoutDisableObject;
        public CUIButton BtnTitle;
        public CUIButton BtnCoupon;
        public CUIButton BtnCouponImpossible;
        public CUIButton BtnExit;

        public CUIButton BtnDropout;
        public CUIButton BtnAssociation;
        public GameObject BtnAssociationDisableObject;

        public GameObject LogoutPopupObject;
        public CUIButton BtnPopupCancel;
        public CUIButton BtnPopupConfirm;

        public GameObject GameVersionPopupObject;
        public CUIButton BtnGameVersionPopupConfirm;

        public GameObject DropoutPopup;
        public GameObject FirstMessageObject;
        public GameObject SecondMessageObject;
        public CUIButton BtnDropoutPopupCancel;
        public CUIButton BtnDropoutPopupConfirm;

        public GameObject GoogleGameCenter;
        public CUIButton BtnGoogleGameCenterConnected;
        public CUIButton BtnGoogleGameCenterDisconnected;

        public CUIButton BtnBlessingInfo;

        public void Open()
        {
            base.gameObject.SetActive(true);

            // new System.Version throws if Config.Version is not a valid dotted version string, so
            // Open stops here after the page is already shown.
            Version.Data versionData = Version.GetData(new System.Version(Config.Version));
            this.devOption = true;
            if (!versionData.DevOption && !Logic.Static.Entity.Developer)
            { //일반 버전이면서 개발 권한이 없으면
                this.devOption = false;
            }
            // The button is hidden first and shown again only with developer access, so a reopened
            // page does not keep it visible from an earlier Open.
            this.BtnOldOption.gameObject.SetActive(false);

            if (this.devOption)
            {
                this.BtnOldOption.gameObject.SetActive(true);
            }
            
            this.TextGameVersion.SetText(Config.Version);
            // Prefixes the session ID with the gray colour markup from TextColor.
            this.TextAccountNo.SetText(TextColor.Gray + Logic.Static.Entity.Session.ID);

            // Guests get the auth-login button and the logout disable object, with dropout hidden.
            // Signed-in users get the reverse. Within each button and disable-object pair, exactly
            // one is active.
            if (NGameObject.NToy.Static.Instance.Facade.Guest)
            {
                this.BtnAuthLogin.gameObject.SetActive(true);
                this.BtnAuthLoginDisableObject.SetActive(false);
                this.BtnLogout.gameObject.SetActive(false);
                this.BtnLogoutDisableObject.SetActive(true);
                this.BtnDropout.gameObject.SetActive(false);
            }
            else
            {
                this.BtnAuthLogin.gameObject.SetActive(false);
                this.BtnAuthLoginDisableObject.gameObject.SetActive(true);
                this.BtnLogout.gameObject.SetActive(true);
                this.BtnLogoutDisableObject.SetActive(false);
                this.BtnDropout.gameObject.SetActive(true);
            }

            // When GetStock returns null the association button is enabled and its overlay hidden.
            // Any non-null stock disables the button and shows the overlay.
            var stock = Logic.Static.Entity.Account.Association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline);

            if (null == stock)
            {
                this.BtnAssociation.Enable();
                this.BtnAssociationDisableObject.SetActive(false);
            }
            else
            {
                this.BtnAssociation.Disable();
                this.BtnAssociationDisableObject.SetActive(true);
            }

            // The platform section is always shown; only the choice between its connected and
            // disconnected buttons depends on IsGamePlatformConnected.
            GoogleGameCenter.SetActive(true);
            if (SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener.IsGamePlatformConnected())
            {
                this.BtnGoogleGameCenterConnected.gameObject.SetActive(true);
                this.BtnGoogleGameCenterDisconnected.gameObject.SetActive(false);
            }
            else
            {
                this.BtnGoogleGameCenterConnected.gameObject.SetActive(false);
                this.BtnGoogleGameCenterDisconnected.gameObject.SetActive(true);
            }
        }
        public void Close()
        {
            base.gameObject.SetActive(false);
        }
    }
}
