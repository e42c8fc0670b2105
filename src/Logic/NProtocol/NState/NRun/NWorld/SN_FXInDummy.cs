/*
 * Finds the agent whose Dummy flyweight index matches the packet's index and passes it to
 * OnFXInDummy.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_FXInDummy : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_FXInDummy; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify = reader.Read(out int index);
            Trace.Assert(next == verify);

            NFeature.IAgent monster = null;
            var enumerator = NFeature.NAgent.Static.Container.GetEnumerator();
            // Agents without a Dummy are skipped. The scan does not stop at a match, so if several
            // agents match, the last one enumerated wins, and if none match, null is passed on.
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                if (pair.Value.Property.Dummy == null) { continue; }
                if (index != pair.Value.Property.Dummy.Flyweight.Index) { continue; }
                monster = pair.Value;
            }

            GameWorld.OnFXInDummy(monster);
        }
    }
}
