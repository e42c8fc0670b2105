/*
 * Handles the party leader follow reply. A failed ack sends a world sync for the user's current
 * world index. A success only shows the system message keyed PartyMoveLeader_Complete, and nothing
 * beyond the ack is read.
 */
using System;
using System.Linq;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 파티 리더 따라가기 요청에 대한 응답 처리 프로토콜
	/// </summary>
	internal class QA_PartyLeaderFollow : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public QA_PartyLeaderFollow()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PartyLeaderFollow; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					NPerform.NGame.NWorld.CN_Sync.Send(Logic.Static.Entity.User.Property.World.Flyweight.Index);
					return;
				}
		
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("PartyMoveLeader_Complete");
			}
		}
	}
}
