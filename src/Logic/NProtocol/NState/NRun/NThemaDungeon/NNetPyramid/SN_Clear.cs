/*
 * Reads a pyramid clear result: nine ints in a fixed order, from consume count through rank and
 * family points to exp and money. It passes them unchanged to the clear event and stores none of
 * them.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_Clear : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_NetPyramidClear;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int consumeCount;
			result = reader.Read(out consumeCount);

			int grade;
			result = reader.Read(out grade);

			int expPoint;
			result = reader.Read(out expPoint);

			int point;
			result = reader.Read(out point);

			int rankingPoint;
			result = reader.Read(out rankingPoint);

			int familyPoint;
			result = reader.Read(out familyPoint);

			int rankingFamilyPoint;
			result = reader.Read(out rankingFamilyPoint);

			int exp;
			result = reader.Read(out exp);

			int money;
			result = reader.Read(out money);

			Swift.Infra.Trace.Assert(R_OK == result);

			// The argument order mirrors the read order. Adding a field means inserting its Read
			// at the matching wire position and the value in the same slot here.
			GameThemaDungeon.OnNetPyramidClear(consumeCount, grade, expPoint, point, rankingPoint, familyPoint, rankingFamilyPoint, exp, money);

		}
	}
}
