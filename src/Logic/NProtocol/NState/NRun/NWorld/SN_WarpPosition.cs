/*
 * Warps the local user to a position with no place table entry. It opens the world read by index,
 * then builds a new Place flyweight from the packet and raises OnWarp with it.
 */
using Logic.NTable.NFlyweight.NWorld;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_WarpPosition : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_WarpPosition; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out bool direction);
            verify = reader.Read(out int width);
            verify = reader.Read(out ushort terrain);
            verify = reader.Read(out ushort world); Trace.Assert(next == verify);

            World.BinaryFlyweight place_world = World.Static.Instance.BinaryContainer.SearchIndex(world);
            Trace.Assert(null != place_world);

            Logic.Static.Entity.User.Property.World.Open(place_world);

            // The value read as width goes into place.X, while place.Width is fixed at 0.
            // Direction, terrain and the world are copied straight across.
            Place.Flyweight place = new Place.Flyweight();
            place.Direction.SetDefault(direction);
            place.X.SetDefault(width);
            place.Terrain.SetDefault(terrain);
            place.Width.SetDefault(0);
            place.world = place_world;

            GameWorld.OnWarp(place);
        }
    }
}
