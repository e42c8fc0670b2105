using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 설정값 변경 프로토콜
	/// </summary>
	internal class QA_SetupCharacter : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public QA_SetupCharacter()
		{
		}

		/// <summary>
		/// After a successful ack, a setup flag is read as an int, followed by its bool value.
		/// </summary>
		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_SetupCharacter; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				int eSetupFlag;
				check = reader.Read(out eSetupFlag);
				Swift.Infra.Trace.Assert(check == true);

				bool value;
				check = reader.Read(out value);
				Swift.Infra.Trace.Assert(check == true);

				// The pair is inserted into the user's Setup before listeners hear of it, and the
				// assert expects Insert to report true.
				bool result = Logic.Static.Entity.User.Setup.Insert(eSetupFlag, value);
				Swift.Infra.Trace.Assert(result == true);

				// The int is cast to EFlag without a range check, so a flag number with no enum
				// member reaches listeners as an undefined enum value.
				Logic.NEvent.Static.GameUser.OnSetupCharacter((NFeature.NProperty.Setup.EFlag.Enum)eSetupFlag, value);
			}
		}
	}
}
