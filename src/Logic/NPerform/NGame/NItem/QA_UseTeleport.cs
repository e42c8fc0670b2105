/*
 * Sends the Item.QA_UseTeleport request: a 64-bit item handle followed by two 16-bit values,
 * worldIndex then dummyIndex, posted on the shared entity channel. The two Send overloads differ
 * only in whether dummyIndex is supplied.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseTeleport : ICommand
    {
        private ulong itemHandle;

        private ushort worldIndex;

        private ushort dummyIndex;

        public QA_UseTeleport(ulong itemHandle, ushort worldIndex, ushort dummyIndex)
        {
            this.itemHandle = itemHandle;
            this.worldIndex = worldIndex;
            this.dummyIndex = dummyIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UseTeleport : {0} / {1} / {2}", this.itemHandle, this.worldIndex, this.dummyIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseTeleport);
            // Fields go out as handle, world, dummy with no tags; changing this order changes
            // where each value lands in the packet.
            writer.Write(this.itemHandle);
            writer.Write(this.worldIndex);
            writer.Write(this.dummyIndex);
            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Sets dummyIndex to 0, so Send(h, 5) posts the same packet as Send(h, 5, 0).
        /// </summary>
        public static void Send(ulong itemHandle, ushort worldIndex)
        {
            QA_UseTeleport self = new QA_UseTeleport(itemHandle, worldIndex, 0);
            self.Execute();
        }

        public static void Send(ulong itemHandle, ushort worldIndex, ushort dummyIndex)
        {
            QA_UseTeleport self = new QA_UseTeleport(itemHandle, worldIndex, dummyIndex);
            self.Execute();
        }
    }
}
