/*
 * Posts the Join.CN_Activate packet no more than once per 10000 channel ticks, and only while a
 * channel exists and the entity state is Run. A cookie set through the static Cookie property is
 * written into the next packet only and then cleared.
 */
using Logic.NProtocol.NState;

namespace Logic.NPerform.NGame.NJoin
{
	public class CN_Activate
	{
		private static ulong lastTick = 0;

		public CN_Activate()
		{
		}

		public static string Cookie
		{
			set
			{
				cookie = value;
			}
		}

		public string Description
		{
			get
			{
				return string.Format("NJoin.CN_Activate", new object[0]);
			}
		}

		private static string cookie = null;

		public static void ClearTick()
		{
			CN_Activate.lastTick = 0uL;
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Join.CN_Activate);

			// Without a cookie, the packet carries only the protocol code.
			if(CN_Activate.cookie != null)
			{
				writer.Write(CN_Activate.cookie);
				CN_Activate.cookie = null;
			}

			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			if (null == Static.Entity.Channel)
			{
				return;
			}
			if (Logic.NProtocol.NState.Static.Run != Static.Entity.State)
			{
				return;
			}
			ulong tick = Static.Entity.Channel.Tick;
			// With lastTick at 20000, ticks below 30000 return early, and tick 30000 sends and
			// becomes the new lastTick; from 0, as at start or after ClearTick, a tick of at least
			// 10000 is needed.
			if (tick < CN_Activate.lastTick + 10000)
			{
				return;
			}
			CN_Activate.lastTick = tick;
			CN_Activate self = new CN_Activate();
			self.Execute();
		}
	}
}
