/*
 * Records the new user attendance notice on the account. After a successful ack it reads a table
 * index, a day count and a time, then that many day values, then an isNotice flag and an optional
 * expiry time. It rebuilds the list of received days and stores the largest day as the last index.
 * OnAttendanceNotify is raised only when a notice is present.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 신규유저 출석통보 신호
	/// </summary>
	internal class SN_AttendanceDayAfterDay : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public SN_AttendanceDayAfterDay()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_AttendanceDayAfterDay; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}
				//유저 타입 년월일 회차 여부
				int table1;
				int count;
				bool isNotice;
				System.DateTime endTime = new DateTime();
				System.DateTime expiredTime = new DateTime();
				check = reader.Read(out table1);
				check = reader.Read(out count);
				check = reader.Read(out endTime);
				
				// The list is cleared before it is refilled, so afterwards it holds only the days
				// from this packet.
				Logic.Static.Entity.Account.Attendent.receiveNewUserAttendanceList.Clear();
				int tempIndex = 0;
				for (int i = 0; i < count; i++)
				{
					int dayAfterDay;
					check = reader.Read(out dayAfterDay);
					// tempIndex keeps the largest day read so far: days 1, 3, 2 leave it at 3, and
					// a count of 0 leaves it at 0.
					tempIndex = tempIndex < dayAfterDay ? dayAfterDay : tempIndex;
					Logic.Static.Entity.Account.Attendent.receiveNewUserAttendanceList.Add(dayAfterDay);
				}

				check = reader.Read(out isNotice);
				// The expiry time is present in the packet only when isNotice is true.
				if (isNotice)
				{
					check = reader.Read(out expiredTime);
				}
				
				Swift.Infra.Trace.Assert(check == true);

				Logic.Static.Entity.Account.Attendent.lastNewUserAttendanceIndex = tempIndex;
				Logic.Static.Entity.Account.Attendent.AttendanceNewUserTableIndex = table1;
				Logic.Static.Entity.Account.Attendent.StartAttendanceTime = endTime;
				// IsShownWeek is reset first, so a packet without a notice clears any earlier true
				// value.
				Logic.Static.Entity.Account.Attendent.IsShownWeek = false;

				if (isNotice)
				{
					Logic.Static.Entity.Account.Attendent.IsShownWeek = true;
					Logic.NEvent.Static.GameUser.OnAttendanceNotify(isNotice, expiredTime);
				}
			}
		}
	}
}
