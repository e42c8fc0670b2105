/*
 * Writes one slot index into a packet tagged with the Item.QA_UninstallPetEquipItem protocol code
 * and posts it on the shared Static.Entity.Channel. Send wraps construction and Execute into a
 * single call, and each Execute builds a fresh writer.
 */
namespace Logic.NPerform.NGame.NItem
{
    public class QA_UninstallPetEquipItem : ICommand
    {
        private byte slotIndex;

        public QA_UninstallPetEquipItem(byte slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("Item.QA_UninstallPetEquipItem : {0}", this.slotIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UninstallPetEquipItem);
            // The slot goes out as a single byte, so only slots 0 to 255 can be addressed.
            writer.Write(this.slotIndex);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex)
        {
            QA_UninstallPetEquipItem self = new QA_UninstallPetEquipItem(slotIndex);
            self.Execute();
        }
    }
}
