/*
 * Records the monthly attendance notice on the account. After a successful ack it reads two ints,
 * an isNotice flag, and an expiry time only if the flag is set. Only a notice sets IsShownMonth
 * and raises OnAttendanceNotify.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 출석통보 신호
	/// </summary>
	internal class SN_Attendent : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public SN_Attendent()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_Attendent; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}
				//유저 타입 년월일 회차 여부
				int table1;
				int table2;
				
				bool isNotice;
				System.DateTime expiredTime = new DateTime();
				// The first int read goes into table2 and the second into table1.
				bool flush = reader.Read(out table2);
				flush = reader.Read(out table1);
				flush = reader.Read(out isNotice);
				
				if (isNotice)
				{
					flush = reader.Read(out expiredTime);
				}

				Swift.Infra.Trace.Assert(flush == true);

				// table2 becomes the TimeRecord subType and table1 becomes the month table index.
				Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType = table2;
				Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex = table1;
				// The flag is reset first, so a packet without a notice clears any earlier true
				// value.
				Logic.Static.Entity.Account.Attendent.IsShownMonth = false;

				if (isNotice)
				{
					Logic.Static.Entity.Account.Attendent.IsShownMonth = true;
					Logic.NEvent.Static.GameUser.OnAttendanceNotify(isNotice, expiredTime);
				}
			}
		}
	}
}
