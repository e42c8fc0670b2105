namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteDungeonClear : AObjectControl
	{
		/// <summary>
		/// Starts empty rather than null, so it can be shown without a check.
		/// </summary>
		public string ChatValue = string.Empty;
		public uint keepSecond = 0;
		public uint clearSecond = 0;
		public uint role = 0;
		public int itemIndex0 = 0;
		public int itemIndex1 = 0;
		public int itemIndex2 = 0;
		public int itemIndex3 = 0;
		public uint failReason = 0;

		public NGameObject.NControl.EliteDungeonClear Control { get { return GetControl() as NGameObject.NControl.EliteDungeonClear; } }
	}
}
