/*
 * Theme dungeon contract for room and UI handling. It covers opening and changing the wait room,
 * extending the start countdown, enter and leave notices, toggling auto hunt, returning position,
 * sending, receiving and refusing invitations, and showing or hiding the dungeon and main UI.
 * DungeonDeserialize reads dungeon state from a network packet Reader.
 */
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight;
using Logic.NFeature;
using NGameObject.NObject;
using Swift.Infra.Network.Packet;

namespace NGameProcess.NField.NFunction.NStrategy.NThemaDungeon
{
    public interface IDungeon : Swift.Infra.NFlyweight.IStrategy
    {
        void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt);

        void ChangeRoom();

        void ExtendTime(uint startCountdownSec);

        void EnterMessage(string charName, int userCount);
        
        /// <summary>
        /// The next master's character number arrives here as a long, while OpenWaitRoom and
        /// Invited take character numbers as ulong.
        /// </summary>
        void LeaveMessage(long nextMasterCharNo, string charName, int userCount);

        void ChangeAutoHunt(bool autoHunt);

        void ReturnPosition();

        void Invite(uint error, string charName);

        void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex);

        void Refuse(string charName);

        void ChangeDungeonUI(bool visible);

        void ChangeMainUI(bool visible);

        void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader);
    }
}
