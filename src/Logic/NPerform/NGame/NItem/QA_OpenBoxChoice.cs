/*
 * Sends an item number with a set of choices under the QA_OpenBoxChoice code, where each entry
 * maps a byte key to a ushort value.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_OpenBoxChoice : ICommand
	{
		private ulong itemNo;
		private Dictionary<byte, ushort> choiceTree;

		public QA_OpenBoxChoice(ulong itemNo, Dictionary<byte, ushort> choiceTree)
		{
			this.itemNo = itemNo;
			// The dictionary reference is stored rather than copied, so edits made before Execute
			// are what gets sent; a null dictionary throws at Count.
			this.choiceTree = choiceTree;
		}

		/// <summary>
		/// Only the item number appears here; the choices are left out of the text.
		/// </summary>
		public string Description { get { return string.Format("Item.QA_OpenBoxChoice : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_OpenBoxChoice);
			writer.Write(itemNo);
			// The choices go as a byte count, then each slot and the index chosen for it.
			writer.Write((byte)choiceTree.Count);
			foreach (KeyValuePair<byte, ushort> choice in choiceTree)
			{
				writer.Write(choice.Key);
				writer.Write(choice.Value);
			}
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo, Dictionary<byte, ushort> choiceTree)
		{
			QA_OpenBoxChoice that = new QA_OpenBoxChoice(itemNo, choiceTree);
			that.Execute();
		}
	}
}
