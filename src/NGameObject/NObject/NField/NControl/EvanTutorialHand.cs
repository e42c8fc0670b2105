namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EvanTutorialHand : AObjectControl
	{
		/// <summary>
		/// Typed view of the attached control, or null for another type.
		/// </summary>
		public NGameObject.NControl.EvanTutorialHand Control { get { return GetControl() as NGameObject.NControl.EvanTutorialHand; } }
	}
}
