/*
 * Sends the Item.QA_UseRandomBox request carrying one 64-bit item handle over the shared entity
 * channel. Unlike the other item commands here, it is internal and does not implement ICommand, so
 * it cannot be passed where an ICommand is expected.
 */
namespace Logic.NPerform.NGame.NItem
{
    internal class QA_UseRandomBox
    {
        private ulong itemHandle;

        public QA_UseRandomBox(ulong itemHandle)
        {
            this.itemHandle = itemHandle;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseRandomBox : 1/{0}", this.itemHandle);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseRandomBox);
            writer.Write(this.itemHandle);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle)
        {
            QA_UseRandomBox self = new QA_UseRandomBox(itemHandle);
            self.Execute();
        }
    }
}
