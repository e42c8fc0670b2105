/*
 * Handles the reply to removing a pet's equipped item. On success it reads a byte deck index,
 * finds that pet deck slot, clears the pet's equipment, refreshes battler stats and raises the
 * uninstall event with the index. On failure nothing happens.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UninstallPetEquipItem : IPacket
    {
        public QA_UninstallPetEquipItem() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UninstallPetEquipItem; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }
                byte index;

                if_bool_out = reader.Read(out index);
                Trace.Assert(if_true == if_bool_out);

                // The deck is initialised to null so a failed TryGetValue leaves it null and the
                // assert below fires before the dereference.
                Logic.NFeature.NProperty.PetDeck.Slot deck = null;
                Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(index, out deck);
                Trace.Assert(false == (null == deck));

                deck.item.Pet.ClearEquipItem();
                // The stats refresh runs on every successful uninstall, unlike the item handlers
                // that gate it on an equipped flag.
                Logic.Static.Entity.User.Property.Battler.OnChanged(); 
                Logic.NEvent.Static.GameItem.OnUninstallPetEquipItem(index); 
            }
        }
    }
}
