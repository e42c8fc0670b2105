/*
 * Keeps one handle, read from the stream by DeserializeEnter and exposed read-only through
 * MasterHandle. It stays 0 until that call.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Swift.Infra;

using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NItem;



namespace Logic.NFeature.NProperty
{
	public class TotemMaster
	{
		private uint masterHandle;

		public TotemMaster()
		{
		}

		public uint MasterHandle
		{
			get { return masterHandle; }
		}
		
		public void DeserializeEnter(AReader reader)
		{
			Boolean result = true;

			result = reader.Read(out masterHandle); Trace.Assert(true == result);
		}
	}
}
