/*
 * Reads a banner type byte and a 16-bit index, then shows a banner by type. Tapjoy banners are
 * looked up in the banner table and passed whole, toy banners pass only the index, and any other
 * type is ignored.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_ShowBanner : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_ShowBanner; } }

		public SN_ShowBanner() 
		{
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			byte bannerType;
			read = reader.Read(out bannerType);
			UInt16 bannerIndex;
			read = reader.Read(out bannerIndex);
			// Only the index read is tested; on failure a trace failure is raised and nothing is
			// shown.
			if (!read)
			{
				Swift.Infra.Trace.Fail("SN_ShowBanner Readfail");
				return;
			}

			switch ((Logic.NFeature.Package.Reward.ESubType)bannerType)
			{
				case Logic.NFeature.Package.Reward.ESubType.TJBanner:
				{
					Logic.NTable.NBanner.Tapjoy tapjoyBanner;
					// An index missing from the table raises a trace failure and returns without
					// any banner event.
					if (false == Logic.NTable.NBanner.Static.Instance.Container.TryGetValue(bannerIndex, out tapjoyBanner))
					{
						Swift.Infra.Trace.Fail("SN_ShowBanner Wrong TapjoyIndex");
						return;
					}
					Logic.NEvent.Static.GameJoin.OnShowTapjoyBanner(tapjoyBanner);
					break;
				}
				case Logic.NFeature.Package.Reward.ESubType.ToyBanner:
				{
					Logic.NEvent.Static.GameJoin.OnShowToyBanner(bannerIndex);
					break;
				}
				default:
					return;
				}
		}
	}
}
