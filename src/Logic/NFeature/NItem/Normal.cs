/*
 * Holds the stack count of a stackable item, read as one int from the reader when the object is
 * constructed.
 */
namespace Logic.NFeature.NItem {
	#region Inner Classes

	using Swift.Infra;
	using Swift.Infra.IO;

	#endregion

	public class Normal {
		private int stackCount;
		
		public Normal(AReader reader) {
			const bool BOOL = true;
			bool __brv;
			
			__brv = reader.Read(out this.stackCount);
			Trace.Assert(BOOL == __brv);
		}
		
		public int StackCount {
			get { return this.stackCount; }
			set { this.stackCount = value; }
		}
	}
}
