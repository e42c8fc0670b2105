/*
 * Applies a dungeon snapshot. It reads the flyweight index, mode and auto-hunt flag, looks up the
 * flyweight and stores all three on the user's thema dungeon state. It then hands the reader to
 * the serialize event.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_DungeonSerialize : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_DungeonSerialize;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int					index;
			result = reader.Read(out index);

			int					mode;
			result = reader.Read(out mode);

			bool				autoHunt;
			result = reader.Read(out autoHunt);
			Swift.Infra.Trace.Assert(R_OK == result);

			NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight			flyweight		= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(index);
			Swift.Infra.Trace.Assert(null != flyweight);

			// The state is updated before the event fires, so handlers see the new dungeon.
			Logic.Static.Entity.User.ThemaDungeon.Flyweight	= flyweight;
			Logic.Static.Entity.User.ThemaDungeon.ModeIndex	= mode;
			Logic.Static.Entity.User.ThemaDungeon.AutoHunt	= autoHunt;

			// The event receives the reader, which is positioned after the three fixed fields, and
			// reads the rest of the payload from there.
			GameThemaDungeon.OnDungeonSerialize(flyweight, mode, reader);
		}
	}
}
