/*
 * Opens the options window from a menu button. OnUp first refuses while the battler is disabled.
 * Then, like the other menu entries, it closes the menu instead of reloading when field.NewOption
 * already exists, and otherwise stores the loader result there. On completion the field handles
 * the raw object, and the static LoadComplete wires every button of the info, settings, effect and
 * community sections before opening the window. After that, GameCenter.Update runs and fonts are
 * applied. All steps share state through the global field singleton.
 */
using NBase.NObject;
using NGameObject.NResource;
using NGameObject.NObject.NField.NControl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Option : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            // The battler check comes before the existing-window check, the reverse of the guild
            // entry, so a disabled battler is shown CannotUseAutoMove even when the options window
            // already exists.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.Menu.Disable();
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.NewOption != null)
            {
                NFunction.NUI.Menu.Disable();
                return;
            }
            // Storing the result at once marks the window as requested, so later taps take the
            // early return above.
            field.NewOption = NFunction.NResource.NUI.Loader<NewOption>.Load(LoadComplete);
        }

        /// <summary>
        /// Wiring happens between Enable and Open: the control is enabled first, every handler is
        /// assigned, and Open is the final call.
        /// </summary>
        private static void LoadComplete(NewOption objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NFunction.NUI.Menu.Disable();
            Swift.Infra.Trace.Assert(objectControl == field.NewOption);
            field.NewOption.Control.Enable();
            field.NewOption.Control.CloseButton.Handler = new NNewOption.Close();
            field.NewOption.Control.Tab.Link(new NNewOption.Tab());
            field.NewOption.Control.Info.BtnOldOption.Handler = new NNewOption.OldOption();
            field.NewOption.Control.Info.BtnCustomerCenter.Handler = new NNewOption.CustomerCenter();
            field.NewOption.Control.Info.BtnGameVersion.Handler = new NNewOption.GameVersion();
            field.NewOption.Control.Info.BtnAuthLogin.Handler = new NNewOption.AuthLogin();
            field.NewOption.Control.Info.BtnLogout.Handler = new NNewOption.Logout();
            field.NewOption.Control.Info.BtnTitle.Handler = new NNewOption.Title();
            field.NewOption.Control.Info.BtnCoupon.Handler = new NNewOption.Coupon();
            field.NewOption.Control.Info.BtnExit.Handler = new NNewOption.Exit();
            field.NewOption.Control.Info.BtnDropout.Handler = new NNewOption.Dropout();
            field.NewOption.Control.Info.BtnAssociation.Handler = new NNewOption.Association();
            // The logout, game version and dropout popups sit inside Info, so their buttons are
            // wired here together with the main info buttons.
            field.NewOption.Control.Info.BtnPopupCancel.Handler = new NNewOption.LogoutPopupCancel();
            field.NewOption.Control.Info.BtnPopupConfirm.Handler = new NNewOption.LogoutPopupConfirm();
            field.NewOption.Control.Info.BtnGameVersionPopupConfirm.Handler = new NNewOption.GameVersionPopupConfirm();
            field.NewOption.Control.Info.BtnDropoutPopupCancel.Handler = new NNewOption.BtnDropoutPopupCancel();
            field.NewOption.Control.Info.BtnDropoutPopupConfirm.Handler = new NNewOption.BtnDropoutPopupConfirm();
            field.NewOption.Control.Info.BtnBlessingInfo.Handler = new NNewOption.ShowBlessingInfo();
            field.NewOption.Control.Setting_new.BtnInitSetting.Handler = new NNewOption.NSetting.BtnInitSetting();
            // The settings tab list is indexed 0 to 5, and each entry is linked to its own
            // TabList_n class, so this code assumes at least six entries.
            field.NewOption.Control.Setting_new.TabList[0].Link(new NNewOption.NSetting.TabList_0());
            field.NewOption.Control.Setting_new.TabList[1].Link(new NNewOption.NSetting.TabList_1());
            field.NewOption.Control.Setting_new.TabList[2].Link(new NNewOption.NSetting.TabList_2());
            field.NewOption.Control.Setting_new.TabList[3].Link(new NNewOption.NSetting.TabList_3());
            field.NewOption.Control.Setting_new.TabList[4].Link(new NNewOption.NSetting.TabList_4());
            field.NewOption.Control.Setting_new.TabList[5].Link(new NNewOption.NSetting.TabList_5());
            field.NewOption.Control.Setting_new.Push.Handler = new NNewOption.NSetting.Push();
            field.NewOption.Control.Setting_new.Framerate.Handler = new NNewOption.NSetting.Framerate();
            field.NewOption.Control.Setting_new.CamerasettingBtn.Handler = new NNewOption.NSetting.Camerasetting();
            field.NewOption.Control.Setting_new.DamageEffectBtn.Handler = new NNewOption.NSetting.DamageEffect();
            field.NewOption.Control.EffectSetting.BtnInitSetting.Handler = new NNewOption.NEffectSetting.BtnInitSetting();
            field.NewOption.Control.EffectSetting.MyEffectQuality.Handler = new NNewOption.NEffectSetting.MyEffect();
            field.NewOption.Control.EffectSetting.OthersEffectQuality.Handler = new NNewOption.NEffectSetting.OthersEffect();
            field.NewOption.Control.EffectSetting.BigDummyQuality.Handler = new NNewOption.NEffectSetting.BigDummyQuality();
            field.NewOption.Control.EffectSetting.MyEffectView.Handler = new NNewOption.NEffectSetting.MyEffectView();
            field.NewOption.Control.EffectSetting.MyServantView.Handler = new NNewOption.NEffectSetting.MyServantView();
            field.NewOption.Control.EffectSetting.MyDamageFontView.Handler = new NNewOption.NEffectSetting.MyDamageFontView();
            // Each community toggle is registered with the Setup flag it controls: BlockWhisper,
            // BlockFriendRequest, BlockGuildRequest, BlockPartyRequest and BlockSkillEffect are
            // each paired with their tab and a new Change handler.
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockWhisper, field.NewOption.Control.Community.Whisper, new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockFriendRequest, field.NewOption.Control.Community.InviteFriend, new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockGuildRequest, field.NewOption.Control.Community.InviteGuild, new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockPartyRequest, field.NewOption.Control.Community.InviteParty, new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockSkillEffect, field.NewOption.Control.Community.SkillEffect, new NNewOption.NCommunity.Change());
            // The coupon-impossible button is hidden outright rather than given a handler.
            field.NewOption.Control.Info.BtnCouponImpossible.gameObject.SetActive(false);
            // The connected and disconnected Google game center buttons share the GoogleGameCenter
            // handler class, each with its own instance.
            field.NewOption.Control.Info.BtnGoogleGameCenterConnected.Handler = new NNewOption.GoogleGameCenter();
            field.NewOption.Control.Info.BtnGoogleGameCenterDisconnected.Handler = new NNewOption.GoogleGameCenter();
            // The recording button is enabled before its handler is attached.
            field.NewOption.Control.Community.RecordingButton.Enable();
            field.NewOption.Control.Community.RecordingButton.Handler = new NNewOption.NCommunity.Recording();
            // Opens the window only after every section has been wired.
            field.NewOption.Control.Open();
        }

        /// <summary>
        /// Unlike the other menu entries, this completion overload is static. After the wiring,
        /// NFunction.GameCenter.Update runs, and then fonts are set.
        /// </summary>
        private static void LoadComplete(Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.NewOption);
            NFunction.GameCenter.Update();
            Common.SetFont(field.NewOption.Control);
        }
    }
}
