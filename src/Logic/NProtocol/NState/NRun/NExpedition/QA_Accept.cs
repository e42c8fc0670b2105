/*
 * Handles the server's answer when the user accepts an expedition invitation or return. A failed
 * ack asks the server to sync the user's current world and stops there. On success it reads a
 * dungeon flag. Only when that flag is false does it read the wait-room payload, store mode,
 * channel and revive state on the user's expedition, and open the wait room.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_Accept : IPacket
	{
		public QA_Accept()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대(원정대장) 초대(복귀) 비동기
				return NCode.Game.Expedition.QA_Accept;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				// success
				if (false == ack.Success)
				{
					// sync
					NPerform.NGame.NWorld.CN_Sync.Send(Logic.Static.Entity.User.Property.World.Flyweight.Index);
					return;
				}
				bool r, dungeon;
				// is dungeon
				r = reader.Read(out dungeon); Swift.Infra.Trace.Assert(read == r);
				// The fields below exist only in the non-dungeon case. They must be read in the
				// same order the server writes them after the flag. A true flag ends the handler
				// with nothing else read.
				if (false == dungeon)
				{
					// 나가기 예약해제
					Logic.Static.Entity.GameServer.AwayCallback = null;
					// leader
					bool leader;
					r = reader.Read(out leader);
					ulong charNo;
					r = reader.Read(out charNo);
					int mode;
					r = reader.Read(out mode);
					int channel;
					r = reader.Read(out channel);
					int totalCount;
					r = reader.Read(out totalCount);
					bool reviveUsed;
					r = reader.Read(out reviveUsed);
					int reviveCount;
					r = reader.Read(out reviveCount);
					Swift.Infra.Trace.Assert(read == r);
					// 원정 주인공 보기
					NFeature.User user = Logic.Static.Entity.User;
					// 플레이 중인 원정대 정보
					user.Expedition.PlayingExpeditionFlyIndex = mode;
					// 원정대 분위기
					user.Expedition.ModeIndex = channel;
					// 부활 아이템 사용 여부
					user.Expedition.ReviveLimit.Use = reviveUsed;
					// 부활 남은 횟수 갱신
					user.Expedition.ReviveLimit.RemainCount = reviveCount;
					// 성공
					Logic.NEvent.Static.GameExpedition.OnWaitRoomOpen(false == leader, charNo, totalCount);
				}
			}
		}
	}
}
