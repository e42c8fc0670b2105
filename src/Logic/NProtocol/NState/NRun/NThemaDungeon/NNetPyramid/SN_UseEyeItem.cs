/*
 * Handles an eye-item use notice. It reads four fixed fields, lets the pyramid state deserialize
 * its eye-item data from the rest of the packet, then looks up the item flyweight and raises the
 * use event with that flyweight and the remaining time.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_UseEyeItem : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_UseEyeItem;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool result;
            int charNo;
            result = reader.Read(out charNo);
            int option;
            result = reader.Read(out option);
            int flyweightIndex;
			result = reader.Read(out flyweightIndex);

            uint remainTime;
            result = reader.Read(out remainTime);

            // Must run after the four fixed reads, because it continues from the reader's current
            // position.
            Logic.Static.Entity.User.ThemaDungeon.NetPyramid.EyeItemDeserialize(reader);
            NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight flyweight = NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Static.Instance.Container.SearchIndex(flyweightIndex);
            Swift.Infra.Trace.Assert(null != flyweight);

            GameThemaDungeon.OnNetPyramidUseEyeItem(flyweight, remainTime);
		}
	}
}
