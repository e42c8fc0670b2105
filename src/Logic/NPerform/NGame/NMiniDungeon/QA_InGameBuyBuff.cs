/*
 * Posts an in-game buff purchase inside a mini-dungeon. The buff booster indexes go out as a list
 * prefixed by its count, copied from the caller's Data when the command is built.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NMiniDungeon
{
    public class QA_InGameBuyBuff : ICommand
    {
        private QA_InGameBuyBuff.Data data = new Data();
        
        public class Data
        {
            public List<int> BuffBoosterIndexList = new List<int>();
            public Data()
            {
                
            }
            /// <summary>
            /// Empties the list so the same Data can be filled again.
            /// </summary>
            public void Clear()
            {
                this.BuffBoosterIndexList.Clear();
            }

        }
        
        public QA_InGameBuyBuff(QA_InGameBuyBuff.Data data)
        {
            // Copies each index into this command's own list, which keeps it independent of the
            // caller's Data.
            foreach (int i in data.BuffBoosterIndexList)
            { 
                this.data.BuffBoosterIndexList.Add(i);
            }
            
        }

        #region " Logic "

        public string Description
        {
            get { return string.Format("MiniDungeon.QA_InGameBuyBuff :"); }
        }

        public void Execute()
        {
            int buffBoosterIndexCount = data.BuffBoosterIndexList.Count;
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.MiniDungeon.QA_InGameBuyBuff);
            // An empty list sends only a count of 0. For [5] the body is 1, 5.
            writer.Write(buffBoosterIndexCount);
            foreach (int buffBoosterFlyIndex in data.BuffBoosterIndexList)
            {
                writer.Write(buffBoosterFlyIndex);
            }

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(QA_InGameBuyBuff.Data data)
        {
            QA_InGameBuyBuff cmd = new QA_InGameBuyBuff(data);
            cmd.Execute();
        }
        #endregion
    }
}
