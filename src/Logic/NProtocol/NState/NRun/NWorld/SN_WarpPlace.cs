/*
 * Warps the local user to a known place. The index is looked up in the place table, that place's
 * world is opened on the user, and OnWarp receives the table's own place entry.
 */
using Logic.NTable.NFlyweight.NWorld;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_WarpPlace : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_WarpPlace; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out ushort index); Trace.Assert(next == verify);

            NTable.NFlyweight.NWorld.Place.Flyweight place = Place.Static.Instance.Container.SearchIndex(index);
            Trace.Assert(null != place);

            Logic.Static.Entity.User.Property.World.Open(place.World);

            GameWorld.OnWarp(place);
        }
    }
}
