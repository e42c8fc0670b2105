/*
 * Sends three material item numbers under the QA_UseJewelTransform code; there is no separate base
 * item, only the three materials.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseJewelTransform : ICommand
	{
		private ulong materialItemNo1;
		private ulong materialItemNo2;
		private ulong materialItemNo3;

		public QA_UseJewelTransform(ulong materialItemNo1, ulong materialItemNo2, ulong materialItemNo3)
		{
			this.materialItemNo1 = materialItemNo1;
			this.materialItemNo2 = materialItemNo2;
			this.materialItemNo3 = materialItemNo3;
		}

		public string Description { get { return string.Format("Item.QA_UseJewelTransform : {0} / {1} / {2}", materialItemNo1, materialItemNo2, materialItemNo3); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseJewelTransform);
			// The three ulongs are written in parameter order, 1, 2, 3; Description lists them in
			// the same order as they appear in the packet.
			writer.Write(materialItemNo1);
			writer.Write(materialItemNo2);
			writer.Write(materialItemNo3);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong materialItemNo1, ulong materialItemNo2, ulong materialItemNo3)
		{
			QA_UseJewelTransform that = new QA_UseJewelTransform(materialItemNo1, materialItemNo2, materialItemNo3);
			that.Execute();
		}
	}
}
