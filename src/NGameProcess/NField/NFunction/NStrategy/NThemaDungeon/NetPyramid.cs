/*
 * The IDungeon strategy for NetPyramid, which has a wait room. It handles opening the wait room,
 * changing to the public room, the start countdown, join and leave notices, the auto-hunt button,
 * invitation results, received invitations, refusals, and the visibility of the dungeon and main
 * UIs. Most notices look up the same code in the system message table, for the message type, and
 * in the language table, for a format string that takes the character name. State is shared
 * through the scene's NetPyramidWaitRoom (MasterCharNo, UserCount, Control) and through the user's
 * DungeonUI and MainUI flags, which DungeonDeserialize replays through the two UI setters.
 */
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
using UnityEngine;


namespace NGameProcess.NField.NFunction.NStrategy.NThemaDungeon
{
    //----------------------------------------------------------------------------------------
    public class NetPyramid : IDungeon, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        /// <summary>
        /// The key string this strategy reports as its Type.
        /// </summary>
        public string Type
        {
            get
            {
                return "NetPyramid";
            }
        }

        public void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt)
        {
            // The NetPyramid function is closed before the wait room opens, so the two are not
            // shown together.
            NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.NetPyramid.Close();

            NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.WaitRoom.Open(isPrivateRoom, masterCharNo, userCount, autoHunt);
        }
        //----------------------------------------------------------------------------
        public void ChangeRoom()
        //----------------------------------------------------------------------------
        {
            // The public-room notice is sent by code, before the control is updated.
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("NetPyramid_ChangePublicRoom");

            // hasPublicInform is passed as false. ownPublicRoom becomes true only when the local
            // player is the wait room's master.
            bool ownPublicRoom = false;
            bool hasPublicInform = false;

            if (Logic.Static.Entity.User.Property.Player.CharNo == NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.MasterCharNo)
            {
                ownPublicRoom = true;
            }

            NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.Control;
            // The control is used without the null checks that the other wait-room handlers make.
            waitRoom.OpenPublicRoom(hasPublicInform, ownPublicRoom);
        }
        //----------------------------------------------------------------------------
        public void ExtendTime(uint startCountdownSec)
        //----------------------------------------------------------------------------
        {
            // The countdown can be set only when the wait room and its control both exist.
            // Otherwise the call is ignored.
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.NetPyramidWaitRoom)
            {
                return;
            }

            if (null == scene.NetPyramidWaitRoom.Control)
            {
                return;
            }

            NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.Control;
            // The countdown is given in seconds and cast to int for the control.
            waitRoom.PublicRoom.SetCountDown((int)startCountdownSec);
        }
        //----------------------------------------------------------------------------
        public void EnterMessage(string charName, int userCount)
        //----------------------------------------------------------------------------
        {
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("NetPyramid_EnterUser");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("NetPyramid_EnterUser");
            // In the format string, {0} is the joining character's name.
            string msg = string.Format(language.Msg.Value, charName);

            // The notice is shown even when no wait room is open. Only the control update below
            // depends on the room.
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);

            // Update Control
            {
                NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
                if (null == scene.NetPyramidWaitRoom)
                {
                    return;
                }

                if (null == scene.NetPyramidWaitRoom.Control)
                {
                    return;
                }

                // The count is stored on the room object before the label is refreshed, and only
                // when the control exists.
                scene.NetPyramidWaitRoom.UserCount = userCount;

                NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.Control;
                waitRoom.TextUserCounting.SetText((long)userCount, false);
            }
        }
        //----------------------------------------------------------------------------
        public void LeaveMessage(long nextMasterCharNo, string charName, int userCount)
        //----------------------------------------------------------------------------
        {
            // Same lookup pattern as EnterMessage, using the leave codes.
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("NetPyramid_LeaveUser");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("NetPyramid_LeaveUser");
            // In the format string, {0} is the leaving character's name.
            string msg = string.Format(language.Msg.Value, charName);

            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);

            // Update Control
            {
                NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
                if (null == scene.NetPyramidWaitRoom)
                {
                    return;
                }

                // The new master is recorded on the room object even when the control is not
                // loaded. The user count, by contrast, is stored only when the control exists.
                scene.NetPyramidWaitRoom.MasterCharNo = (ulong)nextMasterCharNo;

                if (null == scene.NetPyramidWaitRoom.Control)
                {
                    return;
                }

                NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoom = NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.Control;
                // Compared as long. ChangeMaster runs only when the local player is the one who
                // becomes master.
                if (nextMasterCharNo == (long)Logic.Static.Entity.User.Property.Player.CharNo)
                {
                    scene.NetPyramidWaitRoom.MasterCharNo = (ulong)nextMasterCharNo;
                    waitRoom.ChangeMaster();
                }

                // The stored count and the label are updated together, after any master change.
                scene.NetPyramidWaitRoom.UserCount = userCount;
                waitRoom.TextUserCounting.SetText((long)userCount, false);
            }
        }
        //----------------------------------------------------------------------------
        public void ChangeAutoHunt(bool autoHunt)
        //----------------------------------------------------------------------------
        {
            // Only the auto-hunt button changes. No room state is stored here.
            NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.WaitRoom.ChangeAutoHuntButton(autoHunt);
        }
        //----------------------------------------------------------------------------
        public void ReturnPosition()
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void Invite(uint error, string charName)
        //----------------------------------------------------------------------------
        {
            // An error of 0 means the invite succeeded and uses the fixed success codes.
            if (0 == error)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("NetPyramid_InviteUser");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("NetPyramid_InviteUser");
                string msg = string.Format(language.Msg.Value, charName);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);
                NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
            }
            else
            {
                // A nonzero error is formatted as an uppercase hex code with no padding, for
                // example 26 becomes "0x1A". That string is the lookup key in both tables.
                string verify = string.Format("0x{0}", error.ToString("X"));
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(verify);
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(verify);
                // The failure text also takes the character name as {0}.
                string msg = string.Format(language.Msg.Value, charName);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);
                // Both outcomes are shown as a notice and also added to chat as a system line.
                NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
            }
        }
        //----------------------------------------------------------------------------
        public void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex)
        //----------------------------------------------------------------------------
        {
            // The dungeon and mode indices come from the invitation. Both are asserted to exist in
            // the tables before use.
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(dungeonIndex);
            Swift.Infra.Trace.Assert(null != flyweight);

            Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.ModeElement modeElement = null;
            // TryGetValue returns true when the mode index is present in the dungeon's ModeTree.
            bool error = flyweight.NetPyramid.Flyweight.ModeTree.TryGetValue(modeIndex, out modeElement);
            Swift.Infra.Trace.Assert(true == error);

            // The localized mode name is both inserted into the notice and stored with the chat
            // invite.
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(modeElement.NameLanguage.Value);

            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("NetPyramid_InvitedDungeon");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageElement = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("NetPyramid_InvitedDungeon");
            // In the format string, {0} is the inviter's name and {1} is the mode name.
            string msg = string.Format(languageElement.Msg.Value, charName, language);

            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);
            // This is called with the same dungeonNo before the new invite entry is added below.
            NGameProcess.NField.NFunction.NChat.Chat.ThemaDungeonInviteRemove(dungeonNo);
            // The chat invite keeps the dungeon, mode, dungeon number and local infra index
            // together with the inviter.
            NGameProcess.NField.NFunction.NChat.Chat.AddThemaDungeonInvite(charNo, charName, NGameObject.NControl.NChat.ThemaDungeonType.NetPyramid, language, dungeonIndex, modeIndex, dungeonNo, localInfraIndex);
        }
        //----------------------------------------------------------------------------
        public void Refuse(string charName)
        //----------------------------------------------------------------------------
        {
            // Same lookup pattern as the other notices, using the refusal code. The text takes the
            // refusing character's name as {0}.
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("NetPyramid_RefuseInvitation");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("NetPyramid_RefuseInvitation");
            string msg = string.Format(language.Msg.Value, charName);

            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, systemMessage.MessageType.Flyweight);
            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
        }

        public void ChangeDungeonUI(bool visible)
        {
            // The flag is stored before any panels change, so DungeonDeserialize can replay it
            // later.
            Logic.Static.Entity.User.ThemaDungeon.NetPyramid.DungeonUI = visible;

            // Hiding closes the eye item popup, the dungeon panel and the main interface panel.
            // Showing reopens the two panels but not the popup.
            if (false == visible)
            {
                NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.EyeItemPopup.Close();
                NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.Panel.Close();
                NGameProcess.NField.NFunction.NUI.NMainInterface.NetPyramidPanel.Close();
            }
            else
            {
                // The panel reopens with the user's current dungeon flyweight and mode index.
                NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.Panel.Open(
                    Logic.Static.Entity.User.ThemaDungeon.Flyweight
                    , Logic.Static.Entity.User.ThemaDungeon.ModeIndex);

                NGameProcess.NField.NFunction.NUI.NMainInterface.NetPyramidPanel.Open(true);
            }
        }

        public void ChangeMainUI(bool isThemaDungeon)
        {
            // MainUI is stored as the inverse of isThemaDungeon. For example, isThemaDungeon true
            // stores MainUI false.
            Logic.Static.Entity.User.ThemaDungeon.NetPyramid.MainUI = (false == isThemaDungeon);

            NGameProcess.NField.NFunction.NUI.MainInterface.ChangeMainUI(isThemaDungeon);
        }

        /// <summary>
        /// Reads the user's NetPyramid state, then replays both UI flags. DungeonUI is passed
        /// directly. The negation of MainUI is passed to ChangeMainUI, which inverts it again, so
        /// MainUI true becomes ChangeMainUI(false) and stays true.
        /// </summary>
        public void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Deserialize(reader);

            ((IDungeon)this).ChangeDungeonUI(Logic.Static.Entity.User.ThemaDungeon.NetPyramid.DungeonUI);
            ((IDungeon)this).ChangeMainUI((false == Logic.Static.Entity.User.ThemaDungeon.NetPyramid.MainUI));
        }
    }
}
