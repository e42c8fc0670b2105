/*
 * Handles the monthly package status reply. After a successful ack, deserialize reads a package
 * sort and an existence flag. If a record is present, it reads the time and sub type and stores
 * them in the account's time-record slot for that sort. Otherwise it resets that slot. Only when a
 * record was stored does Execute raise the open event matching the sort: monthly charge, or either
 * monthly battle package.
 */
using System;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;
using static Logic.NFeature.NProperty.TimeRecordAccount;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_ReadMonthlyCharge] 이벤트 정보 체크
    ///</summary>
    //  =============================================================================
    class QA_ReadMonthlyCharge : IPacket
    {
        //  =========================================================================
        public QA_ReadMonthlyCharge()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadMonthlyCharge; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {                
                if (false == ack.Success)
                    return;

                // The sort is filled by deserialize and used only when it returns true.
                NTable.NDynamic.EventPackage.ESort eSort;

				// 서버에서 판매중지하면 시간이 insert되지 않아 클라에서 카드를 받을 수 있는 문제 해결
				if (deserialize(reader, out eSort))
				{
					// Sorts other than the three monthly ones raise no event, although their
					// record was read.
					switch (eSort)
					{
						case NTable.NDynamic.EventPackage.ESort.MonthlyChargePackage:
							Logic.NEvent.Static.GameOperate.OnMonthlyChargeOpen();
							break;
						case NTable.NDynamic.EventPackage.ESort.MonthlyBattle1:
						case NTable.NDynamic.EventPackage.ESort.MonthlyBattle2:
							Logic.NEvent.Static.GameOperate.OnMonthlyBattleOpen();
							break;
						default:
							break;
					}
				}
            }
        }
		//  =========================================================================
		private bool deserialize(Swift.Infra.IO.AReader reader, out NTable.NDynamic.EventPackage.ESort sort)
		{
			// The sort travels as a ushort and is cast directly to ESort, so a value with no named
			// member falls through the switches below untouched.
			ushort type = 0;
			bool read = reader.Read(out type);
			sort = (NTable.NDynamic.EventPackage.ESort)type;
			Swift.Infra.Trace.Assert(read);

			// 시간 정보 존재 여부
			int exist = 0;
			// The existence flag is an int, and only the exact value 1 counts as present; 0, 2 or
			// any other value takes the reset path.
			read = reader.Read(out exist);
			Swift.Infra.Trace.Assert(read);

			// For example, a MonthlyBattle1 sort with exist 1 stores a new Stock in
			// BuyMonthlyBattle1 and returns true, so Execute fires OnMonthlyBattleOpen.
			if (exist == 1)
			{
				DateTime dateTime;
				reader.Read(out dateTime);

				int subType;
				reader.Read(out subType);

				Stock stock = new Stock();
				stock.dateTime = dateTime;
				stock.subType = subType;

				// A fresh Stock object is built for each reply and assigned into the slot.
				setTimeRecord(sort, stock);

				return true;
			}
			else
			{
				// With no record, the slot is reset through TimeRecord.Init and false is returned,
				// so no open event follows.
				initTimeRecord(sort);
			}

			return false;
		}


		//  =========================================================================
		private static void initTimeRecord(NTable.NDynamic.EventPackage.ESort sort)
		{
			// Maps each monthly sort to its TimeRecordAccount.EType; any other sort leaves the
			// time record unchanged.
			switch (sort)
			{
				case NTable.NDynamic.EventPackage.ESort.MonthlyChargePackage:
					Logic.Static.Entity.Account.TimeRecord.Init(EType.buyMonthlyCharge);
					break;
				case NTable.NDynamic.EventPackage.ESort.MonthlyBattle1:
					Logic.Static.Entity.Account.TimeRecord.Init(EType.buyMonthlyBattle1);
					break;
				case NTable.NDynamic.EventPackage.ESort.MonthlyBattle2:
					Logic.Static.Entity.Account.TimeRecord.Init(EType.buyMonthlyBattle2);
					break;
			}
		}

		//  =========================================================================
		private static void setTimeRecord(NTable.NDynamic.EventPackage.ESort sort, Stock stock)
		{
			// Same mapping as initTimeRecord, but it assigns the stock to the BuyMonthly property
			// for that sort instead of resetting it.
			switch (sort)
			{
				case NTable.NDynamic.EventPackage.ESort.MonthlyChargePackage:
					Logic.Static.Entity.Account.TimeRecord.BuyMonthlyCharge = stock;
					break;
				case NTable.NDynamic.EventPackage.ESort.MonthlyBattle1:
					Logic.Static.Entity.Account.TimeRecord.BuyMonthlyBattle1 = stock;
					break;
				case NTable.NDynamic.EventPackage.ESort.MonthlyBattle2:
					Logic.Static.Entity.Account.TimeRecord.BuyMonthlyBattle2 = stock;
					break;
			}
		}

    }
}
