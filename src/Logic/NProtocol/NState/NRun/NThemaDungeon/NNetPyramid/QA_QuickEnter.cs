/*
 * Handles the server's reply to a pyramid quick-enter request. It first clears the pending-enter
 * flag and then checks the ack. When the server reports idle, control passes to the away-pending
 * flow. Otherwise it reads the dungeon setup, stores the flyweight and mode on the user's thema
 * dungeon state, and opens the wait room with the remaining values.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class QA_QuickEnter : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_NetPyramidQuickEnter;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			// Cleared before the ack is checked, so a failed reply also releases the pending-enter
			// flag.
			Logic.Static.Entity.User.ThemaDungeon.enterSend = false;
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}


				bool									result;
				bool									idle;
				result = reader.Read(out idle);

				// On idle none of the setup fields are read, and the away callback is left as it
				// was.
				if(true == idle)
				{
					GameJoin.OnAwayPending();
				}
				else
				{
					Logic.Static.Entity.GameServer.AwayCallback = null;

					// The read order is fixed by the wire layout: flyweight index, mode, created
					// tick, difficulty, capability flag.
					int									flyweightIndex;
					result = reader.Read(out flyweightIndex);

					int									modeIndex;
					result = reader.Read(out modeIndex);

					ulong								createdTick;
					result = reader.Read(out createdTick);

					int									difficulty;
					result = reader.Read(out difficulty);

					bool								isCapable;
					result = reader.Read(out isCapable);

					Swift.Infra.Trace.Assert(R_OK == result);

					NFeature.NProperty.ThemaDungeon				themaDungeon			= Logic.Static.Entity.User.ThemaDungeon;

						themaDungeon.Flyweight				= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
						themaDungeon.ModeIndex				= modeIndex;

						GameThemaDungeon.OnWaitRoomOpen(false, createdTick, difficulty, isCapable);
				}
			}
		}
	}
}
