/*
 * Refreshes one guild member's character view. It reads the character number, looks the guilder up
 * in the current guild and replaces its view data with a CharacterView parsed from the rest of the
 * packet. No event is raised.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_GuilderChange : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_GuilderChange; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.UInt64 charNo);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NFeature.Guild.Guilder _guilder = null;
            Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.TryGetValue(charNo, out _guilder);

            Swift.Infra.Trace.Assert(false == (null == _guilder));
            _guilder.viewData = new Logic.NFeature.Guild.CharacterView(reader);
        }
    }
}
