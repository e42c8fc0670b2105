/*
 * Requests that a store be opened by posting a packet with the store type, the store index and the
 * sub-tab index. Send builds the command and runs Execute at once. Both indexes default to 0, so
 * Send(3) writes 3, 0, 0.
 */
using UnityEngine;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NStore
{
    public class QA_StoreOpen : ICommand
    {
        // Constructor
        private int storeType;
        private int storeIndex;
        private int subTabIndex;
        public QA_StoreOpen(int storeType, int storeIndex, int subTabIndex) {
            this.storeType = storeType;
            this.storeIndex = storeIndex;
            this.subTabIndex = subTabIndex;
        }

        // Description
        public string Description {
            get { return string.Format("NStore.QA_StoreOpen : {0}", storeType); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.Store.QA_StoreOpen);
            // The three ints follow the protocol code in this order, and that order is the payload
            // layout.
            w.Write(storeType);
            w.Write(storeIndex);
            w.Write(subTabIndex);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(int storeType, int storeIndex = 0, int subTabIndex = 0) {
            QA_StoreOpen q = new QA_StoreOpen(storeType, storeIndex, subTabIndex);
            q.Execute();
        }
    }
}
