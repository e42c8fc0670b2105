/*
 * Applies a server stamina notice with no status prefix. It reads a hungry flag, the maximum
 * expanded stamina and the current stamina, then sets both on the account, stamped with the
 * current server tick.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SN_AutoHuntPotion : IPacket
	{
		public SN_AutoHuntPotion() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_AutoHuntPotion; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			var deserializeReturn = false;
			bool isHungry;
			int maxExpandStamina;
			int stamina;
			deserializeReturn = reader.Read(out isHungry);
			deserializeReturn = reader.Read(out maxExpandStamina);
			deserializeReturn = reader.Read(out stamina);
			Swift.Infra.Trace.Assert(OK == deserializeReturn);
			// Expanded stamina is set before current stamina, and both calls pass the same hungry
			// flag and tick.
			Logic.Static.Entity.Account.SetExpandStamina(isHungry, maxExpandStamina, Logic.Static.Entity.ServerTick);
			Logic.Static.Entity.Account.SetStamina(isHungry, stamina, Logic.Static.Entity.ServerTick);
		}
	}
}
