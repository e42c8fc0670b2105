namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EventPlayTime : AObjectControl
	{
		/// <summary>
		/// Auto-properties start at 0 and false until they are assigned.
		/// </summary>
		public int RewardMinute { get; set; }
		public bool IsGetReward { get; set; }

        public NGameObject.NControl.EventPlayTime Control { get { return GetControl() as NGameObject.NControl.EventPlayTime; } }
	}
}
