/*
 * Opens, fills and closes the megaphone UI pieces stored on the shared field object reached
 * through NGameObject.NObject.Static.Instance.Field. Fail popups share one slot: each Open
 * function loads it through Loader<MegaphoneFailPopup>.Load with a reason-specific callback, and
 * that callback installs a Submit handler and shows the matching text. The banner path has a fixed
 * order: OpneBannerUI writes the item index and timings onto the banner control, then calls
 * BannerAttachOnUI, which reads those same fields back to time the effect and the slide tweens.
 * The input callbacks enforce MaxMessageLength with a single notice per overflow and copy keyboard
 * text into both the label and the field object. CloseUI releases a piece by Type and nulls its
 * slot.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
    public static class Megaphone
    {
        /// <summary>
        /// Selects what CloseUI releases; some values share one field slot, such as both submit
        /// popups and the fail popups.
        /// </summary>
        public enum Type
        {            
            normalHight,

            threeLine,
            megaphone,
            megaphoneSubmitPopup,
            megaphoneThreeLineSubmitPopup,
            megaphoneFailPopup,
            megaphoneFailMessageZeroPopup,
            megaphoneFailInUsePopup,
            megaphoneBanner,
            megaphoneItem,
        }

        /// <summary>
        /// Only one fail popup can exist, because all reasons use the MegaphoneFailPopup slot;
        /// while any fail popup is open this call does nothing and the new reason is not shown.
        /// </summary>
        public static void OpenMessageZeroPopup()
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            if (fieldObj.MegaphoneFailPopup != null)
            {
                return;
            }

            // The returned object is stored in the slot that the load callback's assertion
            // compares against, so it must be there by the time the callback runs.
            fieldObj.MegaphoneFailPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Load(LoadMegaphoneFailMessageZeroPopupUI);
        }

        public static void OpenFailInUsePopup()
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            if (fieldObj.MegaphoneFailPopup != null)
            {
                return;
            }

            fieldObj.MegaphoneFailPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Load(LoadMegaphoneFailInUsePopupUI);
        }

        /// <summary>
        /// Load callback for the zero-message reason: it wires the Submit handler first, then shows
        /// the text through OpenFail.
        /// </summary>
        static void LoadMegaphoneFailMessageZeroPopupUI(NGameObject.NObject.NField.NControl.MegaphoneFailPopup objectControl)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            // Checks that the loaded object is the one held in the field slot, so the handler and
            // text below go to the popup the caller stored.
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, fieldObj.MegaphoneFailPopup));

            fieldObj.MegaphoneFailPopup.Control.SubmitButton.Handler = new NField.NHandler.NControl.NMegaphoneFailPopup.Submit();

            // Reads the same control again through the singleton; it is the object whose button
            // was just wired.
            NGameObject.NControl.MegaphoneFailPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneFailPopup.Control;
            control.OpenFail();
        }

        /// <summary>
        /// Hides the close button, then restarts the walk-out tween from the banner's current x
        /// toward x 300 over 0.4 s with no delay. The banner therefore slides out from wherever it
        /// stands: at x -330 it travels -330 to 300 at once.
        /// </summary>
        public static void CloseBanner()
        {
            NGameObject.NControl.NMainInterface.MegaphoneBanner fieldObj = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MegaphoneBanner;
            fieldObj.CloseButton.gameObject.SetActive(false);

            // Reset happens before from and to are changed, so PlayForward starts from the new
            // start point and not from a half-played state.
            fieldObj.WalkOutAnimation.ResetToBeginning();
            fieldObj.WalkOutAnimation.from = new UnityEngine.Vector3(fieldObj.WalkOutAnimation.transform.localPosition.x, 0, 0);
            fieldObj.WalkOutAnimation.to = new UnityEngine.Vector3(300, 0, 0);
            fieldObj.WalkOutAnimation.duration = 0.4f;
            fieldObj.WalkOutAnimation.delay = 0;
            fieldObj.WalkOutAnimation.PlayForward();
        }

        /// <summary>
        /// Shows a banner for one megaphone message. The three times are in milliseconds and are
        /// divided by 1000 for the tweens. While a banner is enabled, further calls return at once
        /// and their messages are dropped. The item's client data must give an effect; without one
        /// the banner is not enabled.
        /// </summary>
        public static void OpneBannerUI( int itemIndex , List<string> messageList, string name, ulong appearTime, ulong walkOutTime, ulong playTime, Logic.NConfig.UserView.Info info)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.MegaphoneBanner control = fieldObj.MainInterface.Control.MegaphoneBanner;

            if (control.IsEnable)
            {
                return;
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            // The client-side item data is reached through the pair of the shared item record, and
            // its megaphone entry supplies the effect shown on the banner.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientPair = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectFlyweight = clientPair.Megaphone.EffectIndex;
            if (effectFlyweight == null)
            {
                return;
            }

            // Enabling here marks the banner busy, which is what makes the IsEnable check above
            // turn away later calls.
            control.SetEnable(true);
            
            control.MessageList = messageList;
            control.AppearTime = appearTime;
            control.WalkOutTime = walkOutTime;
            control.PlayTime = playTime;
            control.CharName = name;
            control.Info = info;
            control.ItemIndex = itemIndex;

            // Lines are appended to desc rather than replacing it, and desc is what SetMessageList
            // shows below.
            foreach (string str in messageList)
            {
                control.desc.Add(str);
            }

            control.CloseButton.gameObject.SetActive(true);
            // The close button is shown again and given a Close handler, undoing the hide done in
            // CloseBanner.
            control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneBanner.Close();

            // Example: AppearTime 500, WalkOutTime 400, PlayTime 3000 gives a 0.5 s slide in, then
            // the 0.4 s walk-out begins after a 3.5 s delay, so the banner stays fully in for 3 s.
            control.AppearAnimation.duration = (float)control.AppearTime / 1000;
            control.WalkOutAnimation.duration = (float)control.WalkOutTime / 1000;
            control.WalkOutAnimation.delay = (float)(control.PlayTime + control.AppearTime) / 1000;

            // Must run after ItemIndex and the three times are set, because BannerAttachOnUI reads
            // them from the control and not from these parameters.
            BannerAttachOnUI(control.BannerAttachPoint);

            // Builds the sender's character on the banner at scale 1.25 from the given view info
            // and keeps the result in Creature.
            control.Creature = Common.AttachUserOnUI(control.AttachPoint, control.AttachBackground, control.Info, new UnityEngine.Vector3(1.25f, 1.25f), false);

            control.SetMessageList(control.desc);
            control.Name.SetText(control.CharName);
        }

        /// <summary>
        /// Looks up the item again from control.ItemIndex and returns without effect or animation
        /// if the item, its megaphone data or its effect is missing. Otherwise it loads the effect
        /// under parent and starts both slide tweens.
        /// </summary>
        public static void BannerAttachOnUI(UnityEngine.GameObject parent)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.MegaphoneBanner control = fieldObj.MainInterface.Control.MegaphoneBanner;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(control.ItemIndex);
            if(itemFlyweight == null)
            {
                return;
            }
            if(itemFlyweight.Megaphone.Null)
            {
                return;
            }

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientPair = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectFlyweight = clientPair.Megaphone.EffectIndex;
            if (effectFlyweight == null)
            {
                return;
            }

            // End point for the effect: the current server tick plus appear, walk-out and play
            // times. With ServerTick 100000 and times 500, 400 and 3000 it is 103900.
            ulong serverFrame = (ulong)control.AppearTime + (ulong)control.WalkOutTime + (ulong)control.PlayTime + Logic.Static.Entity.ServerTick;
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(0, 0);

            // The background widget, scale 1.25 and the UIMain layer are handed to AttachPointLoad
            // with the tick range, and the loaded attachments are kept in AttachList.
            UIWidget parentWidget = control.AttachBackground.GetComponent<UIWidget>(); 

            control.AttachList = EffectNew.AttachPointLoad(Logic.Static.Entity.ServerTick, serverFrame, parent, parentWidget, 1.25f, UnityEngine.LayerMask.NameToLayer("UIMain"), effectFlyweight, pos, false, true);

            // Both tweens are rewound before new ends are set, so a banner shown again starts from
            // its start pose.
            control.WalkOutAnimation.ResetToBeginning();
            control.AppearAnimation.ResetToBeginning();

            control.AppearAnimation.from = new UnityEngine.Vector3(0, 0, 0);
            // The banner slides from 0 to -330 to appear, and its walk-out goes from 0 to 330.
            control.AppearAnimation.to = new UnityEngine.Vector3(-330, 0, 0);
            control.WalkOutAnimation.from = new UnityEngine.Vector3(0, 0, 0);
            control.WalkOutAnimation.to = new UnityEngine.Vector3(330, 0, 0);

            // Both tweens start together; the walk-out delay set in OpneBannerUI holds it back
            // until the appear and play time have passed.
            control.AppearAnimation.PlayForward();
            control.WalkOutAnimation.PlayForward();
        }
        
        /// <summary>
        /// Each branch unloads the matching UI and then nulls its field slot; the null is what lets
        /// the Open functions' guard load that popup again. The banner is not unloaded: its branch
        /// only plays the slide-out in CloseBanner.
        /// </summary>
        public static void CloseUI(Megaphone.Type type)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;

            if (type == Megaphone.Type.normalHight)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneNH>.Unload(fieldObj.MegaphoneNH);
                fieldObj.MegaphoneNH = null;
            }
            else if (type == Megaphone.Type.threeLine)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneThreeLine>.Unload(fieldObj.MegaphoneThreeLine);
                fieldObj.MegaphoneThreeLine = null;
            }
            else if (type == Megaphone.Type.megaphone)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Megaphone>.Unload(fieldObj.Megaphone);
                fieldObj.Megaphone = null;
            }
            else if (type == Megaphone.Type.megaphoneSubmitPopup)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Unload(fieldObj.MegaphoneSubmitPopup);
                fieldObj.MegaphoneSubmitPopup = null;
            }
            else if (type == Megaphone.Type.megaphoneThreeLineSubmitPopup)
            {
                // The three-line submit popup uses the same MegaphoneSubmitPopup slot as the
                // normal one, so both types release the same object.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Unload(fieldObj.MegaphoneSubmitPopup);
                fieldObj.MegaphoneSubmitPopup = null;
            }
            else if(type == Megaphone.Type.megaphoneFailPopup)
            { 
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Unload(fieldObj.MegaphoneFailPopup);
                fieldObj.MegaphoneFailPopup = null;
            }
            else if (type == Megaphone.Type.megaphoneFailInUsePopup)
            {
                // The in-use fail popup lives in the shared fail slot, so this releases the same
                // object as megaphoneFailPopup.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Unload(fieldObj.MegaphoneFailPopup);
                fieldObj.MegaphoneFailPopup = null;
            }
            else if (type == Megaphone.Type.megaphoneBanner)
            {
                CloseBanner();
            }
            else if (type == Megaphone.Type.megaphoneItem)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneItem>.Unload(fieldObj.MegaphoneItem);
                fieldObj.MegaphoneItem = null;
            }
        }

        /// <summary>
        /// Load callback that shows the not-use text through OpenFailNotUse, with the same
        /// assertion and Submit wiring as the other fail callbacks.
        /// </summary>
        static void LoadMegaphoneFailPopupUI(NGameObject.NObject.NField.NControl.MegaphoneFailPopup objectControl)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, fieldObj.MegaphoneFailPopup));
            
            fieldObj.MegaphoneFailPopup.Control.SubmitButton.Handler = new NField.NHandler.NControl.NMegaphoneFailPopup.Submit();
            
            NGameObject.NControl.MegaphoneFailPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneFailPopup.Control;
            control.OpenFailNotUse();
        }
        
        /// <summary>
        /// Load callback for the in-use reason, used by OpenFailInUsePopup; it shows the text
        /// through OpenFialInUse.
        /// </summary>
        static void LoadMegaphoneFailInUsePopupUI(NGameObject.NObject.NField.NControl.MegaphoneFailPopup objectControl)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, fieldObj.MegaphoneFailPopup));
            
            fieldObj.MegaphoneFailPopup.Control.SubmitButton.Handler = new NField.NHandler.NControl.NMegaphoneFailPopup.Submit();
            
            NGameObject.NControl.MegaphoneFailPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneFailPopup.Control;
            control.OpenFialInUse();
        }

        /// <summary>
        /// Keyboard callback for the single-line input. Text longer than MaxMessageLength triggers
        /// the notice only once, because the flag stays set until a short enough text clears it;
        /// the long text is still written below. Example: with a maximum of 40, typing the 41st
        /// character shows the notice, the 42nd does not, and deleting back to 40 resets the flag.
        /// </summary>
        public static void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NObject.NField.NControl.MegaphoneNH fieldObjectNH = NGameObject.NObject.Static.Instance.Field.MegaphoneNH;
            NGameObject.NControl.MegaphoneNH control = NGameObject.NObject.Static.Instance.Field.MegaphoneNH.Control;
            UIBase.NComponent.CUIText uiText = control.InputText;

            if (control.MaxMessageLength < text.Length)
            {
                if(control.MaxMessageLengthFlag == false)
                {
                    control.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }
                
            }
            else
            {
                control.MaxMessageLengthFlag = false;
                // An empty text or a lone backspace clears both the label and the stored message
                // and ends the call.
                if (string.IsNullOrEmpty(text) || (text == "\b"))
                {
                    uiText.SetText(string.Empty);
                    fieldObjectNH.message = string.Empty;

                    return;
                }   
            }
            
            uiText.SetText(text);
            fieldObjectNH.message = text;
        }

        /// <summary>
        /// Three-line variant: same one-shot length notice but no empty-text case, and the text
        /// goes to whichever of the three boxes inputState selects.
        /// </summary>
        public static void CallbackInputThreeLine(string text, bool isEnd)
        {
            NGameObject.NObject.NField.NControl.MegaphoneThreeLine fieldObjectNH = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine;
            NGameObject.NControl.MegaphoneThreeLine control = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine.Control;
            UIBase.NComponent.CUIText uiText = null;

            if (control.MaxMessageLength < text.Length)
            {
                if (control.MaxMessageLengthFlag == false)
                {
                    control.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }

            }
            else
            {
                control.MaxMessageLengthFlag = false;
            }

            if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxFirst)
            {
                uiText = control.FirstInputText;
                fieldObjectNH.MegaphoneChatValueFirst = text;
            }
            else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxSecond)
            {
                uiText = control.SecondInputText;
                fieldObjectNH.MegaphoneChatValueSecond = text;
            }
            else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxThird)
            {
                uiText = control.ThirdInputText;
                fieldObjectNH.MegaphoneChatValueThird = text;
            }

            // Writes into the box chosen above; the stored value and the label are updated
            // together.
            uiText.SetText(text);

            // When input ends, the selection moves first to second and second to third, and the
            // third box stays put.
            if (isEnd)
            {
                // The control's inputState acts as a latch: once an end event has moved the
                // selection, later end events return here and do not move it again until it is
                // cleared.
                if (fieldObjectNH.Control.inputState)
                {
                    return;
                }

                if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxFirst)
                {
                    fieldObjectNH.Control.inputState = true;
                    fieldObjectNH.inputState = NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxSecond;
                }
                else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxSecond)
                {
                    fieldObjectNH.Control.inputState = true;
                    fieldObjectNH.inputState = NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxThird;
                }
                else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.MegaphoneThreeLine.InputState.selectedInputBoxThird)
                {
                }
            }
        }

        /// <summary>
        /// Four-box variant of the same flow, with an extra guard for text arriving right after the
        /// keyboard opens.
        /// </summary>
        public static void CallbackInputMegaphone(string text, bool isEnd)
        {
            NGameObject.NObject.NField.NControl.Megaphone fieldObjectNH = NGameObject.NObject.Static.Instance.Field.Megaphone;
            NGameObject.NControl.Megaphone control = NGameObject.NObject.Static.Instance.Field.Megaphone.Control;
            UIBase.NComponent.CUIText uiText = null;

            if (control.MaxMessageLength < text.Length)
            {
                if (control.MaxMessageLengthFlag == false)
                {
                    control.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }

            }
            else
            {
                control.MaxMessageLengthFlag = false;
            }

            if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFirst)
            {
                uiText = control.FirstInputText;
                // Right after the keyboard opens, an empty text for a box whose label already
                // holds text is ignored, so opening the keyboard does not wipe what was there.
                // keyboardOpen stays true in that case.
                if (fieldObjectNH.keyboardOpen == true && string.Empty.Equals(uiText.Label.text) == false && string.Empty.Equals(text))
                {
                    return;
                }
                fieldObjectNH.MegaphoneChatValueFirst = text;
            }
            else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxSecond)
            {
                uiText = control.SecondInputText;
                if (fieldObjectNH.keyboardOpen == true && string.Empty.Equals(uiText.Label.text) == false && string.Empty.Equals(text))
                {
                    return;
                }
                fieldObjectNH.MegaphoneChatValueSecond = text;
            }
            else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxThird)
            {
                uiText = control.ThirdInputText;
                if (fieldObjectNH.keyboardOpen == true && string.Empty.Equals(uiText.Label.text) == false && string.Empty.Equals(text))
                {
                    return;
                }
                fieldObjectNH.MegaphoneChatValueThird = text;
            }
            else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFourth)
            {
                uiText = control.FourthInputText;
                if (fieldObjectNH.keyboardOpen == true && string.Empty.Equals(uiText.Label.text) == false && string.Empty.Equals(text))
                {
                    return;
                }
                fieldObjectNH.MegaphoneChatValueFourth = text;
            }
            // Cleared only after a text has been accepted, so the guard above applies just to the
            // first accepted call after the keyboard opens.
            fieldObjectNH.keyboardOpen = false;
            uiText.SetText(text);

            // Same end-of-input latch as the three-line version, with one more step from the third
            // box to the fourth.
            if (isEnd)
            {
                if (fieldObjectNH.Control.inputState)
                {
                    return;
                }

                if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFirst)
                {
                    fieldObjectNH.Control.inputState = true;
                    fieldObjectNH.inputState = NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxSecond;
                }
                else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxSecond)
                {
                    fieldObjectNH.Control.inputState = true;
                    fieldObjectNH.inputState = NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxThird;
                }
                else if (fieldObjectNH.inputState == NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxThird)
                {
                    fieldObjectNH.Control.inputState = true;
                    fieldObjectNH.inputState = NGameObject.NObject.NField.NControl.Megaphone.InputState.selectedInputBoxFourth;
                }
            }
        }
        
        /// <summary>
        /// Item megaphone input: same rules as CallbackInput, including the one-shot length notice
        /// and clearing on empty text or a lone backspace, written to the MegaphoneItem slot.
        /// </summary>
        public static void CallbackInputMegaphoneItem(string text, bool isEnd)
        {
            NGameObject.NObject.NField.NControl.MegaphoneItem fieldObjectNH = NGameObject.NObject.Static.Instance.Field.MegaphoneItem;
            NGameObject.NControl.MegaphoneItem control = NGameObject.NObject.Static.Instance.Field.MegaphoneItem.Control;
            UIBase.NComponent.CUIText uiText = control.InputText;

            if (control.MaxMessageLength < text.Length)
            {
                if (control.MaxMessageLengthFlag == false)
                {
                    control.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }

            }
            else
            {
                control.MaxMessageLengthFlag = false;
                if (string.IsNullOrEmpty(text) || (text == "\b"))
                {
                    uiText.SetText(string.Empty);
                    fieldObjectNH.message = string.Empty;
                    return;
                }
            }

            uiText.SetText(text);
            fieldObjectNH.message = text;
        }

        /// <summary>
        /// No-item reason; like the other fail popups it does nothing while any fail popup is open.
        /// </summary>
        public static void OpenFailNoItemPopup()
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            if (fieldObj.MegaphoneFailPopup != null)
            {
                return;
            }

            fieldObj.MegaphoneFailPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Load(LoadMegaphoneFailNoItemPopupUI);
        }

        /// <summary>
        /// Load callback for the no-item reason; it wires Submit and then shows the text through
        /// OpenFailNoItem.
        /// </summary>
        static void LoadMegaphoneFailNoItemPopupUI(NGameObject.NObject.NField.NControl.MegaphoneFailPopup objectControl)
        {
            NGameObject.NObject.Field fieldObj = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, fieldObj.MegaphoneFailPopup));

            fieldObj.MegaphoneFailPopup.Control.SubmitButton.Handler = new NField.NHandler.NControl.NMegaphoneFailPopup.Submit();

            NGameObject.NControl.MegaphoneFailPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneFailPopup.Control;
            control.OpenFailNoItem();
        }
    }
}
