/*
 * The IDungeon strategy for the dojo. Only ReturnPosition and DungeonDeserialize do work, and
 * every other callback is empty. DungeonDeserialize reads the dojo state and an optional end time,
 * stores the end time on the user's dojo data and opens the dojo panel. It starts the main
 * interface timer unless that timer is already open. ReturnPosition releases the dojo function.
 * The packet layout the reads depend on is the dojo state, then a bool flag, then a DateTime only
 * when the flag is true.
 */
using UnityEngine;


namespace NGameProcess.NField.NFunction.NStrategy.NThemaDungeon
{
    //----------------------------------------------------------------------------------------
    public class MulungDojo : IDungeon, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        /// <summary>
        /// The key string this strategy reports as its Type.
        /// </summary>
        public string Type
        {
            get
            {
                return "MulungDojo";
            }
        }

        /// <summary>
        /// Wait rooms are ignored for this dungeon type. The other empty callbacks below are
        /// ignored the same way.
        /// </summary>
        public void OpenWaitRoom(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt)
        {
        }

        //----------------------------------------------------------------------------
        public void ChangeRoom()
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void ExtendTime(uint startCountdownSec)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void EnterMessage(string charName, int userCount)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void LeaveMessage(long nextMasterCharNo, string charName, int userCount)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void ChangeAutoHunt(bool autoHunt)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void ReturnPosition()
        //----------------------------------------------------------------------------
        {
            // Returning from the dojo releases the dojo function and does not just close a panel.
            NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.Release();
        }
        //----------------------------------------------------------------------------
        public void Invite(uint error, string charName)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void Invited(ulong charNo, string charName, long dungeonNo, int dungeonIndex, int modeIndex, ushort localInfraIndex)
        //----------------------------------------------------------------------------
        {
        }
        //----------------------------------------------------------------------------
        public void Refuse(string charName)
        //----------------------------------------------------------------------------
        {
        }

        public void ChangeDungeonUI(bool visible)
        {
        }

        public void ChangeMainUI(bool isThemaDungeon)
        {
        }


        //----------------------------------------------------------------------------
        public void DungeonDeserialize(Swift.Infra.Network.Packet.Reader reader)
        //----------------------------------------------------------------------------
        {
            // The result of each Read is stored here. The assert below expects it to be true, so
            // true means the read succeeded.
            bool error = true;

            // The dojo state is read first, and the end-time fields follow it in the packet.
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.Deserialize(reader);

            bool hasEndTime = false;
            // MinValue stays as the end time when the packet carries none.
            System.DateTime endTime = System.DateTime.MinValue;
            // The flag is read before the DateTime, so an end time is read only when the packet
            // says one follows.
            error = reader.Read(out hasEndTime);
            if (true == hasEndTime)
            {
                error = reader.Read(out endTime);
            }
            // This checks the result of the last Read done: the DateTime read when an end time is
            // present, otherwise the flag read.
            Swift.Infra.Trace.Assert(true == error);
            // EndTime is set before the timer is opened, and the timer reads it back from here.
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.EndTime = endTime;

            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

            // The panel opens on each deserialize. The timer, by contrast, opens only once.
            NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.OpenPanel();

            // An open timer is left running, so a later packet with a different end time does not
            // restart it.
            if(false == scene.MainInterface.Control.MulungDojoTimer.IsOpen())
            {
                scene.MainInterface.Control.MulungDojoTimer.Open(Logic.Static.Entity.User.ThemaDungeon.MulungDojo.EndTime);
            }
        }
    }
}
