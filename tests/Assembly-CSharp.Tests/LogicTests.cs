/*
 * Tests packet reading of action steps and hot-time bonus sums without a play session. Packet
 * builds a Reader shaped like a server message. MoveDirection and MoveTo each read their fields
 * from it in write order. Dispose returns an instance that the next Create can hand back.
 */
using Logic;
using Logic.NFeature.NProperty.NAction.NBase;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class LogicTests
    {
        // The body of a packet the way the server sends it: the values written after the code.
        private static Reader Packet(System.Action<Writer> body)
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.World.SN_Action);
            body(writer);
            byte[] packet = writer.ToArray();
            // Writer.ToArray yields header plus body. The copy drops the first Header.Size bytes
            // so the Reader sees only the body, and the code travels separately in the Message.
            byte[] bytes = new byte[packet.Length - Header.Size];
            System.Array.Copy(packet, Header.Size, bytes, 0, bytes.Length);
            return new Reader(new Message(writer.Code, bytes));
        }

        [Fact]
        public void MoveStepOfAnActionPacketIsReadInStreamOrder()
        {
            // The values are written in the order MoveDirection reads them: tick, X, speed,
            // direction, look direction.
            Reader reader = Packet(w => { w.Write(5000UL); w.Write(-120); w.Write(300); w.Write(true); w.Write(false); });

            MoveDirection move = MoveDirection.Create(reader);

            Assert.Equal(5000UL, move.FromTick);
            Assert.Equal(-120, move.FromX);
            Assert.Equal(300, move.DirectionSpeed);
            Assert.True(move.Direction);
            Assert.False(move.LookDirection);
            // IsFutureTick is true for a tick before FromTick: 4999 gives true, while the equal
            // 5000 gives false.
            Assert.True(move.IsFutureTick(4999));
            Assert.False(move.IsFutureTick(5000));
            move.Dispose();
        }

        [Fact]
        public void PooledStepComesBackWithOnlyTheNewPacketsValues()
        {
            MoveTo first = MoveTo.Create(Packet(w => { w.Write(10UL); w.Write(1); w.Write(20UL); w.Write(2); w.Write(true); }));
            first.Dispose();

            MoveTo second = MoveTo.Create(Packet(w => { w.Write(30UL); w.Write(3); w.Write(40UL); w.Write(4); w.Write(false); }));

            // Assert.Same shows the disposed step comes back from the pool. Each value asserted
            // afterwards (30, 4, false) comes from the second packet, so nothing keeps the first
            // packet's 10, 2 or true.
            Assert.Same(first, second);
            Assert.Equal(30UL, second.FromTick);
            Assert.Equal(4, second.ToX);
            Assert.False(second.Direction);
            second.Dispose();
        }

        [Fact]
        public void RepeatedHotTimeBonusAddsIntoOneOptionSlot()
        {
            var hotTime = new HotTime();

            hotTime.InsertValue(HotTimeType.Type.Option_Permill_Add_SpeedPermill, 5);
            hotTime.InsertValue(HotTimeType.Type.Option_Permill_Add_SpeedPermill, 3);

            // Both inserts share one type, so they sum into a single PermillList entry: 5 + 3 = 8,
            // at option index 14. ValueTree keeps the same total.
            Assert.Single(hotTime.Option.PermillList);
            Assert.Equal(14, hotTime.Option.PermillList[0].Index);
            Assert.Equal(8, hotTime.Option.PermillList[0].Value.Value);
            Assert.Equal(8, hotTime.ValueTree[HotTimeType.Type.Option_Permill_Add_SpeedPermill].value);
        }
    }
}
