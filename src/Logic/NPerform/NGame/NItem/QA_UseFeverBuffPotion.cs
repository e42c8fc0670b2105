/*
 * Sends the Item.QA_UseFeverBuffPotion request, whose payload is a single 64-bit item handle,
 * through Static.Entity.Channel. Execute creates a new writer on every call, so one instance can
 * be executed again and each run posts an identical packet.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseFeverBuffPotion : ICommand
    {
        private ulong itemHandle;

        public QA_UseFeverBuffPotion(ulong itemHandle)
        {
            this.itemHandle = itemHandle;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseFeverBuffPotion : {0} ", this.itemHandle);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseFeverBuffPotion);
            writer.Write(this.itemHandle);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemHandle)
        {
            QA_UseFeverBuffPotion self = new QA_UseFeverBuffPotion(itemHandle);
            self.Execute();
        }
    }
}
