/*
 * Sends a mini-dungeon entry request built from a Data snapshot. The constructor copies the
 * caller's values and list, and Execute writes them after the packet code in a fixed order.
 * Because of the copy, the caller can clear or reuse its Data after building the command.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class QA_Enter : ICommand
    {
        private QA_Enter.Data data = new Data();

        public class Data
        {
            public int PlayTimeFlyIndex = 0;
            public int DummySetIndex = 0;
            public List<int> BuffBoosterIndexList = new List<int>();
            public bool IsUseInvenTicket = false;
            public int TicketItemFlyIndex = 0;
            
            public Data()
            {
                
            }

            /// <summary>
            /// Resets every field to its initial value so one Data can be filled again for the next
            /// entry.
            /// </summary>
            public void Clear()
            {
                this.PlayTimeFlyIndex = 0;
                this.DummySetIndex = 0;
                this.BuffBoosterIndexList.Clear();
                this.IsUseInvenTicket = false;
                this.TicketItemFlyIndex = 0;
            }
        }
        
        public QA_Enter(QA_Enter.Data data)
        {
            this.data.PlayTimeFlyIndex = data.PlayTimeFlyIndex;
            this.data.DummySetIndex = data.DummySetIndex;
            // Elements are copied into this command's own list, so later changes to the caller's
            // list do not reach the packet.
            foreach (int i in data.BuffBoosterIndexList)
            { 
                this.data.BuffBoosterIndexList.Add(i);
            }
            this.data.IsUseInvenTicket = data.IsUseInvenTicket;
            this.data.TicketItemFlyIndex = data.TicketItemFlyIndex;
            
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.QA_Enter :"); }
        }

        public void Execute()
        {
            int buffBoosterIndexCount = data.BuffBoosterIndexList.Count;
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.QA_Enter);
            writer.Write(data.PlayTimeFlyIndex);
            writer.Write(data.DummySetIndex);
            // The count comes before the elements so the list can be read back. For [3, 7] the
            // body holds 2, 3, 7 between DummySetIndex and IsUseInvenTicket.
            writer.Write(buffBoosterIndexCount);
            foreach (int buffBoosterFlyIndex in data.BuffBoosterIndexList)
            {
                writer.Write(buffBoosterFlyIndex);
            }
            writer.Write(data.IsUseInvenTicket);
            writer.Write(data.TicketItemFlyIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(QA_Enter.Data data)
        {
            QA_Enter cmd = new QA_Enter(data);
            cmd.Execute();
        }
        #endregion
    }
}
