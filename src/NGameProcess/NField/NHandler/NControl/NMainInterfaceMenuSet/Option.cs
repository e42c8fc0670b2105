/*
 * Opens and wires the options window and mirrors quality settings into it. OnUp blocks use when
 * the user's battler is disabled, skips when field.NewOption is already set, and otherwise starts
 * a load. The two-argument LoadComplete runs the field's generic UI step, the typed setup, a game
 * center update and font setup. The typed setup attaches a fresh handler to every button, tab and
 * toggle before calling Open. The static On...Changed methods push an integer setting into the
 * matching toggle while the control exists.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NNewOption;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using NGameObject.NResource;
using NGameObject.NObject.NField.NControl;
using Swift.Infra;
using NBase.NObject;
using UnityEngine;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    /// <summary>
    /// Main interface handler for the options button; only OnUp acts.
    /// </summary>
    public class Option : IHandler
    {
        public Option()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            // 상태이상 체크
            if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Field field = Static.Instance.Field;
            // Because field.NewOption is set from Load's return value, any non-null result makes
            // later taps return here.
            if(field.NewOption != null)
                return;

            // The LoadSuccess delegate is built from the LoadComplete method group; the compiler
            // picks the overload whose parameters match the delegate.
            field.NewOption = Loader<global::NGameObject.NObject.NField.NControl.NewOption>.Load(
                new Loader<global::NGameObject.NObject.NField.NControl.NewOption>.LoadSuccess(LoadComplete));

            return;
        }
        
        /// <summary>
        /// Typed setup, run from the generic callback below. The assertion requires the passed
        /// object to be the one on the field, since every later line reaches the control through
        /// field.NewOption.
        /// </summary>
        static void LoadComplete(global::NGameObject.NObject.NField.NControl.NewOption objectControl)
        {
            Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.NewOption);

            // The control is enabled before any handler is attached, and Open is left until the
            // end.
            field.NewOption.Control.Enable(true);

            field.NewOption.Control.CloseButton.Handler                  = new NNewOption.Close();
            field.NewOption.Control.Tab.Link(new NNewOption.Tab());

            // Each Info button gets its own new handler instance. The logout, game version and
            // dropout popup buttons are wired here too, so all of them have handlers before the
            // window opens.
            field.NewOption.Control.Info.BtnOldOption.Handler            = new NNewOption.OldOption();
            field.NewOption.Control.Info.BtnCustomerCenter.Handler       = new NNewOption.CustomerCenter();
            field.NewOption.Control.Info.BtnGameVersion.Handler          = new NNewOption.GameVersion();
            field.NewOption.Control.Info.BtnAuthLogin.Handler            = new NNewOption.AuthLogin();
            field.NewOption.Control.Info.BtnLogout.Handler               = new NNewOption.Logout();
            field.NewOption.Control.Info.BtnTitle.Handler                = new NNewOption.Title();
            field.NewOption.Control.Info.BtnCoupon.Handler               = new NNewOption.Coupon();
            field.NewOption.Control.Info.BtnExit.Handler                 = new NNewOption.Exit();
            field.NewOption.Control.Info.BtnDropout.Handler              = new NNewOption.Dropout();
            field.NewOption.Control.Info.BtnAssociation.Handler          = new NNewOption.Association();
            field.NewOption.Control.Info.BtnPopupCancel.Handler          = new NNewOption.LogoutPopupCancel();
            field.NewOption.Control.Info.BtnPopupConfirm.Handler         = new NNewOption.LogoutPopupConfirm();
            field.NewOption.Control.Info.BtnGameVersionPopupConfirm.Handler = new NNewOption.GameVersionPopupConfirm();
            field.NewOption.Control.Info.BtnDropoutPopupCancel.Handler   = new NNewOption.BtnDropoutPopupCancel();
            field.NewOption.Control.Info.BtnDropoutPopupConfirm.Handler  = new NNewOption.BtnDropoutPopupConfirm();
            field.NewOption.Control.Info.BtnBlessingInfo.Handler         = new NNewOption.ShowBlessingInfo();
            
            field.NewOption.Control.Setting_new.BtnInitSetting.Handler   = new NNewOption.NSetting.BtnInitSetting();
            // Each tab slot is found by casting an eTabList value to int, so TabList must hold an
            // entry at each of these six indexes. Control gets TabList_0, and so on through
            // Graphic, which gets TabList_5.
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Control].Link(new NNewOption.NSetting.TabList_0());
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Interface].Link(new NNewOption.NSetting.TabList_1());
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Share].Link(new NNewOption.NSetting.TabList_2());
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Sound].Link(new NNewOption.NSetting.TabList_3());
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Notice].Link(new NNewOption.NSetting.TabList_4());
            field.NewOption.Control.Setting_new.TabList[(int)global::NGameObject.NControl.NNewOption.Setting.eTabList.Graphic].Link(new NNewOption.NSetting.TabList_5());
            
            // Push, framerate, camera and damage effect toggles; Framerate is also the control
            // that OnFramerateChanged updates.
            field.NewOption.Control.Setting_new.Push.Handler             = new NNewOption.NSetting.Push();
            field.NewOption.Control.Setting_new.Framerate.Handler        = new NNewOption.NSetting.Framerate();
            field.NewOption.Control.Setting_new.CamerasettingBtn.Handler = new NNewOption.NSetting.Camerasetting();
            field.NewOption.Control.Setting_new.DamageEffectBtn.Handler  = new NNewOption.NSetting.DamageEffect();
            
            // RegistTab pairs a block flag from the setup property with its toggle control and a
            // separate Change handler, one for each of whisper, friend, guild, party and skill
            // effect.
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockWhisper,    field.NewOption.Control.Community.Whisper,      new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockFriendRequest,    field.NewOption.Control.Community.InviteFriend,      new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockGuildRequest, field.NewOption.Control.Community.InviteGuild,  new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockPartyRequest,   field.NewOption.Control.Community.InviteParty,    new NNewOption.NCommunity.Change());
            field.NewOption.Control.Community.RegistTab(Logic.NFeature.NProperty.Setup.EFlag.Enum.BlockSkillEffect,    field.NewOption.Control.Community.SkillEffect,  new NNewOption.NCommunity.Change());
                         
            //Disable Coupon Btn
            field.NewOption.Control.Info.BtnCouponImpossible.gameObject.SetActive(false);
            // The connected and disconnected buttons share the GoogleGameCenter handler type but
            // each gets its own instance.
            field.NewOption.Control.Info.BtnGoogleGameCenterConnected.Handler     = new NNewOption.GoogleGameCenter();
            field.NewOption.Control.Info.BtnGoogleGameCenterDisconnected.Handler  = new NNewOption.GoogleGameCenter();

            // Enable Recording...
            field.NewOption.Control.Community.RecordingButton.Enable();
            // The recording button is enabled before its handler is set.
            field.NewOption.Control.Community.RecordingButton.Handler = new NNewOption.NCommunity.Recording();

            // Opened only after all handlers above are assigned.
            field.NewOption.Control.Open();
        }
        
        /// <summary>
        /// Generic callback: the field's UI load step runs first, then the typed setup, then
        /// GameCenter.Update, and fonts are set last on the already opened control.
        /// </summary>
        static void LoadComplete(Object obj, IContext context)
        {
            Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            Option.LoadComplete(field.NewOption);
            global::NGameProcess.NField.NFunction.GameCenter.Update();
            Common.SetFont(field.NewOption.Control);
        }

        public static void OnTextureQualityChanged(int quality)
        {
        }

        /// <summary>
        /// The int is read as a flag: quality 1 gives SetState(true, true), and 0, 2 or any other
        /// value gives SetState(false, true). Returns without change while the options control is
        /// null.
        /// </summary>
        public static void OnBigDummyQualityChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.BigDummyQuality.SetState(1 == quality, true);
        }

        /// <summary>
        /// Applies the same 1-means-on mapping to the MyEffectQuality toggle; when the control is
        /// null, nothing changes.
        /// </summary>
        public static void OnMyEffectQualityChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.MyEffectQuality.SetState(1 == quality, true);
        }

        /// <summary>
        /// Uses the same mapping for OthersEffectQuality: 1 turns the toggle on, and any other
        /// value turns it off.
        /// </summary>
        public static void OnOthersEffectQualityChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.OthersEffectQuality.SetState(1 == quality, true);
        }

        /// <summary>
        /// Writes into Setting_new.Framerate rather than EffectSetting, which is the same toggle
        /// the Framerate handler is attached to; 1 sets it on, and other values set it off.
        /// </summary>
        public static void OnFramerateChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.Setting_new.Framerate.SetState(1 == quality, true);
        }
        
        /// <summary>
        /// Mirrors the value into MyEffectView; for example, 1 turns it on and 0 turns it off.
        /// </summary>
        public static void OnMyEffectViewChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.MyEffectView.SetState(1 == quality, true);
        }

        /// <summary>
        /// Mirrors the value into MyServantView with the same check for exactly 1.
        /// </summary>
        public static void OnMyServantViewChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.MyServantView.SetState(1 == quality, true);
        }

        /// <summary>
        /// Mirrors the value into MyDamageFontView; only exactly 1 counts as on.
        /// </summary>
        public static void OnMyDamageFontViewChanged(int quality)
        {
            Field field = Static.Instance.Field;

            if(null == field.NewOption.Control)
                return;
            field.NewOption.Control.EffectSetting.MyDamageFontView.SetState(1 == quality, true);
        }
    }
}
