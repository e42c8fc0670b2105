/*
 * Tracks a fail count for the macro prevention popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class MacroPreventPopup : AObjectControl
	{
		public NGameObject.NControl.MacroPreventPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.MacroPreventPopup; }
		}

		/// <summary>
		/// Auto-property that starts at zero.
		/// </summary>
		public int FailCount { get; set; }
	}
}
