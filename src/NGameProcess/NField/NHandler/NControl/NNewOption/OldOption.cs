/*
 * Swaps the new option screen for the old Option screen, and also adds a press-and-hold gesture.
 * OnDown resets the hover timer, and OnHover adds frame time to it. After three seconds of
 * holding, OnHover opens the password setup once for that press. OnUp unloads the new option
 * control and starts loading the old one, passing LoadComplete as the callback. LoadComplete
 * assigns a fresh handler to each button, sets the toggle labels from current state and wires the
 * dev command lists. It then initializes and enables the control.
 */
using System;
using Common;
using NBase.NObject;
using NGameObject.NConfig;
using NGameObject.NControl.NOption;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NOption;
using NGameProcess.NField.NHandler.NControl.NNewOption;
using NGameProcess.NStatic;
using Swift.Infra;
using UIBase;
using UnityEngine;
using UserInfo = NGameProcess.NField.NHandler.NControl.NOption.UserInfo;
using Auction = NGameProcess.NField.NHandler.NControl.NOption.Auction;
using Setup = NGameProcess.NField.NHandler.NControl.NOption.Setup;
using SelectChannel = NGameProcess.NField.NHandler.NControl.NOption.SelectChannel;
using SkillPreProcess = NGameProcess.NField.NHandler.NControl.NOption.SkillPreProcess;

namespace NGameProcess.NField.NHandler.NControl.NNewOption
{
    public class OldOption : NBase.NObject.IHandler
    {
        public OldOption()
        {
        }
        // Public
        public void OnDown()
        {
            // Both fields are reset on every press, so the hold timer starts from zero each time.
            this.hoverEnd = false;
            this.hoverAccum = 0;
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
            // Once the gesture has fired, later hover frames in the same press do nothing.
            if (this.hoverEnd)
            {
                return;
            }

            // Time.deltaTime is in seconds, so 3 means three seconds. At 60 frames per second that
            // is about 180 frames.
            this.hoverAccum += Time.deltaTime;
            if (this.hoverAccum < 3)
            {
                return;
            }
            this.hoverEnd = true;

            NGameProcess.NStatic.NFunction.GstarOption.OpenPasswordSet();
        }
        /// <summary>
        /// Latches to true after the hold gesture fires and stays true until the next OnDown.
        /// </summary>
        private bool hoverEnd;
        /// <summary>
        /// Seconds of hover time gathered since the last OnDown.
        /// </summary>
        private float hoverAccum;
        public void OnUp()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Nothing happens if the old Option control already exists or if there is no new
            // option control to replace.
            if (null != field.Option)
            {
                return;
            }
            if (null == field.NewOption)
            {
                return;
            }

