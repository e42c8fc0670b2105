/*
 * The IDungeon strategy for the daily dungeon. Only two callbacks do work. DungeonDeserialize
 * reads the user's daily dungeon state from the packet and then opens the daily dungeon panel.
 * ReturnPosition closes that panel. The wait-room, invitation, message and UI-toggle callbacks are
 * empty, so those events have no effect for this dungeon type.
 */
using UnityEngine;


namespace NGameProcess.NField.NFunction.NStrategy.NThemaDungeon
{
    public class DailyDungeon : IDungeon, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type { get { return "DailyDungeon"; } }


        public void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt) { }
        public void ChangeRoom() { }
        public void ExtendTime(uint startCountdownSec) { }
        public void EnterMessage(string charName, int userCount) { }
        public void LeaveMessage(long nextMasterCharNo, string charName, int userCount) { }
        public void ChangeAutoHunt(bool autoHunt) { }
        public void ReturnPosition()
        {
            // Closing the panel is this dungeon's whole response to a return of position.
            NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.Close();
        }
        public void Invite(uint error, string charName) { }
        public void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex) { }
        public void Refuse(string charName) { }
        public void ChangeDungeonUI(bool visible) { }
        public void ChangeMainUI(bool isThemaDungeon) { }


        public void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader)
        {
            // The state is read before the panel opens, so the panel opens after the user data has
            // been updated.
            Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.Deserialize(reader);

            NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.Open();
        }
    }
}
