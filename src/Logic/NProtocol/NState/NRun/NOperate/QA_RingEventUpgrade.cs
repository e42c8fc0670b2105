/*
 * Handles the ring-event upgrade reply. On success it reads the item's instance number, its new
 * level and the ring event state, and applies the level and state to the ring event. It locates
 * the item among worn slots or in the bag and switches its upgrade and cost flyweights to the new
 * level. It then refreshes battle stats if the item is worn and raises OnUpgradeItem with the old
 * flyweight.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;

namespace Logic.NProtocol.NState.NRun.NOperate
{
	//  =============================================================================
	///<summary>
	/// [QA_RingEventUpgrade]
	///</summary>
	//  =============================================================================
	class QA_RingEventUpgrade : IPacket
	{
		//  =========================================================================
		public QA_RingEventUpgrade()
		{
		}
		//  =========================================================================
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Operate.QA_RingEventUpgrade; }
		}
		//  =========================================================================
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}

				bool read;

				ulong instanceNo;
				// Payload order is ulong instanceNo, int itemResultLevel, int resultState.
				read = reader.Read(out instanceNo);

				int itemResultLevel;
				read = reader.Read(out itemResultLevel);

				int resultState;
				read = reader.Read(out resultState);

				NGameProcess.NField.NFunction.RingEvent.SetEventItemLevel(itemResultLevel);
				NGameProcess.NField.NFunction.RingEvent.SetRingEventState((NGameProcess.NField.NFunction.RingEvent.RingEventState)resultState);

				// A state of 0 restarts the accumulated login tracking and sets its time to the
				// current local server time plus DevRingEventDays days.
				if (resultState == 0)
				{
					NGameProcess.NField.NFunction.RingEvent.ResetAccumulatedtLoginSecond();
					NGameProcess.NField.NFunction.RingEvent.SetAccumulatedtLoginTime(Swift.Infra.Clock.Static.ServerTime.LocalTime().AddDays(Logic.Static.Entity.Account.AccountLimiter.DevRingEventDays));
				}

				NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent.Ring.PlayUpgradeEffect();
				NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent.Ring.SetRingDesc();

				Logic.NFeature.Item item = null;
				bool wearItem = false;
				NFeature.NProperty.Suit.Slot slot;
				// Worn slots are searched first; wearItem records whether the item was found
				// there, which later decides whether battle stats are refreshed.
				if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(instanceNo, out slot))
				{
					wearItem = true;
					item = slot.Item;
				}

				// The bag is searched only when no worn slot held the item.
				if (item == null)
				{
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(instanceNo, out item);
				}

				Swift.Infra.Trace.Assert(null != item);

				// The old flyweight is kept so the log line and OnUpgradeItem can report the level
				// before the change.
				NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight oldflyweight = item.Equip.DefaultFlyweight;

				// 승급 테이블로 변경
				NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight resultFlyweight;
				if (!item.Equip.Flyweight.DefaultTree.TryGetValue(itemResultLevel, out resultFlyweight))
				{
					Swift.Infra.Trace.Assert(false);
				}

				// Count is set to the new level, and the default and cost flyweights are both
				// taken from their trees keyed by that same level.
				item.Equip.Count = itemResultLevel;
				item.Equip.DefaultFlyweight = resultFlyweight;


				// Cost 테이블도 설정
				NTable.NFlyweight.NUpgrade.Cost.Flyweight cost;
				if(!item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(itemResultLevel, out cost))
				{
					Swift.Infra.Trace.Assert(false);
				}
				item.Equip.CostFlyweight = cost;

				Swift.Infra.Trace.Write(string.Format("[Upgrade result] itemNo : {0}   Code: {1}  result : lv{2} -> lv{3}", item.Base.ItemNo, item.Base.Flyweight.Code, oldflyweight.Level, resultFlyweight.Level));

				// 강화된 아이템이 현재 캐릭터에 착용되어 있다면 스탯 정보를 갱신해줘야 한다.
				if (wearItem)
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged();
				}

				// 인벤토리 아이템 슬롯 리프레쉬

				Logic.NEvent.Static.GameItem.OnUpgradeItem(item, oldflyweight);


			}
		}
		//  =========================================================================
	}
}
