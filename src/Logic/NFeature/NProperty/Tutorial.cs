/*
 * Holds the tutorial step as a plain integer. Clear sets it to 0, and Deserialize reads nothing
 * from the reader.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;



namespace Logic.NFeature.NProperty
{
	public class Tutorial
	{
		private Int32 step;
		
		public Tutorial()
		{
		}		
		
		public Int32 Step
		{
			get { return step; }
			set { step = value; }
		}
		
		public void Clear()
		{			
			step = 0;
		}
		
		public void Deserialize(AReader reader)
		{
		}
	}
}
