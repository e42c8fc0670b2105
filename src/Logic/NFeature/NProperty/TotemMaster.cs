using System;
using Swift.Infra.NEntity;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Swift.Infra;

using Logic.NTable.NFlyweight.NCharacter.Job;
using Logic.NFeature.NProperty;
using Logic.NModel.NCharacter;
using Logic.NModel.NCharacter.NElement;
using Logic.NTable.NFlyweight.NItem;
using Logic.NModel;
using Logic.NChannel;
using Logic.NChannel.NCommand;

using Logic.NController.NGame.NScreen;
using Logic.NController.NGame.NWindow.NContents;

using TYPE_INVENTORY = Logic.NController.NGame.NWindow.NContents.CaracterWindow.Enum_Inventory;

namespace Logic.NFeature.NProperty
{
	public class TotemMaster
	{
		/// <summary>
		/// Stays 0 until DeserializeEnter has read a value from the server.
		/// </summary>
		private uint masterHandle;

		public TotemMaster()
		{
		}

		public uint MasterHandle
		{
			get { return masterHandle; }
		}
		
		/// <summary>
		/// Reads one handle and nothing more, so the server must send exactly this field at this
		/// point in the stream.
		/// </summary>
		public void DeserializeEnter(AReader reader)
		{
			Boolean result = true;

			result = reader.Read(out masterHandle); Trace.Assert(true == result);
		}
	}
}
