/*
 * Handles the MP auto potion setting reply. After a successful ack it reads an AutoPotion table
 * index and looks up its flyweight. It stores that flyweight on the player as the MP auto potion,
 * then raises OnMpPotionUseRate with the same flyweight.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_MpPotionUseRate : IPacket
	{
		public QA_MpPotionUseRate()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_MpPotionUseRate; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				ushort indexValue;
				check = reader.Read(out indexValue);

				Swift.Infra.Trace.Assert(check == true);

				NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight = NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.SearchIndex(indexValue);
				Swift.Infra.Trace.Assert(null != flyweight);

				Logic.Static.Entity.User.Property.Player.SetMpAutoPotionFlyweight(flyweight);
				Logic.NEvent.Static.GameUser.OnMpPotionUseRate(flyweight);
			}
		}
	}
}
