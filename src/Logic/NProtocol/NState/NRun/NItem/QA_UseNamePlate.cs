/*
 * Handles the reply to a name plate use. On success it reads a ushort name tag table index,
 * resolves it to a NameTag flyweight, assigns that to the player's NameTag property and raises the
 * event with it. On failure nothing happens.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseNamePlate : IPacket
    {
        public QA_UseNamePlate() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseNamePlate; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                System.UInt16 tableKeyValues;
                if_bool_out = reader.Read(out tableKeyValues);
                Trace.Assert(if_true == if_bool_out);

                // The packet carries only a table index, and the name tag data itself comes from
                // the local table. A missing row trips the assert below.
                Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight flyweight =
                    Logic.NTable.NFlyweight.NAgent.NameTag.Static.Instance.Container.SearchIndex(tableKeyValues);
                Trace.Assert(null != flyweight);

                // The player's tag is updated before the event, so listeners read the new value.
                Logic.Static.Entity.User.Property.Player.NameTag = flyweight;

                Logic.NEvent.Static.GameItem.OnUseNamePlate(flyweight);
            }
        }
    }
}
