/*
 * Handles the reply to accepting a thema dungeon invitation. A failed ack still raises the accept
 * event and sends a world sync carrying the current world flyweight index. On success an idle flag
 * is read. When that flag is false, the away callback is dropped, six fields are read, flyweight
 * and mode are stored, and the wait room opens before the accept event fires.
 */
using System;
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class QA_Accept : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_Accept;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					GameThemaDungeon.OnAccept();
                    NPerform.NGame.NWorld.CN_Sync.Send(Logic.Static.Entity.User.Property.World.Flyweight.Index);
					return;
				}


				bool									result;
				bool									idle;
				result = reader.Read(out idle);
				Swift.Infra.Trace.Assert(R_OK == result);

				// When idle is true, nothing further is read or raised after the assert.
				if(false == idle)
				{
                    Logic.Static.Entity.GameServer.AwayCallback = null;


                    bool									isCapable; // 수락을 해도 조건이 맞지 않아서 크레이터 대기방으로 가지 못하는 경우
                    result = reader.Read(out isCapable);

					// Wire order here differs from quick enter: capability flag first, then
					// created tick, flyweight index, mode, difficulty and forcedLeave.
					ulong								createdTick;
					result = reader.Read(out createdTick);

					int										flyweightIndex;
					result = reader.Read(out flyweightIndex);

					int										modeIndex;
					result = reader.Read(out modeIndex);

					int										difficulty;
					result = reader.Read(out difficulty);

					bool								forcedLeave;
					result = reader.Read(out forcedLeave);


					Swift.Infra.Trace.Assert(R_OK == result);


					NFeature.NProperty.ThemaDungeon		themaDungeon			= Logic.Static.Entity.User.ThemaDungeon;

						themaDungeon.Flyweight				= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
						themaDungeon.ModeIndex				= modeIndex;

						// The capability flag is negated into the first argument, so an incapable
						// player opens with true. forcedLeave goes in the slot where quick enter
						// passes its capability flag.
						GameThemaDungeon.OnWaitRoomOpen(!isCapable, createdTick, difficulty, forcedLeave);
						GameThemaDungeon.OnAccept();
                }

			}
		}
	}
}
