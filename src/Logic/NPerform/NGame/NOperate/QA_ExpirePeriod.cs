/*
 * Posts a request listing items whose period has expired, each given by a place and an item
 * number. The body is the count followed by the pairs. The command keeps the caller's
 * ExpirePeriodData by reference, so the list is read only when Execute runs.
 */
using Swift.Infra.Network.Packet;
using System.Collections.Generic;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ExpirePeriod : ICommand
    {
        private QA_ExpirePeriod.ExpirePeriodData expirePeriodData;

        public class ExpirePeriodData
        {
            public class Data
            {
                public int place;
                public long itemNo;
                
                public Data()
                {
                    
                }
            }

            public List<Data> ExpirePeriodList = new List<Data>();

            public ExpirePeriodData()
            {
            }
        }

        public QA_ExpirePeriod(QA_ExpirePeriod.ExpirePeriodData expirePeriodData)
        {
            // No copy is made. Send executes straight after construction, so the list's contents
            // at that moment are what is sent.
            this.expirePeriodData = expirePeriodData;
        }

        public string Description
        {
            get { return string.Format("Operate.QA_ExpirePeriod : "); }
        }

        public void Execute()
        {
            Writer writer = new Writer(268635935u);
            int arrayCount = expirePeriodData.ExpirePeriodList.Count;
            // For two entries the body is 2, place1, itemNo1, place2, itemNo2. An empty list sends
            // only 0.
            writer.Write(arrayCount);
        
            foreach (QA_ExpirePeriod.ExpirePeriodData.Data data in expirePeriodData.ExpirePeriodList)
            {
                writer.Write(data.place);
                writer.Write(data.itemNo);
            }
            
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(QA_ExpirePeriod.ExpirePeriodData expirePeriodData)
        {
            QA_ExpirePeriod cmd = new QA_ExpirePeriod(expirePeriodData);
            cmd.Execute();
        }
    }
}
