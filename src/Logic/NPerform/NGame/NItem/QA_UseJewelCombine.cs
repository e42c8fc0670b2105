/*
 * Sends a base item number and two material item numbers under the QA_UseJewelCombine code, with
 * Send creating and executing the command in one step.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseJewelCombine : ICommand
	{
		private ulong baseItemNo;
		private ulong materialItemNo1;
		private ulong materialItemNo2;

		public QA_UseJewelCombine(ulong baseItemNo, ulong materialItemNo1, ulong materialItemNo2)
		{
			this.baseItemNo = baseItemNo;
			this.materialItemNo1 = materialItemNo1;
			this.materialItemNo2 = materialItemNo2;
		}

		public string Description { get { return string.Format("Item.QA_UseJewelCombine : {0} / {1} / {2}", baseItemNo, materialItemNo1, materialItemNo2); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseJewelCombine);
			// Three ulongs in a fixed order, base first and then material 1 and material 2;
			// swapping base with a material would not be caught by the compiler.
			writer.Write(baseItemNo);
			writer.Write(materialItemNo1);
			writer.Write(materialItemNo2);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong baseItemNo, ulong materialItemNo1, ulong materialItemNo2)
		{
			QA_UseJewelCombine that = new QA_UseJewelCombine(baseItemNo, materialItemNo1, materialItemNo2);
			that.Execute();
		}
	}
}
