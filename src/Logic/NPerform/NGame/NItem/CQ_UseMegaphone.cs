/*
 * Sends a megaphone broadcast. Execute drops empty lines from the message list and, if any lines
 * remain, writes the player's job, name and appearance indices, the server tick, the item handle,
 * the line count and the lines themselves. Everything except the messages and the handle is read
 * from the shared Static.Entity state when Execute runs, not when the command is constructed.
 */
namespace Logic.NPerform.NGame.NItem
{
	using System.Collections.Generic;
	using Swift.Infra.Network;

	public class CQ_UseMegaphone : ICommand
	{
		private ulong itemHandle;

		/// <summary>
		/// The list is kept by reference, so any edits the caller makes before Execute show up in
		/// the packet.
		/// </summary>
		private List<string> messageList;

		public CQ_UseMegaphone(List<string> messageList, ulong itemHandle)
		{
			this.messageList = messageList;
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UseMegaphone {0}", this.messageList[0]);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(268634156u);
			// The tick is read before filtering, so it marks the moment Execute started.
			ulong serverTick = Static.Entity.ServerTick;
			List<string> list = new List<string>();
			for(int num = 0; num < this.messageList.Count; num++)
			{
				// Null and empty strings are skipped. For example, ["hi", "", null, "yo"] leaves
				// two lines and a count of 2.
				if(string.IsNullOrEmpty(this.messageList[num]))
				{
					continue;
				}
				list.Add(this.messageList[num]);
			}
			int count = list.Count;
			// When every line is empty, nothing is posted at all and the player fields below are
			// never read.
			if(count <= 0)
			{
				return;
			}
			string charName = Static.Entity.User.Property.Player.CharName;
			ushort value = Static.Entity.User.Property.Player.Job.Index.Value;
			ushort index = Static.Entity.User.Property.Player.Body.Index;
			// The cloth index is taken from entry 1 of the cloth table's MaleList, not from the
			// player's own properties.
			ushort index2 = NTable.NFlyweight.NCustomize.Cloth.Static.Instance.MaleList[1].Index.Value;
			ushort index3 = Static.Entity.User.Property.Player.Face.Index;
			ushort index4 = Static.Entity.User.Property.Player.Hair.Index;
			writer.Write<ushort>(value);
			writer.Write<string>(charName);
			writer.Write<ushort>(index);
			writer.Write<ushort>(index2);
			writer.Write<ushort>(index3);
			writer.Write<ushort>(index4);
			writer.Write<ulong>(serverTick);
			writer.Write<ulong>(this.itemHandle);
			// The count written is the filtered count, so it always matches the number of strings
			// that follow it.
			writer.Write<int>(count);
			for(int num = 0; num < list.Count; num++)
			{
				writer.Write<string>(list[num]);
			}
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(List<string> messageList, ulong itemHandle)
		{
			CQ_UseMegaphone command = new CQ_UseMegaphone(messageList, itemHandle);
			command.Execute();
		}
	}
}
