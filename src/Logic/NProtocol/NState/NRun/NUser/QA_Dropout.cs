using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 유저 이탈하기 요청에 대한 응답 처리 프로토콜
	/// </summary>
	internal class QA_Dropout : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public QA_Dropout()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_Dropout; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}
				
				Logic.NEvent.Static.GameUser.OnDropout();
			}
		}
	}
}
