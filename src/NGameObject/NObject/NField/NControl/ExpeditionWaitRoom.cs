/*
 * Opens and closes the expedition wait room as one instance held in the field's ExpeditionWaitRoom
 * slot. Open loads the object, puts it in the slot and then sets the room kind, the master
 * character number and the user count on it. LoadComplete is the load callback. It reads those
 * fields to fill the control's texts, pick the private or public layout and give every button a
 * handler. Close closes the control, unloads the object and clears the slot, so a later Open can
 * load the room again.
 */
using UnityEngine;
using NGameObject.NControl;
using Logic.NFeature;
using Logic.NTable.NDynamic;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom;
using NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NExit;
using NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPrivateRoom;
using NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPublicRoom;
using NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList;

namespace NGameObject.NObject.NField.NControl
{
    public class ExpeditionWaitRoom : AObjectControl
    {
        /// <summary>
        /// LoadComplete uses this to pick the layout: true opens the private-room view, false opens
        /// the public-room view.
        /// </summary>
        public bool privateRoom;
        /// <summary>
        /// LoadComplete compares this with the local player's character number to decide whether
        /// the local player is the room master.
        /// </summary>
        public ulong masterCharNo;
        /// <summary>
        /// Shown as the current member count, next to the mode's maximum.
        /// </summary>
        public int userCount;
        
        /// <summary>
        /// Returns the loaded control cast to the wait-room control type, or null when GetControl
        /// returns a different type.
        /// </summary>
        public NGameObject.NControl.ExpeditionWaitRoom Control
        {
            get
            {
                return GetControl() as NGameObject.NControl.ExpeditionWaitRoom;
            }
        }

        public static void Open(bool privateRoom, ulong masterCharNo, int userCount)
        {
            Field field = Static.Instance.Field;
            // Only one wait room exists at a time. An Open call while one is loaded is ignored,
            // and its arguments are dropped.
            if (field.ExpeditionWaitRoom != null)
            {
                return;
            }

            // The object goes into the field slot at once, so that Close and LoadComplete can find
            // it there.
            field.ExpeditionWaitRoom = Loader<ExpeditionWaitRoom>.Load("ExpeditionWaitRoom", LoadComplete);
            field.ExpeditionWaitRoom.privateRoom = privateRoom;
            field.ExpeditionWaitRoom.masterCharNo = masterCharNo;
            field.ExpeditionWaitRoom.userCount = userCount;
        }

        public static void Close()
        {
            Field field = Static.Instance.Field;
            // Returns without changes when no room is loaded or its control is unavailable. In the
            // second case the slot stays set.
            if (field.ExpeditionWaitRoom == null || null == field.ExpeditionWaitRoom.Control)
            {
                return;
            }

            NGameObject.NControl.ExpeditionWaitRoom control = field.ExpeditionWaitRoom.Control;
            // The control is closed before the object is unloaded and the slot is cleared.
            control.Close();
            Loader<ExpeditionWaitRoom>.Unload(field.ExpeditionWaitRoom);
            field.ExpeditionWaitRoom = null;
        }

        private static void LoadComplete(ExpeditionWaitRoom objectControl)
        {
            Field field = Static.Instance.Field;
            // Checks that the callback is for the same instance that Open placed in the slot.
            Swift.Infra.Trace.Assert(objectControl == field.ExpeditionWaitRoom);

            NGameObject.NControl.ExpeditionWaitRoom control = field.ExpeditionWaitRoom.Control;
            
            ulong myCharNo = Logic.Static.Entity.User.Property.Player.CharNo;
            // True only when the two numbers match. For example, a local CharNo of 1001 and a
            // masterCharNo of 1001 give true, and that value is passed to the layout call below.
            bool masterSelf = (myCharNo == field.ExpeditionWaitRoom.masterCharNo) ? true : false;

            Logic.NFeature.User user = Logic.Static.Entity.User;
            // The expedition and mode indexes come from the user's current expedition state, not
            // from the arguments given to Open.
            int expeditionIndex = user.Expedition.PlayingExpeditionFlyIndex;
            int modeIndex = user.Expedition.ModeIndex;

            Logic.NTable.NDynamic.Expedition expeditionFly = null;
            // Looks up the expedition entry by index and then its mode data by mode index. The
            // mode data supplies the boss-name message key and the maximum user count.
            Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(expeditionIndex, out expeditionFly);
            
            Logic.NTable.NDynamic.Expedition.ModeData modeData = null;
            expeditionFly.ModeTree.TryGetValue(modeIndex, out modeData);
            
            string expeditionName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(modeData.ModeBossName);
            control.TextExpeditionName.SetText(expeditionName);

            // Both counts are shown as plain decimal text. For example, a userCount of 3 and a
            // MaxUser of 4 give "3" and "4".
            string userCount = string.Format("{0}", field.ExpeditionWaitRoom.userCount);
            control.TextUserCounting.SetText(userCount);
            string maxUserCount = string.Format("{0}", modeData.MaxUser);
            control.TextMaxUserCounting.SetText(maxUserCount);

            // The private layout takes only the master flag. The public layout also takes true as
            // its first argument.
            if (field.ExpeditionWaitRoom.privateRoom)
            {
                control.OpenPrivateRoom(masterSelf);
            }
            else
            {
                control.OpenPublicRoom(true, masterSelf);
            }

            // Handlers are attached to both layouts, whichever one is open. In each layout the
            // master and entry exit buttons get separate instances of the same exit handler type.
            control.Exit.BtnCancel.Handler = new BtnCancel();
            control.Exit.BtnConfirm.Handler = new BtnConfirm();
            control.PrivateRoom.BtnRoomChange.Handler = new BtnRoomChange();
            control.PrivateRoom.BtnInvite.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnInvite();
            control.PrivateRoom.BtnStart.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnStart();
            control.PrivateRoom.BtnMasterExit.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnExit();
            control.PrivateRoom.BtnEntryExit.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnExit();
            control.PublicRoom.BtnExtend.Handler = new BtnExtend();
            control.PublicRoom.BtnInvite.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnInvite();
            control.PublicRoom.BtnStart.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnStart();
            control.PublicRoom.BtnMasterExit.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnExit();
            control.PublicRoom.BtnEntryExit.Handler = new global::NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.BtnExit();
            // The invite popup's tab is linked to a tab-change handler, and its close and
            // invite-all buttons also get handlers.
            control.InvitePopup.Tab.Link(new BtnChangeTab());
            control.InvitePopup.BtnClose.Handler = new BtnClose();
            control.InvitePopup.BtnAllInviteEnable.Handler = new BtnAllInvite();
        }
    }
}
