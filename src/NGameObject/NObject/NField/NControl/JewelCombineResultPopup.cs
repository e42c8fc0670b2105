/*
 * Stores the resulting item and whether combining succeeded, for the result popup, and exposes its
 * control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelCombineResultPopup : AObjectControl
	{
		public Logic.NFeature.Item ResultItem;
		/// <summary>
		/// Defaults to false until it is set.
		/// </summary>
		public bool IsSuccess;

		public NGameObject.NControl.JewelCombineResultPopup Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelCombineResultPopup; }
		}
	}
}
