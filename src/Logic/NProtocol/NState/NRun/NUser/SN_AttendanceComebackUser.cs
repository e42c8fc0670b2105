/*
 * Records the comeback user attendance notice on the account. After a successful ack it reads two
 * ints and a time, then an isNotice flag that decides whether an expiry time follows. The values
 * are written to the account's TimeRecord and Attendent entries. Only when a notice is present is
 * OnAttendanceNotify raised with the expiry time.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 복귀유저 출석통보 신호
	/// </summary>
	internal class SN_AttendanceComebackUser : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public SN_AttendanceComebackUser()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_AttendanceComebackUser; } }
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
				int table2;
				System.DateTime endTime = new DateTime();
				check = reader.Read(out table1);
				check = reader.Read(out table2);
				check = reader.Read(out endTime);

				bool isNotice;
				System.DateTime expiredTime = new DateTime();
				check = reader.Read(out isNotice);
				// expiredTime is read only when isNotice is true; otherwise it keeps its default
				// DateTime value.
				if(isNotice)
				{
					check = reader.Read(out expiredTime);
				}

				Swift.Infra.Trace.Assert(check == true);
		
				// table1 becomes the TimeRecord subType and table2 the comeback table index; the
				// DateTime that was read is stored as StartComebackUserTime.
				Logic.Static.Entity.Account.TimeRecord.AttendanceComebackUser.subType = table1;
				Logic.Static.Entity.Account.Attendent.AttendanceComebackUserTableIndex = table2;
				Logic.Static.Entity.Account.Attendent.StartComebackUserTime = endTime;
				// The shown flag is reset first, so a packet without a notice clears any earlier
				// true value.
				Logic.Static.Entity.Account.Attendent.IsShowComebackUser = false;

				if (isNotice)
				{
					Logic.Static.Entity.Account.Attendent.IsShowComebackUser = true;
					Logic.NEvent.Static.GameUser.OnAttendanceNotify(isNotice, expiredTime);
				}
			}
		}
	}
}
