/*
 * Ignores the packet body, resets the user's DevOptionStock and then calls Battler.OnChanged, the
 * same notification that SN_DevOptionAdd issues.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_DevOptionClear : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_DevOptionClear; } }

		public void Execute(Reader reader)
		{
            NFeature.User user = Logic.Static.Entity.User;
            user.Property.Actor.DevOptionStock.Clear();
            Logic.Static.Entity.User.Property.Battler.OnChanged();
       }
	}
}
