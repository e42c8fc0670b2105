using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 펫 버프 피버버프 등록 요청에 대한 응답 처리 프로토콜
	/// </summary>
	internal class QA_PetFeverRegist : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public QA_PetFeverRegist()
		{
		}

		/// <summary>
		/// After a successful ack, one bool is read and stored as the PetDeck's EnableFeverBuff.
		/// </summary>
		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_PetFeverRegist; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				bool isUseFever;
				check = reader.Read(out isUseFever);
		
				Swift.Infra.Trace.Assert(check == true);

				Logic.Static.Entity.User.PetDeck.EnableFeverBuff = isUseFever;
		
				// Listeners are told only after the flag is stored, so they read the new
				// EnableFeverBuff value; a failed ack leaves the flag as it was.
				Logic.NEvent.Static.GameUser.OnSetPetDeckFeverBuff(isUseFever);
			}
		}
	}
}
