/*
 * Records the new semester attendance notice on the account. After a successful ack it reads a
 * table index, an isNotice flag, and an expiry time only if the flag is set. It stores the index
 * as the TimeRecord subType, and only a notice sets IsShowNewSemester and raises
 * OnAttendanceNotify.
 */
using System;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// 기대출석 통보 신호
	/// </summary>
	internal class SN_AttendanceNewSemester : IPacket
	{
		/// <summary>
		/// 패킷 생성자
		/// </summary>
		public SN_AttendanceNewSemester()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.SN_AttendanceNewSemester; } }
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
				bool isNotice;
				System.DateTime expiredTime = new DateTime();
				bool check = reader.Read(out table1);
				check = reader.Read(out isNotice);
				if (isNotice)
				{
					check = reader.Read(out expiredTime);
				}
				// check holds only the result of the last read, and a false value returns before
				// any account state is written.
				if (!check)
					return;
				
				Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester.subType = table1;
				// The flag is reset first, so a packet without a notice clears any earlier true
				// value.
				Logic.Static.Entity.Account.Attendent.IsShowNewSemester = false;

				if (isNotice)
				{
					Logic.Static.Entity.Account.Attendent.IsShowNewSemester = true;
					Logic.NEvent.Static.GameUser.OnAttendanceNotify(isNotice, expiredTime);
				}
			}
		}
	}
}
