using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 무료 스테미너 응답
	/// </summary>
	internal class QA_UseFreeStamina : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public QA_UseFreeStamina()
		{
		}

		/// <summary>
		/// A failed ack reports only its error code to OnFreeUseStaminaFail.
		/// </summary>
		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_UseFreeStamina; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					Logic.NEvent.Static.GameUser.OnFreeUseStaminaFail(ack.Error);

					return;
				}
		
				// A success reads the refill count, then the bonus count, then the time of use.
				int staminaCountToRefill;
				check = reader.Read(out staminaCountToRefill);

				int bonusStaminaCount;
				check = reader.Read(out bonusStaminaCount);

				System.DateTime usedFreeStaminaTime;
				check = reader.Read(out usedFreeStaminaTime);
				// The time of use is written to the user's TimeRecord before the assert checks the
				// reads, and only the two counts go to OnFreeUseStamina.
				Logic.Static.Entity.User.Property.TimeRecord.UseFreeStaminaTime = usedFreeStaminaTime;
		
				Swift.Infra.Trace.Assert(check == true);
				Logic.NEvent.Static.GameUser.OnFreeUseStamina(staminaCountToRefill, bonusStaminaCount);
			}
		}
	}
}
