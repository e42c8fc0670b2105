/*
 * Handles an event count-limit notice. It reads an id, a count and an initial time, and upserts
 * the account's EventCountLimit stock for that id. It then raises OnUpdateEventCountLimit with the
 * id and count.
 */
using System;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;
using NEvent = Logic.NEvent;

namespace Logic.NProtocol.NState.NRun.NOperate
{
	//  =============================================================================
	///<summary>
	/// [SN_EventCountLimit] 이벤트항목 제한처리
	///</summary>
	//  =============================================================================
	class SN_EventCountLimit : IPacket
	{
		//  =========================================================================
		public SN_EventCountLimit()
		{
		}
		//  =========================================================================
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.Operate.SN_EventCountLimit; }
		}
		//  =========================================================================
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool easily = true;	// 쉬운 버전

			bool read;

			int id;
			// Payload order is int id, int count, DateTime initialTime. This notice has no enable
			// time, unlike the plain count-limit notice.
			read = reader.Read(out id);

			int count;
			read = reader.Read(out count);

			DateTime initialTime;
			read = reader.Read(out initialTime);

			Trace.Assert(easily == read);


			NFeature.NProperty.EventCountLimit.Stock info = null;
			Logic.Static.Entity.Account.EventCountLimit.StockTree.TryGetValue(id, out info);

			// A missing id gets a new Stock, which is added to the tree first. The tree holds the
			// same object, so the field writes below reach the stored entry.
			if (null == info)
			{
				info = new NFeature.NProperty.EventCountLimit.Stock();
				Logic.Static.Entity.Account.EventCountLimit.StockTree.Add(id, info);
			}
			// All three fields are overwritten on each notice, so a repeat notice for an id
			// replaces its count and time.
			info.index = id;
			info.count = count;
			info.initialTime = initialTime;

			Logic.NEvent.Static.GameOperate.OnUpdateEventCountLimit(id, count);
		}
		//  =========================================================================
	}
}
