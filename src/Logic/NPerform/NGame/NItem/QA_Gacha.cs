/*
 * Sends a gacha request under the QA_Gacha code: a shop index, a ushort gacha value and two flags,
 * posted on the channel by Execute.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_Gacha : ICommand
	{
		private int shopIndex;
		private ushort gacha;
		private bool isOnetime;
		private bool isFree;

		public QA_Gacha(int shopIndex, ushort gacha, bool isOnetime, bool isFree)
		{
			this.shopIndex = shopIndex;
			this.gacha = gacha;
			this.isOnetime = isOnetime;
			this.isFree = isFree;
		}

		public string Description { get { return string.Format("Item.QA_Gacha : {0} / {1} / {2} / {3}", shopIndex, gacha, isOnetime, isFree); } }

		public void Execute()
		{
			// Fields go out as int, ushort, bool, bool in that order; the two bools are easy to
			// swap without any compile error.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_Gacha);
			writer.Write(shopIndex);
			writer.Write(gacha);
			writer.Write(isOnetime);
			writer.Write(isFree);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(int shopIndex, ushort gacha, bool isOnetime, bool isFree)
		{
			QA_Gacha that = new QA_Gacha(shopIndex, gacha, isOnetime, isFree);
			that.Execute();
		}
	}
}