            // The new option control is unloaded and its reference cleared before the old one is
            // requested.
            Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
            field.NewOption = null;
            // field.Option takes the value Load returns, and LoadComplete later asserts that the
            // loaded control matches this reference.
            field.Option = Loader<NGameObject.NObject.NField.NControl.Option>.Load(
                new Loader<NGameObject.NObject.NField.NControl.Option>.LoadSuccess(LoadComplete));
        }
        // ~Public
        static private void LoadComplete(NGameObject.NObject.NField.NControl.Option objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Asserts that the loaded control is the one stored in field.Option.
            Trace.Assert(objectControl == field.Option);

            field.Option.Control.LevelupButton.Handler = new Levelup();
            field.Option.Control.closeButton.Handler = new NOption.Close();
            field.Option.Control.openLanguageButton.Handler = new SelectLanguage();
            field.Option.Control.logButton.Handler = new Log();
            field.Option.Control.addMoney.Handler = new AddMoney();
            field.Option.Control.addCash.Handler = new AddCash();
            field.Option.Control.selectChannelButton.Handler = new SelectChannel();
            field.Option.Control.commandInputButton.Handler = new CommandInput();
            field.Option.Control.commandSendButton.Handler = new CommandSend();
            field.Option.Control.openNationButton.Handler = new SelectNation();
            field.Option.Control.frameButton.Handler = new Frame();
            field.Option.Control.Plate.Handler = new Plate();
            field.Option.Control.Banner.Handler = new Banner();
            field.Option.Control.LocalPush.Handler = new LocalPush();
            field.Option.Control.TJAppLaunch.Handler = new TJAppLaunch();
            field.Option.Control.TJStageFailed.Handler = new TJStageFailed();
            field.Option.Control.TJInsufficientCurrency.Handler = new TJInsufficientCurrency();
            field.Option.Control.TJCurrencyBalance.Handler = new TJCurrencyBalance();
            field.Option.Control.TJSpendCurrency.Handler = new TJSpendCurrency();
            field.Option.Control.TJAwardCurrency.Handler = new TJAwardCurrency();
            field.Option.Control.UserInfo.Handler = new UserInfo();
            field.Option.Control.AuthLogin.Handler = new AuthLogin();
            field.Option.Control.Logout.Handler = new Logout();
            field.Option.Control.SelectDevCommandButton.Handler = new DevCommandOpen();
            field.Option.Control.DevCommandCloseButton.Handler = new DevCommandClose();
            field.Option.Control.DevCommandSendButton.Handler = new DevCommandSend();

            field.Option.Control.AuctionButton.Handler = new Auction();
            field.Option.Control.SetupButton.Handler = new Setup();
            field.Option.Control.EasyDevCommandButton.Handler = new EasyDevCommandOpen();

            field.Option.Control.MemButton.Handler = new Memory();
            field.Option.Control.PurchaseRestoreButton.Handler = new PurchaseRestore();
            // The label shows RestoreTest as it was when the screen loaded.
            if (true == NGameObject.NPurchase.Static.Instance.Market.RestoreTest)
            {
                field.Option.Control.PurchaseRestoreButtonText.SetText("Purchase Restore : ON", false);
            }
            else
            {
                field.Option.Control.PurchaseRestoreButtonText.SetText("Purchase Restore : OFF", false);
            }

            field.Option.Control.RankButton.Handler = new RankingUICall();

            // PurchaseButton may be absent, so it gets a handler only when it exists.
            if (null != field.Option.Control.PurchaseButton)
            {
                field.Option.Control.PurchaseButton.Handler = new Purchase();
            }

            field.Option.Control.UIPixelResizeButton.Handler = new UIPixelResize();
            // The label shows the camera manager's pixel resize flag as it was at load time.
            if (true == UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl)
            {
                field.Option.Control.UIPixelResizeText.text = "UI Pixel Resize : ON";
            }
            else
            {
                field.Option.Control.UIPixelResizeText.text = "UI Pixel Resize : OFF";                
            }

            if (field != null && field.Option.Control.GameCameraRevisionSetInfoText != null)
            {                
                // Shows the screen width and height together with the game camera's orthographic
                // size.
                field.Option.Control.GameCameraRevisionSetInfoText.text = "screen " + Screen.width + "x " + Screen.height + " camera " + field.Camera.GameCamera.orthographicSize;
            }

            // Each dev command menu entry gets its own DevCommandScroll handler, and the entry
            // itself is set as its button's return key.
            foreach (DevCommandMenu item in field.Option.Control.DevCommandMenu)
            {
                item.button.Handler = new DevCommandScroll();
                item.button.SetReturnKey(item);
            }

            field.Option.Control.ActionReviseButton.Handler = new ActionRevise();
            if (NGameObject.NObject.Static.Instance.Global.ActionRevise )
            {
                field.Option.Control.ActionReviseText.SetText( "ActionRevise On", false );
            }
            else
            {
                field.Option.Control.ActionReviseText.SetText( "ActionRevise Off", false );
            }

            field.Option.Control.SkillPreProcessButton.Handler = new SkillPreProcess();

            // Easy Dev Command Section
            DevCommandSet devCommandSet = field.Option.Control.EasyDevCommandSet;
            devCommandSet.CloseButton.Handler = new EasyDevCommandClose();

            // Each easy dev key button gets a handler built with its own key entry.
            foreach (DevCommandSet.Key item in devCommandSet.KeyList)
            {
                item.Button.Handler = new EasyDevCommandSelectKey(item);
            }
            // ~Easy Dev Command Section

            field.Option.Control.Initialize();
            // The control is enabled last, after every handler and label above has been set.
            field.Option.Control.Enable(true);
        }
        /// <summary>
        /// An overload with a Unity object and context. It first passes both to
        /// field.LoadCompleteUI, then runs the wiring overload on field.Option, and finally applies
        /// the font to the Option control.
        /// </summary>
        static private void LoadComplete(UnityEngine.Object obj, IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.Option);

            Common.SetFont(field.Option.Control);
        }
    }
}
