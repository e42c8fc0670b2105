/*
 * Client-to-server item commands, each posting a packet that carries one 64-bit item handle. The
 * local item is changed only when the matching replies arrive: QA_InitializeItemUpgrade's reply
 * resets the item's upgrade state, and QA_Unseal's reply clears its sealed flag. Both reply
 * handlers are in the NItem Recv.cs file.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
    public class QA_InitializeItemUpgrade : ICommand
    {
        public string Description { get { return string.Format("Item.CQ_UpgradeItem : {0}", this.itemHandle); } }

        ulong itemHandle;

        public QA_InitializeItemUpgrade(ulong itemHandle)
        {
            this.itemHandle = itemHandle;
        }

        public void Execute()
        {
            // The handler with this code reads the handle back as a ulong, so the written type
            // must stay ulong.
            Writer writer = new Writer(268634150u);
            writer.Write(this.itemHandle);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle)
        {
            QA_InitializeItemUpgrade command = new QA_InitializeItemUpgrade(itemHandle);
            command.Execute();
        }
    }

    public class QA_Unseal : ICommand
    {
        public string Description { get { return string.Format("Item.QA_Unseal : {0}", this.itemHandle); } }

        ulong itemHandle;

        public QA_Unseal(ulong itemHandle)
        {
            this.itemHandle = itemHandle;
        }

        public void Execute()
        {
            // Matches the QA_Unseal reply code; IsSealed is cleared on the client only when that
            // reply arrives.
            Writer writer = new Writer(268634163u);
            writer.Write(this.itemHandle);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle)
        {
            QA_Unseal command = new QA_Unseal(itemHandle);
            command.Execute();
        }
    }
}
